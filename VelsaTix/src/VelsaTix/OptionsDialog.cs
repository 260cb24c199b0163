/*
 * Lets the user pick one of three language codes, each shown by the English name of its culture,
 * with the stored code preselected. Accepting the dialog writes the chosen code back. Cancelling
 * writes nothing.
 */
using System;
using System.Windows.Forms;

namespace VelsaTix
{
    /// <summary>
    /// The user settings: the add-in's language, which it uses from its next start.
    /// </summary>
    public class OptionsDialog : BrareRio.UI.Qt.DialogWrapper
    {
        /// <summary>
        /// Item i of the combo box shows code i, so show turns the selected index straight back
        /// into a code.
        /// </summary>
        private static readonly string[] s_languageCodes = { "0", "1", "2" };

        private readonly ComboBox m_language = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 240 };

        private OptionsDialog()
        {
            Text = "Settings";
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            panel.Controls.Add(new Label { Text = "Language", AutoSize = true, Anchor = AnchorStyles.Left });
            foreach (string code in s_languageCodes)
                m_language.Items.Add(BrareRio.ResourceHelper.getCultureForBrarerioLanguage(code).EnglishName);
            // A stored code that is not in the list gives IndexOf -1, and Math.Max turns that into
            // the first entry, so an entry is selected from the start.
            m_language.SelectedIndex = Math.Max(0, Array.IndexOf(s_languageCodes, BrareRio.Registry.readBrarerioLanguage()));
            panel.Controls.Add(m_language);
            Controls.Add(panel);
            addButtons(true);
        }

        /// <summary>Shows the settings; OK stores them, Cancel leaves them as they were.</summary>
        public static void show()
        {
            // The using block disposes the form once exec returns, whether or not the dialog was
            // accepted.
            using (OptionsDialog dialog = new OptionsDialog())
            {
                if (dialog.exec() == BrareRio.UI.Qt.Result.Accepted)
                    BrareRio.Registry.writeBrarerioLanguage(s_languageCodes[dialog.m_language.SelectedIndex]);
            }
        }
    }
}
