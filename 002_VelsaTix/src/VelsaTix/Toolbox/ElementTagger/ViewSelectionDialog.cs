// c# helpers

// wrapper-dll:
using VelsaTix.UI;
using VelsaTix.Utils;
using Autodesk.Revit.DB;

// This file holds the implementation of the native c++ dialog and is the only bridge between c++ and c#.
namespace VelsaTix.Toolbox.ElementTagger
{
	public class ViewSelectionDialog : BrareRio.UI.Qt.DialogWrapper
	{
		public unsafe void setData(ViewSelectionDialogData data)
		{
			// m_pDlg is handed to the native side, so it must refer to a live dialog when this is
			// called.
			Module1.ViewSelectionDialog_setData(m_pDlg, data);
		}

		public unsafe void getData(ref ViewSelectionDialogData data)
		{
			// Results come back through ref, so the caller's instance is replaced in place.
			Module1.ViewSelectionDialog_getData(m_pDlg, ref data);
		}
	}
}
