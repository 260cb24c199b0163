/*
 * Checks the language setting. The Settings dialog stores the chosen language only when it is
 * closed with OK, and the stored value decides the language code, down to the manual the add-in
 * opens.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Xunit;

namespace Toolbox.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ChosenLanguageIsStoredOnOkOnly()
        {
            // The scope starts with language 1 stored, the value the cancel check below expects to
            // stay unchanged.
            using (Host.language("1"))
            {
                Host.Started.open(StartupTests.Model);
                choose(1, Dialogs.cancel);
                Assert.Equal("1", BrareRio.Registry.readBrarerioLanguage());

                // Index 0 is German (Germany), which is stored as "0".
                choose(0, Dialogs.ok);
                Assert.Equal("0", BrareRio.Registry.readBrarerioLanguage());
                // The manual the add-in opens follows the language chosen.
                Assert.EndsWith("HiddenLine_0.pdf", StartupTests.runOpening("ZALLALIN_BiMTOOLS_PushButtonHiddenLines", null, Result.Succeeded));
            }
        }

        [Theory]
        [InlineData("0", "0")]
        [InlineData("2", "2")]
        [InlineData(null, "1")]
        public void StoredSettingGivesTheLanguageCode(string stored, string code)
        {
            using (Host.language(stored))
            {
                // With nothing stored, the fallback passed as the second argument, "1", is
                // returned.
                Assert.Equal(code, BrareRio.ResourceHelper.getBrarerioLanguageForCulture(BrareRio.ResourceHelper.getCurrentCulture(), "1"));
            }
        }

        /// <summary>Runs the Settings entry, picks the language at the index and closes the dialog with the button.</summary>
        private static void choose(int index, System.Func<Form, IButtonControl> button)
        {
            using (Dialogs dialogs = new Dialogs(form =>
            {
                // The single combo box sits one level below the form, inside one of its direct
                // child controls.
                ComboBox language = form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<ComboBox>().Single();
                Assert.Equal(new[] { "German (Germany)", "English (United Kingdom)", "English (United States)" }, language.Items.Cast<string>());
                language.SelectedIndex = index;
                return button(form);
            }))
            {
                Assert.Equal(Result.Succeeded, Host.Started.run("User Settings"));
                Assert.Equal(new[] { "Settings" }, dialogs.Seen);
            }
        }
    }
}
