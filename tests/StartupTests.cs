/*
 * Tests start-up of the BiMTOOLS add-in through the shared Host.Started instance and check the
 * ribbon it builds, experimental-mode registry reads, resource lookup, culture-to-language mapping
 * and the manual-opening commands. The manual tests go through runOpening, which opens Model in
 * the host, runs a button's command and returns the file an Opener recorded. The host's folder
 * anchors every expected path, so tests that move files there must restore them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using Xunit;

namespace Toolbox.Tests
{
    public class StartupTests
    {
        /// <summary>
        /// A small model of four elements (project info, one plan view and two walls) that
        /// runOpening loads before every command run.
        /// </summary>
        internal const string Model = "<model><element id='1' class='ProjectInfo' category='OST_ProjectInformation' name='Project'/>"
            + "<element id='2' class='ViewPlan' category='OST_Views' name='Level 0'/><element id='3' class='Wall' category='OST_Walls' name='W1'/>"
            + "<element id='4' class='Wall' category='OST_Walls' name='W2'/></model>";

        [Fact]
        public void StartupBuildsTheRibbonWithEveryButton()
        {
            Host host = Host.Started;
            Assert.Equal(Result.Succeeded, host.StartupResult);
            Assert.Equal(new[] { "BiMTOOLS" }, host.Ribbon.Tabs);
            RibbonPanel panel = host.Ribbon.GetRibbonPanels("BiMTOOLS").Single();
            Assert.Equal("BiMTOOLS", panel.Title);
            // Flattens one level: each pulldown's children follow the pulldown itself, so the
            // expected list below reads in ribbon order with child entries after their parent.
            string[] items = panel.GetItems()
                .SelectMany(i => new[] { i }.Concat(i is PulldownButton ? ((PulldownButton)i).GetItems() : Enumerable.Empty<RibbonItem>()))
                .Select(i => i.Name + "=" + i.ItemText).ToArray();
            Assert.Equal(new[] {
                "PushButtonChangeFont=Change Font", "PushButtonListOfCoordinates=List Of Coordinates", "PushButtonSectionView=Section view",
                "PushButtonPositioning=Positioning", "PushButtonFamilyGenerator=Family Generator", "PushButtonDimensioning=Dimensioning",
                "Override_Visibility_SplitButton=Override Visibility", "Override_Visibility_Toggle_Button=Override Visibility",
                "PushButtonOverrideVisibility=Configuration", "PushButtonElementTagging=Element Tagging", "AltitudesOfOpenings=Altitudes of openings",
                "PushButtonFormwork=Formwork Areas", "ZALLALIN_BiMTOOLS_PushButtonHiddenLines=Generate Hidden Lines", "Other Commands=Options",
                "User Settings=Settings", "PushButtonShowHelp=BiMTOOLS Hilfe" }, items);
            // The panel's last item must be a pulldown whose last child is the help button,
            // matching the final entry of the expected list.
            PushButton help = ((PulldownButton)panel.GetItems().Last()).GetItems().Last();
            Assert.Equal("Show Help Cmd Tooltip", help.ToolTip);
            Assert.Equal(32, help.LargeImage.Width);
            // The help button's assembly path is checked against the host's folder, not the test's
            // working directory.
            Assert.Equal(Path.Combine(host.Folder, "melvoza_bimtools.dll"), help.AssemblyName);
        }

        [Fact]
        public void ExperimentalModeIsReadAsStringOrDword()
        {
            // The key sits under HKEY_CURRENT_USER, so the test needs no elevated rights.
            const string key = @"Software\BrareRio\ToolboxTests";
            try
            {
                using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(key))
                {
                    // With the key freshly created and no Experimental value, the mode reads as
                    // off; then DWORD 1, string "1" and string "0" must read as on, on and off.
                    Assert.False(BrareRio.Registry.isExperimentalModeEnabled(key));
                    k.SetValue("Experimental", 1, Microsoft.Win32.RegistryValueKind.DWord);
                    Assert.True(BrareRio.Registry.isExperimentalModeEnabled(key));
                    k.SetValue("Experimental", "1");
                    Assert.True(BrareRio.Registry.isExperimentalModeEnabled(key));
                    k.SetValue("Experimental", "0");
                    Assert.False(BrareRio.Registry.isExperimentalModeEnabled(key));
                }
            }
            finally
            {
                // Passing false stops cleanup from throwing when the key was never created, so the
                // original failure is the one reported.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }

        [Fact]
        public void ResourcesAreFoundUnderTheGeneratedBaseName()
        {
            // The resources live in bravezo.dll in the host folder under the given base name;
            // GetString yields null for an unknown key unless a fallback is passed.
            BrareRio.ResourceProvider loader = BrareRio.ResourceProvider.create("Bimtools.Loader.Properties.Resources",
                System.Reflection.Assembly.LoadFrom(Path.Combine(Host.Started.Folder, "bravezo.dll")));
            Assert.Equal("Generate Hidden Lines", loader.GetString("HIDDEN_LINES_CMD_NAME"));
            Assert.Null(loader.GetString("NO_SUCH_KEY"));
            Assert.Equal("fallback", loader.GetString("NO_SUCH_KEY", "fallback"));
        }

        [Theory]
        [InlineData("de-AT", "0")]
        [InlineData("en-AU", "1")]
        [InlineData("en-US", "2")]
        [InlineData("fr-FR", "3")]
        [InlineData("it-IT", "x")]
        public void LanguageCodeFallsBackToTheDefault(string culture, string code)
        {
            // Example: de-AT maps to "0" and en-US to "2", while it-IT has no mapping and returns
            // the passed default "x".
            Assert.Equal(code, BrareRio.ResourceHelper.getBrarerioLanguageForCulture(new CultureInfo(culture), "x"));
        }

        [Theory]
        [InlineData("ZALLALIN_BiMTOOLS_PushButtonHiddenLines", "0", "content/hidden_lines/HiddenLine_0.pdf")]
        [InlineData("ZALLALIN_BiMTOOLS_PushButtonHiddenLines", "2", "content/hidden_lines/HiddenLine_1.pdf")]
        [InlineData("PushButtonShowHelp", "0", "BiMTOOLS_0.pdf")]
        [InlineData("PushButtonShowHelp", "1", "BiMTOOLS_1.pdf")]
        public void ManualCommandsOpenTheManualOfTheLanguage(string button, string language, string manual)
        {
            // Language "2" for hidden lines expects HiddenLine_1.pdf, so two language codes can
            // share one manual file.
            string opened = runOpening(button, language, Result.Succeeded);
            Assert.Equal(Path.Combine(Host.Started.Folder, manual), opened);
        }

        [Fact]
        public void MissingManualsAreReported()
        {
            // The help manual of a language without one is missing: reported in a task dialog.
            Assert.Null(runOpening("PushButtonShowHelp", "3", Result.Failed));

            // A missing hidden lines manual is reported in a message box.
            string pdf = Path.Combine(Host.Started.Folder, "content", "hidden_lines", "HiddenLine_1.pdf");
            // Moving the manual aside makes it missing for this run only; the finally block moves
            // it back so the language "2" case above still finds it.
            File.Move(pdf, pdf + ".away");
            try
            {
                using (Dialogs dialogs = new Dialogs(Dialogs.ok))
                {
                    // The command must fail, open nothing and show exactly one dialog, recorded as
                    // "Error".
                    Assert.Null(runOpening("ZALLALIN_BiMTOOLS_PushButtonHiddenLines", "1", Result.Failed));
                    Assert.Equal(new[] { "Error" }, dialogs.Seen);
                }
            }
            finally
            {
                File.Move(pdf + ".away", pdf);
            }
        }

        /// <summary>
        /// Runs the command in the language (null: as it is set); returns the file it opened.
        /// </summary>
        internal static string runOpening(string button, string language, Result expected)
        {
            using (Opener opener = new Opener())
            {
                // A null language gives a using over null, which C# allows and which disposes
                // nothing, so the host keeps its current language.
                using (language == null ? null : Host.language(language))
                {
                    Host.Started.open(Model);
                    Assert.Equal(expected, Host.Started.run(button));
                }
                // Opened is read after the language scope has closed but while the opener is still
                // alive.
                return opener.Opened;
            }
        }
    }
}
