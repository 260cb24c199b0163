/*
 * Edits the project's positioning settings. At construction it loads the stored settings, or
 * defaults when none are stored, and fills the option check boxes from them. setModel must then be
 * called to list the model's root nodes in a checked tree and build one row of numbering fields
 * per category node. getPositioningSettings writes the controls back into that same loaded
 * settings object, and closing with OK saves the result through Module1; getCheckedNodes gives the
 * caller the nodes left checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.Positioning
{
	/// <summary>
	/// The positioning dialog: the categories of the model to number, with check boxes, the
	/// numbering options, and per category its position string, start, increment and digits. The
	/// settings are the project's stored ones; OK stores the edited ones again.
	/// </summary>
	public class MainDialog : BrareRio.UI.Qt.DialogWrapper
	{
		private readonly TreeView m_tree = new TreeView { CheckBoxes = true, Width = 220, Height = 240 };
		private readonly CheckBox m_useLevelParam = new CheckBox { Name = "UseBrarerioLevelParameter", Text = "Use the level parameter", AutoSize = true };
		private readonly CheckBox m_considerGeometry = new CheckBox { Name = "ConsiderGeometry", Text = "Identical elements share a number", AutoSize = true };
		private readonly CheckBox m_considerMaterial = new CheckBox { Name = "ConsiderMaterial", Text = "Consider the material", AutoSize = true };
		private readonly CheckBox m_keepExisting = new CheckBox { Name = "KeepExistingPositionNumbers", Text = "Keep existing position numbers", AutoSize = true };
		private readonly CheckBox m_selectedOnly = new CheckBox { Name = "SelectedElementsOnly", Text = "Selected elements only", AutoSize = true };
		/// <summary>
		/// With five columns and controls added one after another, the panel fills rows left to
		/// right, so the header and each category must add exactly five controls to stay aligned.
		/// </summary>
		private readonly TableLayoutPanel m_categories = new TableLayoutPanel { ColumnCount = 5, AutoSize = true };
		private readonly PositioningSettings m_settings = Module1.LoadPositioningSettings() ?? new PositioningSettings();
		/// <summary>
		/// Stays empty until setModel runs, so calling getPositioningSettings before then writes
		/// back only the options.
		/// </summary>
		private IList<ElementTreeNode> m_model = new List<ElementTreeNode>();

		public MainDialog()
		{
			Text = "Positioning";
			FlowLayoutPanel options = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true };
			options.Controls.AddRange(new Control[] { m_useLevelParam, m_considerGeometry, m_considerMaterial, m_keepExisting, m_selectedOnly, m_categories });
			m_useLevelParam.Checked = m_settings.UseBrarerioLevelParameter;
			m_considerGeometry.Checked = m_settings.ConsiderGeometry;
			// A stored ConsiderMaterial without ConsiderGeometry loads unchecked, keeping the rule
			// that material is compared only together with geometry.
			m_considerMaterial.Checked = m_settings.ConsiderMaterial && m_settings.ConsiderGeometry;
			m_keepExisting.Checked = m_settings.KeepExistingPositionNumbers;
			m_selectedOnly.Checked = m_settings.SelectedElementsOnly;
			// The material is compared only on top of the geometry.
			m_considerMaterial.Enabled = m_considerGeometry.Checked;
			m_considerGeometry.CheckedChanged += (s, e) =>
			{
				m_considerMaterial.Enabled = m_considerGeometry.Checked;
				// Clearing the material box when geometry goes off means the dialog never returns
				// ConsiderMaterial true while ConsiderGeometry is false, since the disabled box
				// cannot be checked by the user.
				if (!m_considerGeometry.Checked)
					m_considerMaterial.Checked = false;
			};
			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
			panel.Controls.AddRange(new Control[] { m_tree, options });
			Controls.Add(panel);
			addButtons(true);
			FormClosing += (s, e) =>
			{
				// Only an OK close saves; Cancel or closing the window leaves the stored settings
				// as they were.
				if (DialogResult == DialogResult.OK)
					Module1.SavePositioningSettings(getPositioningSettings());
			};
		}

		/// <summary>
		/// Shows the category nodes of the model, all checked, and a row of numbering settings for
		/// each category, sorted by name.
		/// </summary>
		public void setModel(IList<ElementTreeNode> model)
		{
			m_model = model;
			// Clearing first lets setModel be called again without duplicating nodes or rows.
			m_tree.Nodes.Clear();
			foreach (ElementTreeNode node in model)
				m_tree.Nodes.Add(new TreeNode(node.getText()) { Tag = node, Checked = true });

			m_categories.Controls.Clear();
			foreach (string header in new[] { "Category", "Position string", "Start", "Increment", "Digits" })
				m_categories.Controls.Add(new Label { Text = header, AutoSize = true });
			foreach (CategoryNode node in model.OfType<CategoryNode>().OrderBy(n => n.getText()))
			{
				BuiltInCategory category = node.getCategory();
				// A category without stored settings has none, with no position string.
				PositioningSettings.CategorySettings setting = m_settings.getCategorySetting(category);
				if (setting.PositionString == null)
					setting = new PositioningSettings.CategorySettings { PositionString = "XXX", NumberStart = 1, NumberIncrement = 1, NumberPrecision = 3 };
				m_categories.Controls.Add(new Label { Text = node.getText(), AutoSize = true });
				// Each field is named from the category's enum name plus a suffix, for example
				// OST_Walls_NumberStart, and getPositioningSettings looks the fields up by these
				// exact names.
				m_categories.Controls.Add(new TextBox { Name = category + "_PositionString", Text = setting.PositionString, Width = 120 });
				m_categories.Controls.Add(number(category + "_NumberStart", setting.NumberStart, 0));
				m_categories.Controls.Add(number(category + "_NumberIncrement", setting.NumberIncrement, 1));
				m_categories.Controls.Add(number(category + "_NumberPrecision", setting.NumberPrecision, 1));
			}
		}

		private static NumericUpDown number(string name, uint value, int minimum)
		{
			// Math.Max lifts a stored value below the minimum, so an increment of 0 shows as 1; a
			// value above 99999 makes the Value assignment throw ArgumentOutOfRangeException.
			return new NumericUpDown { Name = name, Minimum = minimum, Maximum = 99999, Value = Math.Max(minimum, value), Width = 70 };
		}

		/// <summary>The options and category settings as the dialog shows them.</summary>
		public PositioningSettings getPositioningSettings()
		{
			m_settings.UseBrarerioLevelParameter = m_useLevelParam.Checked;
			m_settings.ConsiderGeometry = m_considerGeometry.Checked;
			m_settings.ConsiderMaterial = m_considerMaterial.Checked;
			m_settings.KeepExistingPositionNumbers = m_keepExisting.Checked;
			m_settings.SelectedElementsOnly = m_selectedOnly.Checked;
			// Only categories with a row are rewritten; stored settings for other categories stay
			// in m_settings and are saved unchanged.
			foreach (CategoryNode node in m_model.OfType<CategoryNode>())
			{
				string name = node.getCategory().ToString();
				m_settings.setCategorySetting(node.getCategory(), new PositioningSettings.CategorySettings
				{
					PositionString = m_categories.Controls[name + "_PositionString"].Text,
					NumberStart = (uint)((NumericUpDown)m_categories.Controls[name + "_NumberStart"]).Value,
					NumberIncrement = (uint)((NumericUpDown)m_categories.Controls[name + "_NumberIncrement"]).Value,
					NumberPrecision = (uint)((NumericUpDown)m_categories.Controls[name + "_NumberPrecision"]).Value
				});
			}
			return m_settings;
		}

		/// <summary>The nodes of the model whose check box is checked.</summary>
		public IList<ElementTreeNode> getCheckedNodes()
		{
			// The tree holds only the model's root nodes, so the result is the checked ones among
			// them, in model order; each Tag holds the node the tree node was made from.
			return m_tree.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => (ElementTreeNode)n.Tag).ToList();
		}
	}
}
