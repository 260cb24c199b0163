/*
 * Checks the override visibility toggle and its configuration button through the host. Toggling
 * hides the configured categories in each view and stores what it hid in a record on the project
 * information; a second toggle shows only those categories again. The fixture swaps the user
 * configuration and the toggle icons around each test. Helpers read a view's hidden categories,
 * and read the toggle's state from its current icon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace Toolbox.Tests
{
    /// <summary>
    /// Runs the override visibility buttons on examples/override_visibility.xml: views 4 and 5 are
    /// plans, 6 a 3D view that hides the levels already. The configuration file is removed for
    /// each test (the five default categories) and put back after; the toggle button's "on" icons are marked red meanwhile, so that its state shows.
    /// </summary>
    public class OverrideVisibilityTests : IDisposable
    {
        private const string TOGGLE = "Override_Visibility_Toggle_Button";
        /// <summary>
        /// Per-user configuration file; the tests delete it so that the commands fall back to their
        /// default categories.
        /// </summary>
        private static readonly string s_config = Path.Combine(VelsaTix.Plugin.instance().getUserAppDataPath(), "override_visibility_categories.xml");
        private static readonly string[] s_icons = new[] { 16, 32 }.Select(size => Path.Combine(Host.Started.Folder, "data", "images", "override_visibility_on_" + size + ".png")).ToArray();
        /// <summary>
        /// Field initializers run before the constructor body, so this snapshot is taken before the
        /// file is deleted; null records that no file existed.
        /// </summary>
        private readonly byte[] m_config = File.Exists(s_config) ? File.ReadAllBytes(s_config) : null;
        /// <summary>
        /// The original icon bytes, written back in Dispose.
        /// </summary>
        private readonly byte[][] m_icons = s_icons.Select(File.ReadAllBytes).ToArray();

        /// <summary>
        /// xUnit builds a new instance for every test, so this setup and Dispose run around each
        /// one.
        /// </summary>
        public OverrideVisibilityTests()
        {
            File.Delete(s_config);
            // Each on icon is replaced by a 16 x 16 image whose top-left pixel is red; buttonIsOn
            // reads that pixel to tell whether an on icon is showing.
            foreach (string icon in s_icons)
                using (Bitmap red = new Bitmap(16, 16))
                {
                    red.SetPixel(0, 0, Color.Red);
                    red.Save(icon, System.Drawing.Imaging.ImageFormat.Png);
                }
        }

        public void Dispose()
        {
            for (int i = 0; i < s_icons.Length; i++)
                File.WriteAllBytes(s_icons[i], m_icons[i]);
            // When no configuration existed before the test, any file the test wrote is deleted
            // rather than kept.
            if (m_config != null)
                File.WriteAllBytes(s_config, m_config);
            else
                File.Delete(s_config);
        }

        private static Document open()
        {
            return Host.Started.open(File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "override_visibility.xml")));
        }

        /// <summary>The categories hidden in the view, among levels, reference lines and grids.</summary>
        private static string hidden(Document doc, int view)
        {
            Autodesk.Revit.DB.View v = (Autodesk.Revit.DB.View)doc.GetElement(new ElementId(view));
            // Names come in the fixed order levels, reference lines, grids, with the
            // four-character OST_ prefix cut off, so expectations compare plain strings such as
            // "Levels ReferenceLines".
            return string.Join(" ", new[] { BuiltInCategory.OST_Levels, BuiltInCategory.OST_ReferenceLines, BuiltInCategory.OST_Grids }
                .Where(c => !v.GetVisibility(doc.Settings.Categories.get_Item(c))).Select(c => c.ToString().Substring(4)));
        }

        private static bool buttonIsOn()
        {
            SplitButton split = (SplitButton)Host.Started.Ribbon.GetRibbonPanels("BiMTOOLS").Single().GetItems().Single(i => i.Name == "Override_Visibility_SplitButton");
            Assert.Equal(TOGGLE, split.CurrentButton.Name);
            // The button counts as on only when its current image carries the red marker pixel of
            // the replaced on icons.
            return ((Bitmap)split.CurrentButton.Image).GetPixel(0, 0).ToArgb() == Color.Red.ToArgb();
        }

        [Fact]
        public void ToggleHidesTheConfiguredCategoriesInEveryViewAndShowsThemAgain()
        {
            Document doc = open();
            Assert.False(buttonIsOn());
            Assert.Equal(Result.Succeeded, Host.Started.run(TOGGLE));
            // The default categories include levels and reference lines but not grids.
            Assert.Equal(new[] { "Levels ReferenceLines", "Levels ReferenceLines", "Levels ReferenceLines" }, new[] { 4, 5, 6 }.Select(v => hidden(doc, v)));
            Assert.True(buttonIsOn());

            // The saved record turns the button on when the model is opened again.
            doc.Save();
            // Saving writes the record into the file at PathName. Reopening the plain example
            // turns the button off, and opening the saved text turns it on again, so the state
            // follows the record in the opened model.
            string saved = File.ReadAllText(doc.PathName);
            open();
            Assert.False(buttonIsOn());
            doc = Host.Started.open(saved);
            Assert.True(buttonIsOn());

            // The second run shows what the first hid; the 3D view hid its levels before.
            Assert.Equal(Result.Succeeded, Host.Started.run(TOGGLE));
            // Only what the first run hid is shown again: view 6 keeps the levels it had hidden on
            // its own, and the button goes off.
            Assert.Equal(new[] { "", "", "Levels" }, new[] { 4, 5, 6 }.Select(v => hidden(doc, v)));
            Assert.False(buttonIsOn());
        }

        [Fact]
        public void SecondToggleLeavesOutADeletedViewAndKeepsACategoryTheHostDoesNotKnow()
        {
            Document doc = open();
            Assert.Equal(Result.Succeeded, Host.Started.run(TOGGLE));
            // A category value the host does not know, stored in the record beside the levels.
            BuiltInCategory unknown = (BuiltInCategory)(-2999999);
            Autodesk.Revit.DB.ExtensibleStorage.Schema schema = BrareRio.SchemaProvider.instance().getSchema(BrareRio.SchemaProvider.Schema.OverrideVisibility);
            using (Transaction t = new Transaction(doc, "Delete view"))
            {
                t.Start();
                doc.Delete(new ElementId(5));
                Autodesk.Revit.DB.ExtensibleStorage.Entity entity = doc.ProjectInformation.GetEntity(schema);
                IDictionary<string, string> record = entity.Get<IDictionary<string, string>>("View2Categories");
                // Record entries hold base64-serialized category lists; this entry now claims that
                // only levels and the unknown category were hidden.
                record["e00000004"] = BrareRio.DBUtils.LabUtils.SerializeToBase64(new List<BuiltInCategory> { BuiltInCategory.OST_Levels, unknown });
                entity.Set("View2Categories", record);
                doc.ProjectInformation.SetEntity(entity);
                t.Commit();
            }
            Assert.Equal(Result.Succeeded, Host.Started.run(TOGGLE));
            // Levels are shown again as the rewritten entry says, while reference lines, no longer
            // listed there, stay hidden in view 4. The deleted view 5 is skipped without failing
            // the run.
            Assert.Equal(new[] { "ReferenceLines", "Levels" }, new[] { 4, 6 }.Select(v => hidden(doc, v)));
            IDictionary<string, string> kept = doc.ProjectInformation.GetEntity(schema).Get<IDictionary<string, string>>("View2Categories");
            // Entries whose categories were all shown, or whose view is gone, are dropped. The
            // unknown category cannot be shown and stays in the record, which keeps the button on.
            Assert.Equal(new[] { "e00000004" }, kept.Keys);
            Assert.Equal(unknown, BrareRio.DBUtils.LabUtils.DeserializeFromBase64<List<BuiltInCategory>>(kept["e00000004"]).Single());
            Assert.True(buttonIsOn());
        }

        [Fact]
        public void ConfigurationChosenWithOkDecidesWhatTheNextToggleHides()
        {
            Document doc = open();
            // Cancel ends as Cancelled and writes no configuration file.
            configure(Dialogs.cancel, Result.Cancelled);
            Assert.False(File.Exists(s_config));

            configure(Dialogs.ok, Result.Succeeded);
            Assert.Equal(Result.Succeeded, Host.Started.run(TOGGLE));
            // Grids are now hidden and levels are not, apart from the levels view 6 hid on its
            // own.
            Assert.Equal(new[] { "ReferenceLines Grids", "ReferenceLines Grids", "Levels ReferenceLines Grids" }, new[] { 4, 5, 6 }.Select(v => hidden(doc, v)));
        }

        /// <summary>Runs the configuration, checks the grids and unchecks the levels, and closes the dialog with the button.</summary>
        private static void configure(Func<Form, IButtonControl> button, Result expected)
        {
            using (Dialogs dialogs = new Dialogs(form =>
            {
                // The list sits one level below the form, inside one of the form's direct child
                // controls.
                CheckedListBox list = form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<CheckedListBox>().Single();
                // The five default categories are checked, since no configuration file exists at
                // this point.
                Assert.Equal(new[] { "CLines", "Elev", "Levels", "ReferenceLines", "VolumeOfInterest" }, list.CheckedItems.Cast<string>());
                list.SetItemChecked(list.Items.IndexOf("Grids"), true);
                list.SetItemChecked(list.Items.IndexOf("Levels"), false);
                return button(form);
            }))
            {
                Assert.Equal(expected, Host.Started.run("PushButtonOverrideVisibility"));
                Assert.Equal(new[] { "Override Visibility" }, dialogs.Seen);
            }
        }
    }
}
