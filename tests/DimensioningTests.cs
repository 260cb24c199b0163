using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Xunit;
using Result = Autodesk.Revit.UI.Result;

namespace Toolbox.Tests
{
    public class DimensioningTests : IDisposable
    {
        // Three walls along y with faces at x = 0, 1, 12, 13, 30, 31; grids A (x = 6), B (x = 22)
        // and C along x; dimension types 7 (text 0.0082 ft), 8 (angular), 9 (linear, no text size).
        private const string Model = "<model><element id='2' class='Level' name='L1'/>"
            + "<element id='5' class='ViewPlan' category='OST_Views' name='L1' viewType='FloorPlan' scale='100'><cropBox min='-10 -10 0' max='40 30 10'/></element>"
            + "<element id='6' class='View3D' category='OST_Views' name='3D' viewType='ThreeD'/>"
            + "<element id='7' class='DimensionType' name='2.5 mm' styleType='Linear'><parameter name='TEXT_SIZE' double='0.0082'/></element>"
            + "<element id='8' class='DimensionType' name='Arc' styleType='Angular'/><element id='9' class='DimensionType' name='Plain' styleType='Linear'/>"
            + "<element id='10' class='Wall' category='OST_Walls'><box min='0 0 0' max='1 20 10'/></element>"
            + "<element id='11' class='Wall' category='OST_Walls'><box min='12 0 0' max='13 20 10'/></element>"
            + "<element id='12' class='Wall' category='OST_Walls'><box min='30 0 0' max='31 20 10'/></element>"
            + "<element id='20' class='Grid' category='OST_Grids' start='6 -8 0' end='6 25 0'/><element id='21' class='Grid' category='OST_Grids' start='22 -8 0' end='22 25 0'/>"
            + "<element id='22' class='Grid' category='OST_Grids' start='-5 25 0' end='40 25 0'/><activeView>5</activeView></model>";

