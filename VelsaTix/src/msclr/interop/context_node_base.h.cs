/*
 * Declares a single static flag, _Needs_Context, which starts as true.
 */
namespace msclr.interop {
    internal class context_node_base
    {
        public static bool _Needs_Context = true;
    }
}
