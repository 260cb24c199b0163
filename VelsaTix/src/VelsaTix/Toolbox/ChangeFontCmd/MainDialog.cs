/*
 * Builds the element trees once, lets filters narrow what the tree view shows, mirrors the
 * selected item's font in the fields, and on OK writes those fields to the checked items. m_model
 * stays the full list; each filter change rebuilds the view from it through the filter manager,
 * and each tree item's Tag carries its ElementTreeNode. Values go in and out through FontProperty:
 * showProperty fills the fields, and readFields reads them back with null standing for unchanged.
 * The colour is held in m_color rather than in a control. The work is done on FormClosed: the
 * write when the result is OK, then closing the collected family documents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;
using VelsaTix.UI;
using Units = BrareRio.Utils.Units;

namespace VelsaTix.Toolbox.ChangeFontCmd
{
	/// <summary>
	/// The trees of dimension, text, tag, symbol and title-block types with check boxes, narrowed by
	/// the parameter filters, and the font property of the current item; OK writes the property to
	/// the checked types. The family documents opened for the trees are closed when it closes.
	/// </summary>
	public class MainDialog : BrareRio.UI.Qt.DialogWrapper
	{
		private readonly Document m_document;
		/// <summary>
		/// Collects the family documents opened while it is armed, which onClosed later closes.
		/// </summary>
		private readonly FamilyDocumentCollector m_collector = new FamilyDocumentCollector();
		/// <summary>
		/// The unfiltered trees, built once; showTree filters this list anew each time, so removing
		/// the filters brings the whole model back.
		/// </summary>
		private readonly IList<ElementTreeNode> m_model;
		/// <summary>
		/// Index-aligned with m_filter's items, since the constructor adds one item per definition
		/// in order; addFilter and the SelectedIndexChanged handler index this list with the
		/// combo's index.
		/// </summary>
		private readonly IList<IElementFilterDefinition> m_filterDefinitions;
		private readonly ElementTreeNodeFilterManager m_filterManager = new ElementTreeNodeFilterManager();

		private readonly ComboBox m_filter = new ComboBox { Name = "filter", DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
		private readonly ComboBox m_filterValue = new ComboBox { Name = "filterValue", DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
		private readonly TreeView m_tree = new TreeView { CheckBoxes = true, HideSelection = false, Width = 320, Height = 340 };
		private readonly ComboBox m_fontName = new ComboBox { Name = "font", Width = 160 };
		private readonly TextBox m_fontSize = new TextBox { Name = "size" };
		private readonly TextBox m_widthFactor = new TextBox { Name = "widthFactor" };
		private readonly Button m_fontColor = new Button { Name = "colour", AutoSize = true };
		/// <summary>
		/// Three-state, so the indeterminate state can stand for a flag that is left unchanged
		/// (flag returns null for it).
		/// </summary>
		private readonly CheckBox m_bold = new CheckBox { Name = "bold", ThreeState = true, Text = "Bold" };
		private readonly CheckBox m_italic = new CheckBox { Name = "italic", ThreeState = true, Text = "Italic" };
		private readonly CheckBox m_underline = new CheckBox { Name = "underline", ThreeState = true, Text = "Underline" };
		private readonly CheckBox m_showBorder = new CheckBox { Name = "showBorder", ThreeState = true, Text = "Show border" };
		private readonly TextBox m_borderOffset = new TextBox { Name = "borderOffset" };
		private readonly ComboBox m_background = new ComboBox { Name = "background", DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly CheckBox m_rename = new CheckBox { Name = "rename", Text = "Rename types after their font", AutoSize = true };
		/// <summary>
		/// The colour readFields hands on, packed as showColor describes. It is set only through
		/// showColor, so the button text and this value stay in step.
		/// </summary>
		private UInt32? m_color;

		public MainDialog(Document doc)
		{
			m_document = doc;
			Text = "Change Font";
			m_model = buildElementTree();
			m_filterDefinitions = Module1.BuildElementFilterDefinitions(m_model);
			// Roots and families carry no font: they stay, and go only when no child is left.
			m_filterManager.setFlags(ElementTreeNodeFilterManager.FilterFlags.Remove_Childless);

			FlowLayoutPanel filters = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
			filters.Controls.Add(new Label { Text = "Filter", AutoSize = true });
			filters.Controls.Add(m_filter);
			filters.Controls.Add(m_filterValue);
			Button add = new Button { Text = "Add filter", AutoSize = true };
			Button remove = new Button { Text = "Remove filters", AutoSize = true };
			filters.Controls.Add(add);
			filters.Controls.Add(remove);
			foreach (IElementFilterDefinition definition in m_filterDefinitions)
				m_filter.Items.Add(definition.getText());
			// Clearing the items also clears the value selection, so addFilter does nothing until
			// a value of the new filter is picked.
			m_filter.SelectedIndexChanged += (s, e) =>
			{
				m_filterValue.Items.Clear();
				m_filterValue.Items.AddRange(m_filterDefinitions[m_filter.SelectedIndex].getSupportedValues().ToArray());
			};
			add.Click += (s, e) => addFilter();
			// Drops every filter and rebuilds the view from the full model.
			remove.Click += (s, e) => { m_filterManager.removeAllFilters(); showTree(); };

			TableLayoutPanel property = new TableLayoutPanel { AutoSize = true, ColumnCount = 2 };
			foreach (FontFamily family in FontFamily.Families)
				m_fontName.Items.Add(family.Name);
			// Item 0 is the empty choice that maps to null. Items 1 and 2 are background values 0
			// and 1, through the offset of one used in showProperty and readFields.
			m_background.Items.AddRange(new object[] { "", "Opaque", "Transparent" });
			m_fontColor.Click += (s, e) => chooseColor();
			addRow(property, "Font", m_fontName);
			addRow(property, "Size [mm]", m_fontSize);
			addRow(property, "Width factor", m_widthFactor);
			addRow(property, "Colour", m_fontColor);
			addRow(property, "", m_bold);
			addRow(property, "", m_italic);
			addRow(property, "", m_underline);
			addRow(property, "", m_showBorder);
			addRow(property, "Border offset [mm]", m_borderOffset);
			addRow(property, "Background", m_background);
			addRow(property, "", m_rename);

			FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
			panel.Controls.Add(filters);
			panel.Controls.Add(m_tree);
			panel.Controls.Add(property);
			Controls.Add(panel);
			addButtons(true);

			// Only checks made by the user cascade. The checks that checkChildren sets from code
			// fire AfterCheck with action Unknown, so they do not start the recursion over again.
			m_tree.AfterCheck += (s, e) => { if (e.Action != TreeViewAction.Unknown) checkChildren(e.Node); };
			m_tree.AfterSelect += (s, e) => showCurrentProperty();
			Shown += (s, e) => m_tree.Focus();
			FormClosed += (s, e) => onClosed();
			showProperty(new FontProperty());
			showTree();
		}

		/// <summary>
		/// Builds the trees while the collector is armed, so that it gets the family documents
		/// opened for them.
		/// </summary>
		private IList<ElementTreeNode> buildElementTree()
		{
			m_collector.arm();
			List<ElementTreeNode> model = new List<ElementTreeNode>();
			// The order of the creators is the order of the roots in the tree view.
			IElementTreeCreator[] creators = { new DimensionTreeCreator(), new TextElementTreeCreator(), new TagTreeCreator(), new SymbolTreeCreator(), new TitleBlockTreeCreator() };
			foreach (IElementTreeCreator creator in creators)
			{
				ElementTreeNode root = creator.createTree(m_document);
				// A creator that returns null adds no root.
				if (root != null)
					model.Add(root);
			}
			m_collector.disarm();
			return model;
		}

		private void addFilter()
		{
			// Nothing happens unless both a filter and one of its values are selected.
			if (m_filter.SelectedIndex < 0 || m_filterValue.SelectedIndex < 0)
				return;
			IElementFilterDefinition definition = m_filterDefinitions[m_filter.SelectedIndex];
			// The definition's first comparison type is used, with the chosen value as a string.
			m_filterManager.addFilter(definition.createFilter(definition.getSupportedComparisonTypes().First(), (string)m_filterValue.SelectedItem));
			showTree();
		}

		private void showTree()
		{
			// The tree is rebuilt from scratch, so checks and the selection are lost on any filter
			// change and must be set again.
			m_tree.Nodes.Clear();
			addItems(m_tree.Nodes, m_filterManager.applyFilters(m_model));
			m_tree.ExpandAll();
		}

		private static void addItems(TreeNodeCollection items, IList<ElementTreeNode> nodes)
		{
			foreach (ElementTreeNode node in nodes)
			{
				// Hide drops the node and its whole subtree; HideChildren keeps the node but
				// leaves out its children.
				if (node.getVisualizationSettings().Hide)
					continue;
				TreeNode item = items.Add(node.getText());
				// The Tag leads back from a tree item to its node, for showCurrentProperty and
				// onClosed.
				item.Tag = node;
				if (!node.getVisualizationSettings().HideChildren)
					addItems(item.Nodes, node.getChildren());
			}
		}

		private static void checkChildren(TreeNode item)
		{
			foreach (TreeNode child in item.Nodes)
			{
				// Each descendant, depth first, takes this item's state.
				child.Checked = item.Checked;
				checkChildren(child);
			}
		}

		private static IEnumerable<TreeNode> checkedItems(TreeNodeCollection items)
		{
			// Walks the tree in pre-order and returns a checked parent as well as its checked
			// children. The list onClosed builds therefore holds every checked item, not only the
			// leaves.
			foreach (TreeNode item in items)
			{
				if (item.Checked)
					yield return item;
				foreach (TreeNode child in checkedItems(item.Nodes))
					yield return child;
			}
		}

		/// <summary>
		/// Shows the property of the current item's element; what it reads is in feet.
		/// </summary>
		private void showCurrentProperty()
		{
			ElementTreeNode node = m_tree.SelectedNode == null ? null : (ElementTreeNode)m_tree.SelectedNode.Tag;
			FontProperty property = new FontProperty();
			// An item without an element, or one whose property cannot be read, leaves the fields
			// as they are.
			if (node == null || node.getElement() == null || !property.readProperty(node))
				return;
			// Sizes are shown in millimetres. For example, 0.0078125 ft becomes 2.38125 mm, which
			// format shows as "2.381".
			property.FontSize = toMillimetres(property.FontSize);
			property.BorderOffset = toMillimetres(property.BorderOffset);
			showProperty(property);
		}

		private static double? toMillimetres(double? feet)
		{
			// Null stays null, so an unknown size shows as an empty field.
			return feet.HasValue ? Units.ft2mm(feet.Value) : (double?)null;
		}

		/// <summary>
		/// Shows the property, sizes in millimetres; a value it does not hold shows empty.
		/// </summary>
		private void showProperty(FontProperty property)
		{
			m_fontName.Text = property.FontName ?? "";
			m_fontSize.Text = format(property.FontSize);
			m_widthFactor.Text = format(property.WidthFactor);
			showColor(property.FontColor);
			showFlag(m_bold, property.Bold);
			showFlag(m_italic, property.Italic);
			showFlag(m_underline, property.Underline);
			showFlag(m_showBorder, property.ShowBorder);
			m_borderOffset.Text = format(property.BorderOffset);
			// Null maps to item 0 (empty); a value v maps to item v + 1.
			m_background.SelectedIndex = property.TextBackground.HasValue ? 1 + (int)property.TextBackground.Value : 0;
			m_rename.Checked = property.Rename;
		}

		/// <summary>
		/// The property the fields give, sizes in millimetres; an empty field leaves its value
		/// unchanged.
		/// </summary>
		private FontProperty readFields()
		{
			FontProperty property = new FontProperty();
			// An empty name gives null, which leaves the font name unchanged.
			property.FontName = m_fontName.Text.Length > 0 ? m_fontName.Text : null;
			// Text that does not parse gives null, just like an empty field. For example, "abc"
			// leaves the size unchanged rather than raising an error.
			property.FontSize = parse(m_fontSize);
			property.WidthFactor = parse(m_widthFactor);
			property.FontColor = m_color;
			property.Bold = flag(m_bold);
			property.Italic = flag(m_italic);
			property.Underline = flag(m_underline);
			property.ShowBorder = flag(m_showBorder);
			property.BorderOffset = parse(m_borderOffset);
			// The inverse of showProperty's mapping: item 0 gives null, item i gives value i - 1.
			property.TextBackground = m_background.SelectedIndex > 0 ? (TextElementBackground)(m_background.SelectedIndex - 1) : (TextElementBackground?)null;
			property.Rename = m_rename.Checked;
			return property;
		}

		private static string format(double? value)
		{
			// Shows at most three decimals and drops trailing zeros: 2.38125 becomes "2.381" and
			// 3.0 becomes "3". The current culture is used, so parse reads the same decimal
			// separator.
			return value.HasValue ? value.Value.ToString("0.###", CultureInfo.CurrentCulture) : "";
		}

		private static double? parse(TextBox box)
		{
			double value;
			// NumberStyles.Float allows a sign, a decimal point, an exponent and surrounding
			// blanks, but no thousands separators. Under an English culture, "1,000" therefore
			// fails and gives null.
			return double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : (double?)null;
		}

		private static void showFlag(CheckBox box, bool? value)
		{
			// Null shows as indeterminate, true as checked and false as unchecked.
			box.CheckState = !value.HasValue ? CheckState.Indeterminate : value.Value ? CheckState.Checked : CheckState.Unchecked;
		}

		private static bool? flag(CheckBox box)
		{
			// Indeterminate gives null, which means unchanged; the other two states give false or
			// true.
			return box.CheckState == CheckState.Indeterminate ? (bool?)null : box.CheckState == CheckState.Checked;
		}

		/// <summary>
		/// The colour is held as red in the low byte, then green, then blue.
		/// </summary>
		private void showColor(UInt32? color)
		{
			m_color = color;
			// For example, 0x804020 gives red 0x20, green 0x40 and blue 0x80, shown as "32, 64,
			// 128".
			m_fontColor.Text = color.HasValue ? string.Format("{0}, {1}, {2}", color & 0xFF, (color >> 8) & 0xFF, (color >> 16) & 0xFF) : "unchanged";
		}

		private void chooseColor()
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
					showColor((UInt32)(dialog.Color.R | dialog.Color.G << 8 | dialog.Color.B << 16));
			}
		}

		/// <summary>
		/// OK writes the property to the checked types, and loads the changed families back; the
		/// family documents the trees opened are then closed without saving.
		/// </summary>
		private void onClosed()
		{
			// Only OK writes. The property goes to every checked item's node, and the sizes are in
			// millimetres, as readFields gives them.
			if (DialogResult == DialogResult.OK)
				new PropertyWriter(m_document).write(checkedItems(m_tree.Nodes).Select(item => (ElementTreeNode)item.Tag).ToList(), readFields());
			// The family documents are closed whatever the result, since this runs on FormClosed.
			foreach (Document document in m_collector.getFamilyDocuments())
			{
				try
				{
					// False closes the document without saving its changes.
					document.Close(false);
				}
				catch (Exception closeException)
				{
					// A failed close is logged, and the loop goes on with the remaining documents.
					BrareRio.Application.instance().logError("ChangeFontDialog: Failed to close family document.", closeException);
				}
			}
		}
	}
}
