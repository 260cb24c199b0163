/*
 * Shows one set of controls for the tagging settings and keeps a CategorySettings per listed
 * category in m_settings. Switching categories first stores the controls into the category shown,
 * then loads the next one. setData must run before the dialog is shown, since it fills m_settings
 * and selects the first category. getData stores the shown category again before copying the
 * settings out. Alignments are shown as nine combined items and kept as packed values in the same
 * order in m_alignments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using BrareRio.UI.Qt;

namespace VelsaTix.Toolbox.ElementTagger
{
	/// <summary>
	/// The element tagger's settings: per category of the model that takes tags, whether it is
	/// tagged, with or without leader, the orientation, alignment, leader length and tag type;
	/// then the elements (all or the selected ones), the views (the current one or those chosen)
	/// and whether concealed elements are left out.
	/// </summary>
	public class MainDialog : DialogWrapper
	{
		private static readonly HorizontalTagAlignment[] s_horizontal = { HorizontalTagAlignment.ALIGN_LEFT, HorizontalTagAlignment.ALIGN_CENTER, HorizontalTagAlignment.ALIGN_RIGHT };
		private static readonly VerticalTagAlignment[] s_vertical = { VerticalTagAlignment.ALIGN_TOP, VerticalTagAlignment.ALIGN_CENTER, VerticalTagAlignment.ALIGN_BOTTOM };

		private readonly Document m_document = BrareRio.Application.instance().RevitDocument;
		private readonly List<BuiltInCategory> m_categories;
		private readonly Dictionary<BuiltInCategory, CategorySettings> m_settings = new Dictionary<BuiltInCategory, CategorySettings>();
		/// <summary>
		/// The packed alignment for each item of m_alignment, at the same index: nine entries, with
		/// the vertical alignment in the outer loop.
		/// </summary>
		private readonly List<int> m_alignments = new List<int>();
		private List<FamilySymbol> m_tagTypes = new List<FamilySymbol>();
		private List<string> m_viewGUIDs = new List<string>();
		/// <summary>
		/// -1 means no category has been shown yet, so storeCategory has nothing to store.
		/// </summary>
		private int m_shownCategory = -1;

		private readonly ComboBox m_category = comboBox();
		private readonly CheckBox m_tagsEnabled = new CheckBox { Text = "Create tags", AutoSize = true };
		private readonly CheckBox m_leaderEnabled = new CheckBox { Text = "Leader", AutoSize = true };
		private readonly ComboBox m_orientation = comboBox();
		private readonly ComboBox m_alignment = comboBox();
		private readonly NumericUpDown m_length = new NumericUpDown { DecimalPlaces = 2, Minimum = 0, Maximum = 1000, Increment = 0.5m };
		private readonly ComboBox m_tagType = comboBox();
		private readonly RadioButton m_allElements = new RadioButton { Text = "All elements", AutoSize = true };
		private readonly RadioButton m_selectedElements = new RadioButton { Text = "Selected elements only", AutoSize = true };
		private readonly RadioButton m_currentView = new RadioButton { Text = "Current view", AutoSize = true };
		private readonly RadioButton m_selectedViews = new RadioButton { Text = "Selected views", AutoSize = true };
		private readonly Button m_editViews = new Button { Text = "Select views...", AutoSize = true };
		private readonly ListBox m_viewList = new ListBox { Width = 240, Height = 60 };
		private readonly RadioButton m_tagAll = new RadioButton { Text = "Tag all elements", AutoSize = true };
		private readonly RadioButton m_ignoreConcealed = new RadioButton { Text = "Ignore concealed elements", AutoSize = true };

		public MainDialog()
		{
			Text = "Element tagging";
			// Takes the categories of the document's non-type elements, without repeats, keeps
			// those that are supported and map to a tag category, and sorts them by category name.
			m_categories = new FilteredElementCollector(m_document).WhereElementIsNotElementType().Where(e => e.Category != null)
				.Select(e => (BuiltInCategory)e.Category.Id.IntegerValue).Distinct()
				.Where(c => Module1.IsSupportedCategory(c) && Module1.MapTagCategory(c) != BuiltInCategory.INVALID)
				.OrderBy(c => Category.GetCategory(m_document, c).Name).ToList();
			foreach (BuiltInCategory category in m_categories)
				m_category.Items.Add(Category.GetCategory(m_document, category).Name);
			m_orientation.Items.AddRange(new object[] { "Horizontal", "Vertical" });
			// Because vertical is the outer loop, the items run "Top left", "Top centre", "Top
			// right", "Middle left" and so on; index 4 is "Middle centre".
			foreach (VerticalTagAlignment vertical in s_vertical)
			{
				foreach (HorizontalTagAlignment horizontal in s_horizontal)
				{
					m_alignments.Add(Module1.PackTagAlignment(horizontal, vertical));
					m_alignment.Items.Add(name(vertical) + " " + name(horizontal));
				}
			}

			TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2 };
			addRow(table, "Category", m_category);
			addRow(table, "", m_tagsEnabled);
			addRow(table, "", m_leaderEnabled);
			addRow(table, "Orientation", m_orientation);
			addRow(table, "Alignment", m_alignment);
			addRow(table, "Leader length", m_length);
			addRow(table, "Tag type", m_tagType);
			addRow(table, "Elements", group(m_allElements, m_selectedElements));
			addRow(table, "Views", group(m_currentView, m_selectedViews, m_editViews, m_viewList));
			addRow(table, "Concealed elements", group(m_tagAll, m_ignoreConcealed));
			Controls.Add(table);
			addButtons(true);
			ActiveControl = m_category;

			// Each change stores the previous category's settings before the new one is shown.
			m_category.SelectedIndexChanged += (s, e) => showCategory(m_category.SelectedIndex);
			m_selectedViews.CheckedChanged += (s, e) => m_viewList.Enabled = m_selectedViews.Checked;
			m_editViews.Click += (s, e) => editViewSelection();
		}

		public void setData(DialogData data)
		{
			foreach (BuiltInCategory category in m_categories)
			{
				CategorySettings settings;
				// A category without stored settings gets a new CategorySettings. Settings stored
				// for categories that are not in this model are not copied, so getData writes data
				// without them.
				if (data.CategorySettings == null || !data.CategorySettings.TryGetValue(category, out settings))
					settings = new CategorySettings();
				m_settings[category] = settings;
			}
			m_selectedElements.Checked = data.SelectedElementsOnly;
			m_allElements.Checked = !data.SelectedElementsOnly;
			// A non-empty view list selects the view-list mode, an empty one the current view.
			m_viewGUIDs = data.ViewGUIDs ?? new List<string>();
			m_selectedViews.Checked = m_viewGUIDs.Count != 0;
			m_currentView.Checked = m_viewGUIDs.Count == 0;
			m_viewList.Enabled = m_selectedViews.Checked;
			showViews();
			m_ignoreConcealed.Checked = data.IgnoreConcealedElements;
			m_tagAll.Checked = !data.IgnoreConcealedElements;
			if (m_categories.Count > 0)
				m_category.SelectedIndex = 0;
		}

		public void getData(DialogData data)
		{
			// The shown category's edits are stored first, so they reach m_settings before the
			// copy.
			storeCategory();
			// The data gets a new dictionary holding m_settings' entries.
			data.CategorySettings = new Dictionary<BuiltInCategory, CategorySettings>(m_settings);
			data.SelectedElementsOnly = m_selectedElements.Checked;
			// The current view stores an empty list, which the next start shows as the current view.
			data.ViewGUIDs = m_selectedViews.Checked ? m_viewGUIDs : new List<string>();
			data.IgnoreConcealedElements = m_ignoreConcealed.Checked;
		}

		/// <summary>
		/// Stores the settings shown, then shows those of the category at the index.
		/// </summary>
		private void showCategory(int index)
		{
			storeCategory();
			// Set after storeCategory, so that the store still goes to the previous category.
			m_shownCategory = index;
			CategorySettings settings = m_settings[m_categories[index]];
			m_tagsEnabled.Checked = settings.TagsEnabled;
			m_leaderEnabled.Checked = settings.LeaderEnabled;
			// Any orientation other than vertical shows as horizontal.
			m_orientation.SelectedIndex = settings.TagOrientation == TagOrientation.Vertical ? 1 : 0;
			// A packed pair that is not in the list gives -1, which shows as the first item, "Top
			// left".
			m_alignment.SelectedIndex = Math.Max(0, m_alignments.IndexOf(Module1.PackTagAlignment(settings.TagAlignmentHorizontal, settings.TagAlignmentVertical)));
			// Clamped into 0 to 1000 because NumericUpDown throws on a value outside its range.
			// For example, 1500 becomes 1000 and -2 becomes 0.
			m_length.Value = Math.Min(m_length.Maximum, Math.Max(m_length.Minimum, (decimal)settings.Length));
			// The tag types offered are the family symbols in the tag category that this category
			// maps to.
			int tagCategory = (int)Module1.MapTagCategory(m_categories[index]);
			m_tagTypes = new FilteredElementCollector(m_document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
				.Where(s => s.Category != null && s.Category.Id.IntegerValue == tagCategory).ToList();
			m_tagType.Items.Clear();
			foreach (FamilySymbol type in m_tagTypes)
				m_tagType.Items.Add(type.FamilyName == "" ? type.Name : type.FamilyName + ": " + type.Name);
			if (m_tagTypes.Count > 0)
				m_tagType.SelectedIndex = Math.Max(0, m_tagTypes.FindIndex(t => t.UniqueId == settings.TagTypeGUID));
		}

		/// <summary>
		/// Unsafe because UnpackTagAlignment writes through pointers to the two locals.
		/// </summary>
		private unsafe void storeCategory()
		{
			if (m_shownCategory < 0)
				return;
			CategorySettings settings = m_settings[m_categories[m_shownCategory]];
			settings.TagsEnabled = m_tagsEnabled.Checked;
			settings.LeaderEnabled = m_leaderEnabled.Checked;
			settings.TagOrientation = m_orientation.SelectedIndex == 1 ? TagOrientation.Vertical : TagOrientation.Horizontal;
			HorizontalTagAlignment horizontal;
			VerticalTagAlignment vertical;
			// showCategory selects an alignment of index 0 or more, so this index is valid once a
			// category is shown.
			Module1.UnpackTagAlignment(m_alignments[m_alignment.SelectedIndex], &horizontal, &vertical);
			settings.TagAlignmentHorizontal = horizontal;
			settings.TagAlignmentVertical = vertical;
			settings.Length = (double)m_length.Value;
			settings.TagTypeGUID = m_tagType.SelectedIndex < 0 ? null : m_tagTypes[m_tagType.SelectedIndex].UniqueId;
		}

		/// <summary>
		/// Lets the user choose the views; a cancelled choice leaves the list unchanged.
		/// </summary>
		private void editViewSelection()
		{
			using (ViewSelectionDialog dialog = new ViewSelectionDialog())
			{
				// The current list goes to the view dialog as it is.
				ViewSelectionDialogData viewData = new ViewSelectionDialogData { ViewGUIDs = m_viewGUIDs };
				dialog.setData(viewData);
				// A cancelled choice returns before getData, so m_viewGUIDs stays as it was.
				if (dialog.exec() != Result.Accepted)
					return;
				// By ref, so getData can hand back a new value in viewData.
				dialog.getData(ref viewData);
				m_viewGUIDs = viewData.ViewGUIDs;
				showViews();
			}
		}

		private void showViews()
		{
			m_viewList.Items.Clear();
			foreach (string guid in m_viewGUIDs)
			{
				Element view = m_document.GetElement(guid);
				// A GUID that names no element of the document is shown as it is.
				m_viewList.Items.Add(view == null ? guid : view.Name);
			}
		}

		private static string name(HorizontalTagAlignment alignment)
		{
			// Anything other than left or right is named "centre".
			return alignment == HorizontalTagAlignment.ALIGN_LEFT ? "left" : alignment == HorizontalTagAlignment.ALIGN_RIGHT ? "right" : "centre";
		}

		private static string name(VerticalTagAlignment alignment)
		{
			return alignment == VerticalTagAlignment.ALIGN_TOP ? "Top" : alignment == VerticalTagAlignment.ALIGN_BOTTOM ? "Bottom" : "Middle";
		}

		private static ComboBox comboBox()
		{
			return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 240 };
		}

		private static FlowLayoutPanel group(params Control[] controls)
		{
			FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };
			panel.Controls.AddRange(controls);
			return panel;
		}
	}
}
