using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace Toolbox.Tests
{
    public class SectionViewTests
    {
        // A wall 20 x 1 x 10 ft, an opening in it, a 1 x 1 column placed at (10, 8) turned by 30°,
        // a round column, and two floor tags of type 21.
        private const string Model = "<model><element id='3' class='ViewFamilyType' name='Plan' viewFamily='FloorPlan'/>"
            + "<element id='4' class='ViewFamilyType' name='Section' viewFamily='Section'/><element id='5' class='ViewPlan' name='L1' type='3'/>"
            + "<element id='10' class='Wall' category='OST_Walls'><box min='0 0 0' max='20 1 10'/></element>"
            + "<element id='11' class='Opening'><box min='5 0 2' max='8 1 7'/></element>"
            + "<element id='14' class='FamilySymbol' name='C'/><element id='15' class='FamilyInstance' type='14'>"
            + "<location point='10 8 0' rotation='0.5235987755982988'/><box min='-0.5 -0.5 0' max='0.5 0.5 10'/></element>"
            + "<element id='16' class='Element'><cylinder center='15 10 0' radius='1' height='10'/></element>"
            + "<element id='21' class='FamilySymbol' category='OST_FloorTags' name='A'/><element id='22' class='FamilySymbol' category='OST_FloorTags' name='B'/>"
            + "<element id='23' class='IndependentTag' category='OST_FloorTags' type='21'/><element id='24' class='IndependentTag' category='OST_FloorTags' type='21'/></model>";

        private static void near(double x, double y, double z, XYZ v) { Assert.True(v.IsAlmostEqualTo(new XYZ(x, y, z), 1e-6), v.ToString()); }

        [Theory]
        // The side face y = 0 of the wall and a vertical edge: the view looks along +y (towards
        // the viewer), up is z, its box is the wall's, 1 m (3.28 ft) wider and higher.
        [InlineData("10\n10 2\n10 8\n", 0, 1, 10, 0.5, 13.2808399, 8.2808399, 0.5)]
        // The column's face of local normal -y, turned by 30° into the model.
        [InlineData("15\n15 2\n15 8\n", -0.5, 0.8660254, 10, 8, 4.2138526, 8.2808399, 0.9330127)]
        public void CreatesTheActiveSectionAlongFaceAndEdge(string picks, double dx, double dy, double ox, double oy, double bx, double by, double bz)
        {
            Host h = Host.Started;
            h.open(Model);
            Assert.Equal(Result.Succeeded, h.run("PushButtonSectionView", picks));
            ViewSection view = (ViewSection)h.Document.ActiveView;
            Assert.Equal(4, view.GetTypeId().IntegerValue);
            near(dx, dy, 0, view.ViewDirection);
            near(0, 0, 1, view.UpDirection);
            near(ox, oy, 5, view.Origin);
            near(-bx, -by, -bz, view.CropBox.Min);
            near(bx, by, bz, view.CropBox.Max);
            Assert.Equal(2, view.get_Parameter(BuiltInParameter.VIEWER_BOUND_FAR_CLIPPING).AsInteger());
        }

        [Theory]
        [InlineData("11\n10\n10 2\n10 8\n", Result.Succeeded, "Invalid element")]        // an opening, asked again
        [InlineData("16\n10 2\n16 2\n16 0\n16 1\n", Result.Cancelled, "Invalid face,Invalid face,Invalid line")] // another element's face, a curved face, a circle
        [InlineData("10\n10 2\n10 1\n10 8\n", Result.Succeeded, "Invalid line")]          // an edge along the normal
        [InlineData("", Result.Cancelled, "")]
        [InlineData("10\n", Result.Cancelled, "")]
        [InlineData("10\n10 2\n", Result.Cancelled, "")]
        [InlineData("10\n10 2\n10 8\n", Result.Failed, "Floor plan template")]           // no section view type
        public void AsksAgainOrStops(string picks, Result expected, string messages)
        {
            Host h = Host.Started;
            h.open(expected == Result.Failed ? Model.Replace("'Section'", "'Elevation'") : Model);
            using (Dialogs dialogs = new Dialogs(Dialogs.ok))
            {
                Assert.Equal(expected, h.run("PushButtonSectionView", picks));
                Assert.Equal(messages, string.Join(",", dialogs.Seen));
            }
            Assert.Equal(expected == Result.Succeeded ? 1 : 0, new FilteredElementCollector(h.Document).OfClass(typeof(ViewSection)).GetElementCount());
        }

        [Fact]
        public void AutoTaggingFromTheManifestRetypesOneFloorTag()
        {
            Host h = Host.Started;
            h.open(Model);
            XElement addIn = XDocument.Load(Path.Combine(h.Folder, "Toolbox.addin")).Root.Elements("AddIn").Single(a => a.Element("Name").Value == "AutoTaggingCmd");
            Type type = Assembly.LoadFrom(Path.Combine(h.Folder, addIn.Element("Assembly").Value)).GetType(addIn.Element("FullClassName").Value, true);
            Assert.Equal(Result.Succeeded, h.execute((IExternalCommand)Activator.CreateInstance(type)));
            Assert.Equal(new[] { 22, 21 }, new[] { 23, 24 }.Select(id => h.Document.GetElement(new ElementId(id)).GetTypeId().IntegerValue));
        }
    }
}
