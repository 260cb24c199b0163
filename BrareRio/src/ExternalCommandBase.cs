/*
 * Runs one host command: Execute stores the host's application and active document, pushes that
 * document as the current context, and opens the named transaction if there is one. It then hands
 * control to the subclass through subExecute. The subclass's result decides whether the
 * transaction is committed or rolled back. An escaping exception is caught, logged and shown to
 * the user, and the context is popped on every path.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace BrareRio
{
    /// <summary>
    /// Base of every command: keeps the host's application and document for the command, makes
    /// the document the current context, and reports an exception that the command lets escape.
    /// A command created with a name runs inside a transaction of that name, committed when the
    /// command succeeds and rolled back otherwise.
    /// </summary>
    public abstract class ExternalCommandBase : IExternalCommand
    {
        /// <summary>
        /// Null means Execute opens no transaction, so the subclass must open and commit its own.
        /// </summary>
        private readonly string m_commandName;

        /// <summary>
        /// Chains with a null name, so commands built this way get no surrounding transaction.
        /// </summary>
        protected ExternalCommandBase()
            : this(null)
        {
        }

        protected ExternalCommandBase(string commandName)
        {
            m_commandName = commandName;
        }

        protected UIApplication RevitUIApplication { get; private set; }

        protected UIDocument RevitUIDocument { get; private set; }

        protected Document RevitDocument
        {
            get { return RevitUIDocument == null ? null : RevitUIDocument.Document; }
        }

        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            RevitUIApplication = revit.Application;
            RevitUIDocument = RevitUIApplication.ActiveUIDocument;
            Application.instance().pushRevitDocumentContext(RevitDocument);
            Transaction transaction = null;
            try
            {
                if (m_commandName != null)
                {
                    transaction = new Transaction(RevitDocument, m_commandName);
                    transaction.Start();
                }

                // Any result other than Succeeded, such as Cancelled or Failed, rolls back
                // everything the subclass changed in this transaction.
                Result result = subExecute(revit, ref message, elements);

                if (transaction != null)
                {
                    if (result == Result.Succeeded)
                        transaction.Commit();
                    else
                        transaction.RollBack();
                }
                return result;
            }
            catch (Exception exception)
            {
                Debug.rvt_assert(false);
                // HasStarted guards the case where the transaction object exists but Start itself
                // threw.
                if (transaction != null && transaction.HasStarted())
                    transaction.RollBack();

                Application.instance().logError("Unhandled External Command exception.", exception);

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendLine(PureMgdUtilsResourceMgr.instance().getProvider().GetString("INTERNAL_EXTERNAL_CMD_ERROR_TEXT"));
                sb.AppendLine(String.Format("Exception message: {0}", exception.Message));
                TaskDialog.Show("BrareRio Command Error", sb.ToString());
                // The exception is swallowed here, so the host only sees Failed and message is
                // left as the subclass set it.
                return Result.Failed;
            }
            finally
            {
                // Pairs with the push above, so the previous document context is restored even
                // after an exception.
                Application.instance().popRevitDocumentContext();
            }
        }

        protected abstract Result subExecute(ExternalCommandData revit, ref string message, ElementSet elements);
    }
}
