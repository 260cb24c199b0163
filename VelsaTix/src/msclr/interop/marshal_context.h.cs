/*
 * Collects objects whose cleanup is tied to this context's lifetime. Dispose(true) walks
 * _clean_up_list once from first to last node and disposes each entry that implements IDisposable,
 * skipping the rest. The list is not cleared afterwards. The public Dispose also suppresses
 * finalization, and Dispose(false) does nothing.
 */
namespace msclr.interop {
    internal class marshal_context : System.IDisposable
    {
        public marshal_context() { }

        internal readonly System.Collections.Generic.LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<object>();

        private void clean_up()
        {
            System.Collections.Generic.LinkedList<object>.Enumerator enumerator = this._clean_up_list.GetEnumerator();
            if (enumerator.MoveNext())
            {
                do
                {
                    System.IDisposable disposable = enumerator.Current as System.IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                while (enumerator.MoveNext());
            }
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool destructing)
        {
            // Cleanup runs only on explicit disposal, not from a finalizer path.
            if (destructing)
            {
                this.clean_up();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public class ContextMarker
        {
            public ContextMarker() { }
        }
    }
}
