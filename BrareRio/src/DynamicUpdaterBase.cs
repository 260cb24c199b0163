/*
 * Base class for a Revit dynamic updater. Each IUpdater method that Revit calls forwards to an
 * abstract sub* method, so a subclass supplies only the work, the description and the priority.
 * Execute skips family documents and stores the UpdaterData so that RevitDocument can reach the
 * document during subExecute. It also wraps subExecute in a push and pop of the document context
 * on Application. An exception is logged and shown in a TaskDialog instead of being passed back to
 * Revit.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BrareRio;

namespace BrareRio
{
	/// <summary>
	/// This abstract class is the base for implementing a
	/// IUpdater in Revit.  To use it, override the Execute method
	/// instead of implementing the Execute method if IUpdater directly.
	/// </summary>
	public abstract class DynamicUpdaterBase : IUpdater
	{
		private UpdaterId m_updaterId = null;
		private string m_updaterName = null;
		protected UpdaterData m_updaterData = null;

		protected abstract void subExecute(UpdaterData data);

		protected abstract string subGetAdditionalInformation();

		protected abstract ChangePriority subGetChangePriority();

		/// <summary>
		/// Access to the Revit document for which the updater was registered.
		/// </summary>
		protected Document RevitDocument
		{
			get
			{
				// This throws until Execute has stored data from a call on a document that is not
				// a family document.
				if (m_updaterData == null)
					throw new InvalidOperationException();

				return m_updaterData.GetDocument();
			}
		}

		protected DynamicUpdaterBase(AddInId addinId,
			Guid updaterId,
			string name)
		{
			if (addinId == null
				|| name == null)
				throw new ArgumentNullException();

			// An empty name is rejected separately from a null one.
			if (name.Length == 0)
				throw new ArgumentException("Name must not be empty.");

			// The add-in id and the Guid together form the id that GetUpdaterId returns.
			m_updaterId = new UpdaterId(addinId, updaterId);
			m_updaterName = name;
		}

		public UpdaterId GetUpdaterId()
		{
			return m_updaterId;
		}

		public string GetUpdaterName()
		{
			return m_updaterName;
		}

		public string GetAdditionalInformation()
		{
			return subGetAdditionalInformation();
		}

		public ChangePriority GetChangePriority()
		{
			return subGetChangePriority();
		}

		public void Execute(UpdaterData data)
		{
			try
			{
				Debug.rvt_assert(data.GetDocument() != null);
				// Execution returns without any work when there is no document, even after the
				// assertion above.
				if (data.GetDocument() == null)
					return;

				// Don't do anything for Family documents
				if (data.GetDocument().IsFamilyDocument)
				{
					Application.instance().logMessage(
						String.Format(
							"DynamicUpdaterBase.Execute(): Skipping updater" +
							" execution for Family Document {0}.",
							data.GetDocument().PathName));

					return;
				}

				// The data is stored before subExecute so that RevitDocument works inside it. It
				// remains set after Execute returns.
				m_updaterData = data;
				Application.instance().pushRevitDocumentContext(data.GetDocument());
				
				subExecute(data);

				// This pop matches the push above on the normal path. When an exception occurs,
				// the catch block performs the pop instead.
				Application.instance().popRevitDocumentContext();
			}
			catch (Exception exception)
			{
				Debug.rvt_assert(false);

				Application.instance().logError(
					"Unhandled External Command exception.",
					exception);

				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.AppendLine(
					PureMgdUtilsResourceMgr.instance().getProvider().GetString(
					"INTERNAL_EXTERNAL_CMD_ERROR_TEXT"));
				sb.AppendLine(String.Format("Exception message: {0}", exception.Message));

				string details = sb.ToString() + Environment.NewLine + Environment.NewLine;
								
				// The user sees the resource text and the exception message, and Execute then
				// returns normally.
				TaskDialog.Show(
					"BrareRio Updater Error", details);

				Application.instance().popRevitDocumentContext();
			}
		}
	}
} // end namespace BrareRio
