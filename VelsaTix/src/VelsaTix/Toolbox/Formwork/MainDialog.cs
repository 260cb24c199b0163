/*
 * Edits formwork measurement settings in a modal dialog: minimum opening areas for walls, floors,
 * and beams with columns, an angle tolerance, and a choice between all and selected elements.
 * setData copies a DialogData into the controls, converting each double to decimal. getData copies
 * the controls back into a DialogData, so a caller fills the dialog before showing it and reads it
 * afterwards.
 */
using System.Windows.Forms;

namespace VelsaTix.Toolbox.Formwork
{
    /// <summary>
    /// The formwork settings: the minimum opening areas that are deducted, the angle tolerance
    /// between side and bottom faces, and whether all or only the selected elements are measured.
    /// </summary>
    public class MainDialog : BrareRio.UI.Qt.DialogWrapper
    {
        /// <summary>
        /// Each area field takes 0 to 1000 with two decimals, and the angle field below takes 0 to
        /// 90, because NumericUpDown keeps its default minimum of 0.
        /// </summary>
        private readonly NumericUpDown m_walls = number(1000);
        private readonly NumericUpDown m_floors = number(1000);
        private readonly NumericUpDown m_beams = number(1000);
        private readonly NumericUpDown m_angle = number(90);
        private readonly RadioButton m_all = new RadioButton { Text = "All elements", AutoSize = true, Checked = true };
        private readonly RadioButton m_selection = new RadioButton { Text = "Selected elements", AutoSize = true };

        public MainDialog()
        {
            Text = "Formwork areas";
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            addRow(table, "Minimum opening area of walls [m²]", m_walls);
            addRow(table, "Minimum opening area of floors [m²]", m_floors);
            addRow(table, "Minimum opening area of beams and columns [m²]", m_beams);
            addRow(table, "Angle tolerance [°]", m_angle);
            addRow(table, "Elements", m_all);
            addRow(table, "", m_selection);
            Controls.Add(table);
            addButtons(true);
            ActiveControl = m_walls;
        }

        public void setData(DialogData data)
        {
            // Assigning a Value outside the control's range throws ArgumentOutOfRangeException, so
            // a stored area of 1500 or an angle of 120 fails here instead of being clamped.
            m_walls.Value = (decimal)data.WallsMinimunValue;
            m_floors.Value = (decimal)data.FloorsMinimunValue;
            m_beams.Value = (decimal)data.BeamsMinimunValue;
            m_angle.Value = (decimal)data.AngleTolerance;
            m_selection.Checked = data.SelectedElementsOnly;
            // Both buttons are set so that the pair matches the flag whichever one was checked
            // before; getData reads only the selection button.
            m_all.Checked = !data.SelectedElementsOnly;
        }

        public void getData(DialogData data)
        {
            data.WallsMinimunValue = (double)m_walls.Value;
            data.FloorsMinimunValue = (double)m_floors.Value;
            data.BeamsMinimunValue = (double)m_beams.Value;
            data.AngleTolerance = (double)m_angle.Value;
            data.SelectedElementsOnly = m_selection.Checked;
        }

        private static NumericUpDown number(int maximum)
        {
            return new NumericUpDown { DecimalPlaces = 2, Maximum = maximum, Width = 100 };
        }
    }
}
