#region Using Directives

using System;

using Autodesk.Revit.DB;

#endregion // Using Directives

namespace BrareRio.DBUtils
{
    /// <summary>
    /// Represents a transaction.
    /// The transaction can be either a transaction or a sub transaction in
    /// case another transaction is running.
    /// This class should be used to replace Autodesk.Revit.DB.SubTransaction
    /// in all cases where the update should be part of an existing transaction if one exists.
    /// </summary>
    public class Transaction : IDisposable
    {
        /// <summary>
        /// The Revit transaction.
        /// </summary>
        private Autodesk.Revit.DB.Transaction m_transaction = null;

        /// <summary>
        /// The Revit sub transaction.
        /// </summary>
        private Autodesk.Revit.DB.SubTransaction m_subTransaction = null;

        /// <summary>
        /// A pointer to the current document.
        /// </summary>
        private readonly Autodesk.Revit.DB.Document m_doc;

        /// <summary>
        /// Constructs the transaction for the given document.
        /// </summary>
        /// <param name="doc">The current document.</param>
        public Transaction(Document doc)
        {
            // The wrapper starts a full transaction when none is open and a sub-transaction inside
            // a running one, so callers use the same start/commit/rollBack in both cases.
            if (doc == null)
            {
                throw new ArgumentNullException();
            }
            m_doc = doc;
        }

        /// <summary>
        /// Disposes all Revit objects.
        /// </summary>
        public void Dispose()
        {
            // Releases whichever Revit object was started; disposing an uncommitted Revit
            // transaction rolls it back.
            if (m_transaction != null)
            {
                m_transaction.Dispose();
                m_transaction = null;
            }
            if (m_subTransaction != null)
            {
                m_subTransaction.Dispose();
                m_subTransaction = null;
            }
        }

        /// <summary>
        /// Starts the transaction.
        /// </summary>
        /// <param name="name">Name of the transaction.</param>
        /// <returns>The current transaction status.</returns>
        public TransactionStatus start(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Name must not be empty.");
            }
            // A full transaction is tried first; Start throws InvalidOperationException if another
            // transaction is already open.
            m_transaction = new Autodesk.Revit.DB.Transaction(m_doc);
            try
            {
                return m_transaction.Start(name);
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                // A read-only document or one with no open transaction cannot host a
                // sub-transaction, so the original exception is passed on; only a modifiable
                // document with an open transaction falls through to the fallback.
                if (m_doc.IsReadOnly || !m_doc.IsModifiable)
                {
                    throw;
                }
            }
            Application.instance().logMessage("Transaction.start(): Falling back to SubTransaction.");
            if (m_transaction != null)
            {
                m_transaction.Dispose();
                m_transaction = null;
            }
            // A sub-transaction takes no name, so the given name is used only for a full
            // transaction.
            m_subTransaction = new Autodesk.Revit.DB.SubTransaction(m_doc);
            try
            {
                return m_subTransaction.Start();
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException ex)
            {
                Application.instance().logError("Transaction.start(): Falling back to SubTransaction failed.", ex);
                throw; // rethrow.
            }
        }

        /// <summary>
        /// Commits the transaction.
        /// </summary>
        /// <returns>Returns the current transaction status.</returns>
        public TransactionStatus commit()
        {
            // Exactly one of the two fields is set after a successful start; if neither is, start
            // was never called or the object was disposed, and this throws.
            if (m_transaction != null)
            {
                return m_transaction.Commit();
            }
            if (m_subTransaction != null)
            {
                return m_subTransaction.Commit();
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Rolls the last operation back.
        /// </summary>
        /// <returns>Returns the current transaction status.</returns>
        public TransactionStatus rollBack()
        {
            if (m_transaction != null)
            {
                return m_transaction.RollBack();
            }
            if (m_subTransaction != null)
            {
                return m_subTransaction.RollBack();
            }
            throw new InvalidOperationException();
        }
    }
}
