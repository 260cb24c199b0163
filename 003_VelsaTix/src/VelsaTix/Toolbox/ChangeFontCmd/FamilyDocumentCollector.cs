using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VelsaTix.Toolbox.FamilyGenerator;
using BrareRio.DBUtils;
using BrareRio.UI;
using BrareRio.UI.Qt;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace VelsaTix.Toolbox.ChangeFontCmd
{
	/// <summary>
	/// Collects the family documents opened for editing while armed. Disposing or finalizing
	/// unsubscribes from the static FamilyEdited event; without that, the event keeps this object
	/// alive.
	/// </summary>
	internal class FamilyDocumentCollector : IDisposable
	{
		private DocumentSet m_familyDocuments;
		private bool m_armed;
		
		public FamilyDocumentCollector()
		{
			this.m_armed = false;
			this.m_familyDocuments = new DocumentSet();
		}
		
		~FamilyDocumentCollector()
		{
			this.Dispose(false);
		}
		
		private void onDestroy()
		{
			if (this.m_armed)
			{
				FamilyDocumentManager.FamilyEdited -= this.OnFamilyEdited;
				this.m_armed = false;
			}
		}
		
		private void onFinalize()
		{
			if (this.m_armed)
			{
				FamilyDocumentManager.FamilyEdited -= this.OnFamilyEdited;
				this.m_armed = false;
			}
		}
		
		public DocumentSet getFamilyDocuments()
		{
			return this.m_familyDocuments;
		}
		
		/// <summary>
		/// Calling arm twice adds the handler twice, and disarm removes it only once.
		/// </summary>
		public void arm()
		{
			FamilyDocumentManager.FamilyEdited += this.OnFamilyEdited;
			this.m_armed = true;
		}
		
		public void disarm()
		{
			if (this.m_armed)
			{
				FamilyDocumentManager.FamilyEdited -= this.OnFamilyEdited;
				this.m_armed = false;
			}
		}
		
		/// <summary>
		/// DocumentSet.Insert gets every edited family document, so one edited family document
		/// appears once per edit.
		/// </summary>
		private void OnFamilyEdited(Family family, Document familyDocument)
		{
			this.m_familyDocuments.Insert(familyDocument);
		}
		
		[HandleProcessCorruptedStateExceptions()]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// On the finalizer path only the event handler is detached; there is nothing managed
			// to release.
			if (!disposing)
			{
				this.onFinalize();
				return;
			}
			if (this.m_armed)
			{
				FamilyDocumentManager.FamilyEdited -= this.OnFamilyEdited;
				this.m_armed = false;
			}
		}
		
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
