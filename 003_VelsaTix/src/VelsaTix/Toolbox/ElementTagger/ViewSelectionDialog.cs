using System.Runtime.CompilerServices;
using BrareRio.DBUtils;
using BrareRio.UI.Qt;

namespace VelsaTix.Toolbox.ElementTagger
{
	public class ViewSelectionDialog : DialogWrapper
	{
		/// <summary>
		/// Passes the data to the native dialog behind m_pDlg; that pointer must be valid while the
		/// dialog lives.
		/// </summary>
		public unsafe void setData(ViewSelectionDialogData data)
		{
			Module1.cgv((ViewSelectionDialogNative*)this.m_pDlg, data);
		}
		
		/// <summary>
		/// Reads the current dialog state back into the caller's data through the same native
		/// pointer.
		/// </summary>
		public unsafe void getData(ref ViewSelectionDialogData data)
		{
			Module1.cgw((ViewSelectionDialogNative*)this.m_pDlg, ref data);
		}
	}
}