        private readonly string m_config = Path.Combine(Path.GetTempPath(), "toolbox_config_" + Guid.NewGuid().ToString("N"));
        private readonly string m_oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public DimensioningTests() { Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_config); }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_oldConfig);
            if (Directory.Exists(m_config))
                Directory.Delete(m_config, true);
        }

        private string presetsFile { get { return Path.Combine(VelsaTix.Plugin.instance().getUserAppDataPath(), "bimtools_dimension_sets.xml"); } }

        /// <summary>
        /// Answers the dimensioning dialog: "Vertical" or not, then the chains, each a dimension
        /// name with ":n" for the n-th type, or "preset:name" to load a preset; other dialogs get OK.
        /// </summary>
        private static Func<Form, IButtonControl> choose(bool vertical, params string[] chains)
        {
            return form =>
            {
                if (form.Text != "Dimensioning")
                    return form.AcceptButton;
                ((RadioButton)find(form, "&Vertical")).Checked = vertical;
                ((Button)find(form, "&Remove")).PerformClick();
                foreach (string chain in chains)
                {
                    string[] parts = chain.Split(':');
                    if (parts[0] == "preset")
                    {
                        find(form, "preset").Text = parts[1];
                        ((Button)find(form, "&Load")).PerformClick();
                        continue;
                    }
                    ((Button)find(form, "&Add")).PerformClick();
                    ComboBox dimension = (ComboBox)find(form, "dimension");
                    dimension.SelectedIndex = dimension.Items.IndexOf(parts[0]);
                    ((ComboBox)find(form, "type")).SelectedIndex = parts.Length > 1 ? int.Parse(parts[1]) : 0;
                }
                return form.AcceptButton;
            };
        }

        private static Control find(Control parent, string nameOrText)
        {
            return Dialogs.controls(parent).FirstOrDefault(c => c.Name == nameOrText || c.Text == nameOrText);
        }

        /// <summary>Each dimension: the start of its line, then its segment values (or its value), in feet.</summary>
        private static string dimensions(Document document)
        {
            Func<double, string> f = v => v.ToString("0.##", CultureInfo.InvariantCulture);
            return string.Join(" | ", new FilteredElementCollector(document).OfClass(typeof(Dimension)).Cast<Dimension>().Select(d =>
                f(((Line)d.Curve).Origin.X) + " " + f(((Line)d.Curve).Origin.Y) + ": "
                + (d.Segments.Size == 0 ? f(d.Value.Value) : string.Join(" ", d.Segments.Cast<DimensionSegment>().Select(s => f(s.Value.Value))))));
        }

        [Fact]
        public void DimensionsTheWallFacesAndGridsOfThePlan()
        {
            Host h = Host.Started;
            h.open(Model);
            using (new Dialogs(choose(false, "Wall Intersections", "Grids")))
                Assert.Equal(Result.Succeeded, h.run("PushButtonDimensioning", "15 -5 3\n"));
            // The last chain at the point, on the work plane; the one before it one text size
            // (0.0082 ft at 1:100) further out.
            Assert.Equal("15 -5: 6 16 9 | 15 -5.82: 1 11 1 17 1", dimensions(h.Document));
            Assert.Equal(new[] { 7, 7 }, new FilteredElementCollector(h.Document).OfClass(typeof(Dimension)).Select(d => d.GetTypeId().IntegerValue));
            Assert.True(h.Document.ActiveView.SketchPlane.GetPlane().Normal.IsAlmostEqualTo(XYZ.BasisZ));
        }

        [Fact]
        public void DimensionsTheGridsThatCrossASection()
        {
            // A section at x = -5 looking east (its right is -y): grid C crosses it at y = 25,
            // grids A and B run along it.
            Host h = Host.Started;
            h.open(Model.Replace("<activeView>5", "<element id='4' class='ViewSection' category='OST_Views' name='S' viewType='Section' viewDirection='-1 0 0' upDirection='0 0 1' origin='-5 0 0' scale='100'>"
                + "<cropBox min='-30 0 -50' max='10 15 0' origin='-5 0 0' basisX='0 -1 0' basisY='0 0 1' basisZ='-1 0 0'/></element><activeView>4"));
            using (new Dialogs(choose(false, "Grids")))
                Assert.Equal(Result.Succeeded, h.run("PushButtonDimensioning", "-5 -15 3\n"));
            Assert.Equal("-5 -15: 5 20", dimensions(h.Document));
        }

        [Theory]
        // Along y every wall has its faces at y = 0 and 20: one value.
        [InlineData("", true, new[] { "Wall Intersections" }, "15 -5: 20")]
        // The selected walls 1 and 2 and grid A; a type without text size moves the chain 10 mm
        // (3.28 ft at 1:100) out.
        [InlineData("10 11 20", false, new[] { "Overall Dimension:1", "Grids" }, "15 -5: 6 7 | 15 -8.28: 13")]
        // Preset 1 (types not in the document: the first type): overall, wall faces, columns (none,
        // so the overall ends only).
        [InlineData("", false, new[] { "preset:BiMTOOLS Preset 1" }, "15 -5: 31 | 15 -5.82: 1 11 1 17 1 | 15 -6.64: 31")]
        public void CollectsTheReferencesOfEachChain(string selection, bool vertical, string[] chains, string expected)
        {
            Host h = Host.Started;
            h.open(Model.Replace("<activeView>", "<selection>" + selection + "</selection><activeView>"));
            using (new Dialogs(choose(vertical, chains)))
                Assert.Equal(Result.Succeeded, h.run("PushButtonDimensioning", "15 -5 0\n"));
            Assert.Equal(expected, dimensions(h.Document));
        }

        [Fact]
        public void AWallEdgeCrossingATurnedCropBoxCountsThoughItsEndsLieOutside()
        {
            Host h = Host.Started;
            // The crop box turned by 45° about the middle of wall 11, whose edges along y end outside it.
            h.open(Model.Replace("<cropBox min='-10 -10 0' max='40 30 10'/>", "<cropBox min='-6 -6 0' max='6 6 10' origin='12.5 10 0' "
                + "basisX='0.70710678 0.70710678 0' basisY='-0.70710678 0.70710678 0' basisZ='0 0 1'/>"));
            using (new Dialogs(choose(false, "Wall Intersections")))
                Assert.Equal(Result.Succeeded, h.run("PushButtonDimensioning", "12.5 5 0\n"));
            Assert.Equal("12.5 5: 1", dimensions(h.Document));
        }

        [Theory]
        [InlineData("<activeView>5", "<activeView>6", "", Result.Failed, "Error")]                         // a 3D view
        [InlineData("<cropBox", "<hidden>2 10 11 12 20 21 22</hidden><cropBox", "", Result.Failed, "Error")] // a view that shows nothing
        [InlineData("", "", "broken", Result.Failed, "File read")]                                       // a configuration file that does not read
        [InlineData("", "", "", Result.Cancelled, "Dimensioning")]                                       // Esc at the point
        public void StopsWithItsMessage(string from, string to, string configuration, Result expected, string messages)
        {
            Host h = Host.Started;
            h.open(from == "" ? Model : Model.Replace(from, to));
            if (configuration != "")
            {
                Directory.CreateDirectory(Path.GetDirectoryName(presetsFile));
                File.WriteAllText(presetsFile.Replace("_sets", "s"), configuration);
            }
            using (Dialogs dialogs = new Dialogs(choose(false, "Wall Intersections")))
            {
                Assert.Equal(expected, h.run("PushButtonDimensioning", ""));
                Assert.Equal(messages, string.Join(",", dialogs.Seen));
            }
            Assert.Equal("", dimensions(h.Document));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WritesThePresetsBackOnOkAndCancel(bool ok)
        {
            Host h = Host.Started;
            h.open(Model);
            Func<Form, IButtonControl> chains = choose(false, "Wall Intersections", "Grids:1");
            using (new Dialogs(form =>
            {
                IButtonControl button = chains(form);
                find(form, "preset").Text = "Mine";
                ((Button)find(form, "&Save")).PerformClick();
                find(form, "preset").Text = "BiMTOOLS Preset 2";
                ((Button)find(form, "D&elete")).PerformClick();
                return ok ? button : form.CancelButton;
            }))
                Assert.Equal(ok ? Result.Succeeded : Result.Cancelled, h.run("PushButtonDimensioning", "15 -5 0\n"));
            XElement[] sets = XDocument.Load(presetsFile).Root.Elements("DimensionSetConfigurationData").ToArray();
            Assert.Equal(new[] { "BiMTOOLS Preset 1", "Mine" }, sets.Select(s => s.Element("Name").Value));
            Assert.Equal(new[] { "Wall Intersections e00000007", "Grids e00000009" }, sets[1].Descendants("DimensionAndTypePair")
                .Select(p => p.Element("DimensionsData").Element("Name").Value + " " + p.Element("RevitDimensionTypeUID").Value));
        }
    }
}
