/*
 * Edits a list of dimension chains, each a dimension paired with one of the document's linear
 * dimension types; the two combos edit the selected row. m_updating stops showRow and editRow from
 * setting off each other while they copy values between the list and the combos. Presets store
 * each chain with the type's UniqueId, so loading a preset looks the type up in the document
 * again. accept sets the direction from the active view's right or up vector and copies the chains
 * into m_data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;

namespace VelsaTix.Toolbox.Dimensioning
{
    /// <summary>
    /// The dimensioning choices: the direction of the chains, the dimensions to create, each with
    /// a linear dimension type of the document, and the presets that keep such lists. Preset edits
    /// go into the data at once; OK writes the direction and the dimensions into it.
    /// </summary>
    public class MainDialog : BrareRio.UI.Qt.DialogWrapper
    {
        /// <summary>
        /// One list entry. Its ToString is the text the ListBox shows.
        /// </summary>
        private class Row
        {
            public DialogData.Dimension Dimension;
            public DimensionType Type;
            public override string ToString() { return Dimension.Text + " - " + Type.Name; }
        }

        private readonly DialogData m_data;
        private readonly View m_view;
        /// <summary>
        /// Index-aligned with m_type's items, which are added in the same order.
        /// </summary>
        private readonly List<DimensionType> m_types;
        private readonly RadioButton m_horizontal = new RadioButton { Text = "&Horizontal", Checked = true, AutoSize = true };
        private readonly RadioButton m_vertical = new RadioButton { Text = "&Vertical", AutoSize = true };
        private readonly ListBox m_rows = new ListBox { Name = "rows", Width = 360, Height = 120 };
        private readonly ComboBox m_dimension = new ComboBox { Name = "dimension", DropDownStyle = ComboBoxStyle.DropDownList, Width = 360 };
        private readonly ComboBox m_type = new ComboBox { Name = "type", DropDownStyle = ComboBoxStyle.DropDownList, Width = 360 };
        private readonly ComboBox m_preset = new ComboBox { Name = "preset", Width = 200 };
        private bool m_updating;

        public MainDialog(DialogData data)
        {
            m_data = data;
            Document doc = BrareRio.Application.instance().RevitDocument;
            m_view = doc.ActiveView;
            // Only linear dimension types are offered.
            m_types = new FilteredElementCollector(doc).OfClass(typeof(DimensionType)).Cast<DimensionType>().Where(t => t.StyleType == DimensionStyleType.Linear).ToList();
            Text = "Dimensioning";

            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            addRow(table, "Direction", m_horizontal, m_vertical);
            addRow(table, "Dimension &chains", m_rows);
            addRow(table, "", button("&Add", addDimension), button("&Remove", removeDimension));
            addRow(table, "&Dimension", m_dimension);
            addRow(table, "Dimension &type", m_type);
            addRow(table, "&Preset", m_preset, button("&Load", loadPreset), button("&Save", savePreset), button("D&elete", deletePreset));
            Controls.Add(table);
            addButtons(true);
            ((Button)AcceptButton).Click += (s, e) => accept();

            m_dimension.Items.AddRange(data.AvailableDimensions.Select(d => d.Text).ToArray());
            m_type.Items.AddRange(m_types.Select(t => t.Name).ToArray());
            // The preset combo is editable, so its text can name a preset that does not exist yet.
            m_preset.Items.AddRange(data.Presets.Select(p => p.Text).ToArray());
            m_rows.SelectedIndexChanged += (s, e) => showRow();
            m_dimension.SelectedIndexChanged += (s, e) => editRow();
            m_type.SelectedIndexChanged += (s, e) => editRow();
            // Starts with one chain, whose selection also fills the combos.
            addDimension();
            ActiveControl = m_dimension;
        }

        private static void addRow(TableLayoutPanel table, string label, params Control[] controls)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            FlowLayoutPanel flow = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            flow.Controls.AddRange(controls);
            table.Controls.Add(flow);
        }

        private static Button button(string text, Action click)
        {
            Button b = new Button { Text = text, AutoSize = true };
            b.Click += (s, e) => click();
            return b;
        }

        /// <summary>A new chain of the first dimension and the first type, selected for editing.</summary>
        private void addDimension()
        {
            m_rows.Items.Add(new Row { Dimension = m_data.AvailableDimensions[0], Type = m_types[0] });
            // Selecting the new row raises showRow, which loads its values into the combos.
            m_rows.SelectedIndex = m_rows.Items.Count - 1;
        }

        private void removeDimension()
        {
            if (m_rows.SelectedIndex >= 0)
                m_rows.Items.RemoveAt(m_rows.SelectedIndex);
        }

        private void showRow()
        {
            Row row = m_rows.SelectedItem as Row;
            // The flag is set while editRow writes a row back, which can raise this event;
            // returning then keeps the combos from being set again mid-edit.
            if (row == null || m_updating)
                return;
            m_updating = true;
            // The dimension is matched by Id rather than by reference, since chains loaded from
            // presets may hold other instances. If there is no match, the index is -1 and the
            // combo shows blank.
            m_dimension.SelectedIndex = m_data.AvailableDimensions.FindIndex(d => d.Id == row.Dimension.Id);
            m_type.SelectedIndex = m_types.IndexOf(row.Type);
            m_updating = false;
        }

        private void editRow()
        {
            Row row = m_rows.SelectedItem as Row;
            if (row == null || m_updating || m_dimension.SelectedIndex < 0 || m_type.SelectedIndex < 0)
                return;
            m_updating = true;
            // Writes both combo values into the row while m_updating stops showRow from reacting.
            row.Dimension = m_data.AvailableDimensions[m_dimension.SelectedIndex];
            row.Type = m_types[m_type.SelectedIndex];
            // Assigning the item again makes the ListBox redraw its text from ToString.
            m_rows.Items[m_rows.SelectedIndex] = row;
            m_updating = false;
        }

        private DialogData.Preset findPreset()
        {
            // Matches the combo's text exactly, without trimming.
            return m_data.Presets.FirstOrDefault(p => p.Text == m_preset.Text);
        }

        /// <summary>The preset's chains replace the list; a type the document lacks becomes the first type.</summary>
        private void loadPreset()
        {
            DialogData.Preset preset = findPreset();
            if (preset == null)
                return;
            m_rows.Items.Clear();
            foreach (KeyValuePair<DialogData.Dimension, string> pair in preset.Dimensions)
            {
                // Looks up the stored UniqueId in the document; null means the document lacks that
                // type.
                DimensionType type = BrareRio.DBUtils.DocumentHelper.getElement<DimensionType>(m_view.Document, pair.Value);
                // No row is selected after loading, so the combos keep their old values until a
                // row is chosen.
                m_rows.Items.Add(new Row { Dimension = pair.Key, Type = type ?? m_types[0] });
            }
        }

        /// <summary>The chains go into the preset of the name given, a new one when none has it.</summary>
        private void savePreset()
        {
            string name = m_preset.Text.Trim();
            // A blank name saves nothing.
            if (name.Length == 0)
                return;
            DialogData.Preset preset = findPreset();
            if (preset == null)
            {
                preset = new DialogData.Preset(name, name);
                m_data.Presets.Add(preset);
                m_preset.Items.Add(name);
            }
            // An existing preset has its chains replaced, not merged.
            preset.Dimensions = chains();
        }

        private void deletePreset()
        {
            DialogData.Preset preset = findPreset();
            if (preset == null)
                return;
            m_data.Presets.Remove(preset);
            m_preset.Items.Remove(preset.Text);
            // Clearing the text means a following Save or Delete finds no preset until a name is
            // typed.
            m_preset.Text = "";
        }

        private List<KeyValuePair<DialogData.Dimension, string>> chains()
        {
            // Types are stored by UniqueId, the form loadPreset reads back.
            return m_rows.Items.Cast<Row>().Select(r => new KeyValuePair<DialogData.Dimension, string>(r.Dimension, r.Type.UniqueId)).ToList();
        }

        private void accept()
        {
            // The vector comes from the view that was active when the dialog was built.
            m_data.DimensionDirection = m_horizontal.Checked ? m_view.RightDirection : m_view.UpDirection;
            m_data.Dimensions2Types = chains();
        }
    }
}
