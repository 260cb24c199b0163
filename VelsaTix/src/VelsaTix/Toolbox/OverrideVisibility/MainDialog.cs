/*
 * Shows every category of the active Revit document, sorted by name, in a checked list,
 * pre-checking those already in the dialog data's category list. When the dialog is accepted, exec
 * replaces that list with the checked categories; a cancel leaves it unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace VelsaTix.Toolbox.OverrideVisibility
{
	/// <summary>
	/// The categories that the toggle hides and shows: the document's categories with check boxes.
	/// OK writes the choice into the list of the dialog data.
	/// </summary>
	public class MainDialog : BrareRio.UI.Qt.DialogWrapper
	{
		private readonly DialogData m_data;
		/// <summary>
		/// Holds each listed category at the same index as its item in m_categories, so a checked
		/// index maps straight back to its category.
		/// </summary>
		private readonly List<BuiltInCategory> m_listed = new List<BuiltInCategory>();
		private readonly CheckedListBox m_categories = new CheckedListBox { CheckOnClick = true, Width = 300, Height = 300 };

		public MainDialog(DialogData data)
		{
			m_data = data;
			Text = "Override Visibility";
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.TopDown };
			panel.Controls.Add(new Label { Text = "Categories to hide and show", AutoSize = true });
			foreach (Category category in BrareRio.Application.instance().RevitDocument.Settings.Categories.Cast<Category>().OrderBy(c => c.Name))
			{
				m_listed.Add((BuiltInCategory)category.Id.IntegerValue);
				m_categories.Items.Add(category.Name, data.categories.Contains(m_listed.Last()));
			}
			panel.Controls.Add(m_categories);
			Controls.Add(panel);
			addButtons(true);
		}

		/// <summary>
		/// This hides rather than overrides the base exec, so the list is written back only when
		/// the call is made through a MainDialog reference.
		/// </summary>
		public new BrareRio.UI.Qt.Result exec()
		{
			BrareRio.UI.Qt.Result result = base.exec();
			if (result == BrareRio.UI.Qt.Result.Accepted)
			{
				m_data.categories.Clear();
				m_data.categories.AddRange(m_categories.CheckedIndices.Cast<int>().Select(i => m_listed[i]));
			}
			return result;
		}
	}
}
