/*
 * A dialog that lists the project's views, excluding templates and 3D views, in a checked list and
 * reads or writes the checked set as view UniqueIds. Items are added in the order of m_viewList,
 * so item index i always refers to m_viewList[i]. Both setData and getData rely on that match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;
using BrareRio.UI.Qt;
using View = Autodesk.Revit.DB.View;

namespace VelsaTix.Toolbox.ElementTagger
{
	/// <summary>
	/// The views of the project that take tags, the chosen ones checked.
	/// </summary>
	public class ViewSelectionDialog : DialogWrapper
	{
		private readonly CheckedListBox m_views = new CheckedListBox { Width = 320, Height = 200, CheckOnClick = true };
		private readonly List<View> m_viewList;

		public ViewSelectionDialog()
		{
			Text = "Select views";
			// The views are collected once, at construction, from the application's Revit
			// document.
			m_viewList = new FilteredElementCollector(BrareRio.Application.instance().RevitDocument).OfClass(typeof(View)).Cast<View>()
				.Where(v => !v.IsTemplate && !(v is View3D)).ToList();
			foreach (View view in m_viewList)
				m_views.Items.Add(view.Name);
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
			panel.Controls.Add(m_views);
			Controls.Add(panel);
			addButtons(true);
			ActiveControl = m_views;
		}

		/// <summary>
		/// Checks the views whose GUIDs the data lists.
		/// </summary>
		public void setData(ViewSelectionDialogData data)
		{
			for (int i = 0; i < m_viewList.Count; i++)
				m_views.SetItemChecked(i, data.ViewGUIDs != null && data.ViewGUIDs.Contains(m_viewList[i].UniqueId));
		}
		
		public void getData(ref ViewSelectionDialogData data)
		{
			// Views are stored by UniqueId because the list shows only their names. When nothing
			// is checked the result is an empty list, not null.
			data.ViewGUIDs = m_viewList.Where((v, i) => m_views.GetItemChecked(i)).Select(v => v.UniqueId).ToList();
		}
	}
}
