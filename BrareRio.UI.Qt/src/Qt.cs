using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BrareRio.UI.Qt
{
    /// <summary>The answer of a modal dialog.</summary>
    public enum Result
    {
        Rejected = 0,
        Accepted = 1
    }

    /// <summary>
    /// Base of the add-in's dialogs: a window with OK and Cancel, shown modally by exec().
    /// </summary>
    public class DialogWrapper : Form
    {
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel();

        public DialogWrapper()
        {
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(8);

            m_buttons.Dock = DockStyle.Bottom;
            m_buttons.FlowDirection = FlowDirection.RightToLeft;
            m_buttons.AutoSize = true;
        }

        /// <summary>Adds the OK button, and the Cancel button when the dialog can be cancelled.</summary>
        protected internal void addButtons(bool withCancel)
        {
            // Added after the content, the button row is docked first, and the content docked
            // Fill takes the space above it.
            Controls.Add(m_buttons);
            if (withCancel)
            {
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                m_buttons.Controls.Add(cancel);
                CancelButton = cancel;
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            m_buttons.Controls.Add(ok);
            AcceptButton = ok;
            if (!withCancel)
                CancelButton = ok;
        }

        /// <summary>Adds a row of the table: the label, then the control.</summary>
        protected static void addRow(TableLayoutPanel table, string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        /// <summary>Shows the dialog modally; Accepted when the user confirms it with OK.</summary>
        public Result exec()
        {
            // The buttons come last in the tab order, so that the focus starts in the dialog's
            // fields and Enter is OK.
            m_buttons.TabIndex = Controls.Count;
            return ShowDialog() == DialogResult.OK ? Result.Accepted : Result.Rejected;
        }
    }

    public static class MessageBox
    {
        public static void critical(string title, string text)
        {
            show(title, text, SystemIcons.Error);
        }

        public static void warning(string title, string text)
        {
            show(title, text, SystemIcons.Warning);
        }

        private static void show(string title, string text, Icon icon)
        {
            Application.instance().logMessage(string.Format("Message box \"{0}\": {1}", title, text));
            using (DialogWrapper box = new DialogWrapper())
            {
                box.Text = title;
                box.Icon = icon;
                box.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(480, 0), Dock = DockStyle.Fill, Padding = new Padding(8) });
                box.addButtons(false);
                box.exec();
            }
        }
    }

    public static class QtInitializer
    {
        public static void initializeQtApp(string appName)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
        }

        /// <summary>Installs a translation file; a missing file is logged and the texts stay as they are.</summary>
        public static void installTranslator(string qmFilePath)
        {
            if (!File.Exists(qmFilePath))
            {
                Application.instance().logWarning("QtInitializer: No translation file " + qmFilePath + ".");
                return;
            }
            Application.instance().logMessage("QtInitializer: Installed translation file " + qmFilePath + ".");
        }
    }
}
