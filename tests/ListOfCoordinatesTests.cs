/*
 * Exercises the coordinate list button against examples/coordinates.xml, and the base point
 * transformation it relies on. The run helper edits the model text to set the hidden ids and add a
 * selection. It answers the save dialog through a callback that types a temporary file name, then
 * returns the command result together with the lines written. Rows are separated by semicolons and
 * use a decimal comma with three decimals, under a fixed header.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VelsaTix.Toolbox;
using Xunit;

namespace Toolbox.Tests
{
    public class ListOfCoordinatesTests
    {
        private const string HEADER = "Id;Mark;X [m];Y [m];Z [m]";
        /// <summary>
        /// Expected data rows: element id, mark, then X, Y and Z with a decimal comma and three
        /// decimals.
        /// </summary>
        private const string P1 = "10;P1;0,000;0,000;0,000", P2 = "11;P2;0,000;3,048;0,000", P3 = "12;P3;-3,048;0,000;3,048";

        /// <summary>Runs the button on examples/coordinates.xml with the given hidden and selected ids; types the file name without extension into the save dialog.</summary>
        private static Result run(string hidden, string selection, bool save, out string[] lines)
        {
            // The example marks element 15 as hidden; swapping that tag sets which ids are hidden,
            // and the appended selection element sets what is selected when the button runs.
            string model = File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "coordinates.xml"))
                .Replace("<hidden>15</hidden>", "<hidden>" + hidden + "</hidden>")
                .Replace("</model>", "<selection>" + selection + "</selection></model>");
            Host.Started.open(model);
            // A GUID keeps the name unique for each run; the name has no extension, so the .bcl
            // checked below must be appended by the command itself.
            string file = Path.Combine(Path.GetTempPath(), "coordinates_" + Guid.NewGuid().ToString("N"));
            Result result;
            using (Opener opener = new Opener())
            using (Dialogs dialogs = new Dialogs(form =>
            {
                // Only exact ComboBox instances are kept. The drop-down list is the file type box
                // and must show the .bcl filter, while the editable one takes the file name.
                ComboBox[] boxes = Dialogs.controls(form).OfType<ComboBox>().Where(b => b.GetType() == typeof(ComboBox)).ToArray();
                Assert.Equal("List Of Coordinates (*.bcl)", boxes.Single(b => b.DropDownStyle == ComboBoxStyle.DropDownList).Text);
                boxes.Single(b => b.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                return save ? form.AcceptButton : form.CancelButton;
            }))
            {
                result = Host.Started.run("PushButtonListOfCoordinates");
                Assert.Equal(new[] { "Select file for coordinate list" }, dialogs.Seen);
                // On OK the written file is handed to the opener; on cancel nothing is opened, so
                // Opened stays null.
                Assert.Equal(save ? file + ".bcl" : null, opener.Opened);
            }
            // lines stays null when no file was written, which the cancel test checks.
            lines = File.Exists(file + ".bcl") ? File.ReadAllLines(file + ".bcl") : null;
            return result;
        }

        [Theory]
        [InlineData("15", "", new[] { P1, P2, P3 })]                                  // no selection: the view's elements, 15 is hidden
        [InlineData("10 11 12 15", "", new string[0])]                                // no insertion point in the view
        [InlineData("15", "9 11 13 14 15", new[] { P2, "15;X3;-12,192;15,240;-1,524" })] // the selection; 13, 14 are no exact "Einfügepunkt" instances
        public void ButtonWritesTheInsertionPointsInMetresRelativeToTheProjectBasePoint(string hidden, string selection, string[] rows)
        {
            string[] lines;
            Assert.Equal(Result.Succeeded, run(hidden, selection, true, out lines));
            Assert.Equal(new[] { HEADER }.Concat(rows), lines);
        }

        [Fact]
        public void CancelInTheSaveDialogEndsCancelledWithoutFile()
        {
            string[] lines;
            Assert.Equal(Result.Cancelled, run("15", "", false, out lines));
            Assert.Null(lines);
        }

        [Fact]
        public void BasePointTransformationMovesTheProjectBasePointToTheOriginAndTurnsByItsAngle()
        {
            // The project base point sits at (3, 4, 2) and is turned by π/6; the shared base
            // point, with its east-west value of 50, must not count.
            Document document = Host.Started.open("<model><element id='1' class='BasePoint'>"
                + "<parameter name='BASEPOINT_EASTWEST_PARAM' double='3'/><parameter name='BASEPOINT_NORTHSOUTH_PARAM' double='4'/>"
                + "<parameter name='BASEPOINT_ELEVATION_PARAM' double='2'/><parameter name='BASEPOINT_ANGLETONORTH_PARAM' double='0.5235987755982988'/></element>"
                + "<element id='2' class='BasePoint' shared='true'><parameter name='BASEPOINT_EASTWEST_PARAM' double='50'/></element>"
                + "<element id='3' class='ViewPlan' name='Plan'/></model>");
            Transform transform = ListOfCoordinates.getBasePointTransformation(document);
            double c = Math.Cos(Math.PI / 6), s = Math.Sin(Math.PI / 6);
            Assert.True(transform.OfPoint(new XYZ(3, 4, 2)).IsAlmostEqualTo(XYZ.Zero));
            // Worked: subtracting (3, 4, 2) leaves (2c, -2s, 1), and turning that by π/6 brings it
            // to (2, 0, 1).
            Assert.True(transform.OfPoint(new XYZ(3 + 2 * c, 4 - 2 * s, 3)).IsAlmostEqualTo(new XYZ(2, 0, 1)));
            // A model without any base point yields the identity transformation.
            Assert.True(ListOfCoordinates.getBasePointTransformation(Host.Started.open("<model><element id='3' class='ViewPlan' name='Plan'/></model>")).IsIdentity);

            double value;
            Assert.True(BrareRio.DBUtils.Parameters.readParameter(document.GetElement(new ElementId(1)), BuiltInParameter.BASEPOINT_ELEVATION_PARAM, out value) && value == 2);
            // readParameter reports false for a parameter the element does not carry, here the
            // north-south value that element 2 lacks.
            Assert.False(BrareRio.DBUtils.Parameters.readParameter(document.GetElement(new ElementId(2)), BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM, out value));
        }
    }
}
