/*
 * Tests for the formwork button, which writes bottom and side formwork areas, in ft², as two
 * shared parameters on concrete elements. Each test opens a model on the single shared
 * Host.Started, runs the button through run with a scripted answer to its settings dialog, and
 * then reads the areas back with areas. The host stays the same between runs, so the settings
 * accepted in one run show up in the dialog of the next run. Element ids refer to elements of the
 * example model or of the inline XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BrareRio;
using Xunit;

namespace Toolbox.Tests
{
    public class FormworkTests
    {
        /// <summary>
        /// Gives each inline model a ProjectInfo and a 3D view ahead of its own elements.
        /// </summary>
        private const string VIEW = "<element id='1' class='ProjectInfo' name='Project'/><element id='3' class='View3D' category='OST_Views' name='3D'/>";

        /// <summary>Runs the button; the answer gets the dialog's number boxes (walls, floors, beams, angle) and returns the button to click.</summary>
        private static Result run(Func<Form, NumericUpDown[], IButtonControl> answer)
        {
            // The Dialogs timer only answers while this using block is alive, so it stops once run
            // returns. The number boxes come in the depth-first control order that
            // Dialogs.controls yields, which is what the indexes used below rely on.
            using (new Dialogs(form => answer(form, Dialogs.controls(form).OfType<NumericUpDown>().ToArray())))
                return Host.Started.run("PushButtonFormwork");
        }

        /// <summary>The bottom and side areas written on the element, in ft², or null when it has none.</summary>
        private static double[] areas(int id)
        {
            Element element = Host.Started.Document.GetElement(new ElementId(id));
            Parameter bottom = element.get_Parameter(SharedParameter.getParameterGUID(SharedParameter.Parameter.BrareRio_FormworkArea_Bottom));
            Parameter side = element.get_Parameter(SharedParameter.getParameterGUID(SharedParameter.Parameter.BrareRio_FormworkArea_Side));
            // Rounding to six decimals lets exact array equality hold against values like 80.0
            // despite floating-point error. Null is returned if either parameter is not bound to
            // the element.
            return bottom == null || side == null ? null : new[] { Math.Round(bottom.AsDouble(), 6), Math.Round(side.AsDouble(), 6) };
        }

        [Fact]
        public void ButtonWritesTheAreasWithoutTheTouchingFacesAndKeepsTheSettings()
        {
            // The example model is read from a folder next to the test assembly's folder.
            Host.Started.open(File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "formwork.xml")));
            // A cancelled dialog writes nothing: the slab has no area parameters yet, and no
            // FormworkArea entity is stored on the project information.
            Assert.Equal(Result.Cancelled, run((form, numbers) => Dialogs.cancel(form)));
            Assert.Null(areas(12));
            Assert.False(Host.Started.Document.ProjectInformation.GetEntity(SchemaProvider.instance().getSchema(SchemaProvider.Schema.FormworkArea)).IsValid());

            Assert.Equal(Result.Succeeded, run((form, numbers) =>
            {
                // These are the default settings, in the order walls, floors, beams, angle.
                Assert.Equal(new[] { 4m, 4m, 4m, 20m }, numbers.Select(n => n.Value));
                // Floors and angle are changed here so the next dialog can show that they were
                // kept.
                numbers[1].Value = 2.5m;
                numbers[3].Value = 10m;
                return Dialogs.ok(form);
            }));
            // The slab's bottom without the two wall tops; the walls and the column have sides only.
            Assert.Equal(new[] { 80.0, 40.0 }, areas(12));
            // Walls 10 and 11 each get 220 ft² of sides.
            Assert.Equal(new[] { 0.0, 220.0 }, areas(10));
            Assert.Equal(new[] { 0.0, 220.0 }, areas(11));
            Assert.Equal(new[] { 0.0, 40.0 }, areas(15));

            Assert.Equal(Result.Cancelled, run((form, numbers) =>
            {
                // The next dialog opens with the values accepted in the previous run, not with the
                // defaults.
                Assert.Equal(new[] { 4m, 2.5m, 4m, 10m }, numbers.Select(n => n.Value));
                return Dialogs.cancel(form);
            }));
        }

        [Fact]
        public void ChangedElementGetsItsAreasResetAlsoAfterACancelledDialogAndAChangedType()
        {
            Document document = Host.Started.open(File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "formwork.xml")));
            Assert.Equal(Result.Succeeded, run((form, numbers) => Dialogs.ok(form)));
            Assert.Equal(Result.Cancelled, run((form, numbers) => Dialogs.cancel(form)));
            using (Transaction transaction = new Transaction(document, "Edit type"))
            {
                transaction.Start();
                // A type rename is a change too, but it must not reset the areas of other
                // elements.
                document.GetElement(new ElementId(14)).Name = "1 x 1 b";   // the column type, which has no areas
                transaction.Commit();
            }
            using (Transaction transaction = new Transaction(document, "Edit"))
            {
                transaction.Start();
                document.GetElement(new ElementId(10)).LookupParameter("ALL_MODEL_MARK").Set("W1b");
                transaction.Commit();
            }
            // Only the edited wall is reset, to zeros rather than null. The slab keeps its values
            // even though a cancelled dialog came in between.
            Assert.Equal(new[] { 0.0, 0.0 }, areas(10));
            Assert.Equal(new[] { 80.0, 40.0 }, areas(12));
        }

        [Fact]
        public void ChangedElementGetsItsAreasResetAlsoAfterAFailedCalculation()
        {
            // The areas are bound to walls only, so the calculation fails at the slab; wall 10 has areas from before.
            string binding = "<binding name='BrareRio_FormworkArea_{0}' guid='{1}' type='Area' kind='instance' categories='OST_Walls'/>";
            // Wall W1 gets a stored side area of 220, and both areas are bound to walls only.
            Document document = Host.Started.open(File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "formwork.xml"))
                .Replace("string=\"W1\"/>", "string=\"W1\"/><parameter name='BrareRio_FormworkArea_Side' double='220' guid='1a5c29e1-26db-430c-b3d9-548afa9cb3c1'/>")
                .Replace("</model>", string.Format(binding, "Bottom", "ab94d75f-b837-422a-bab1-64507d300dcb") + string.Format(binding, "Side", "1a5c29e1-26db-430c-b3d9-548afa9cb3c1") + "</model>"));
            // Failed is expected because the slab has no bound area parameters.
            Assert.Equal(Result.Failed, run((form, numbers) => Dialogs.ok(form)));
            using (Transaction transaction = new Transaction(document, "Edit"))
            {
                transaction.Start();
                document.GetElement(new ElementId(10)).LookupParameter("ALL_MODEL_MARK").Set("W1b");
                transaction.Commit();
            }
            // Even after the failed run, editing the wall clears its earlier areas.
            Assert.Equal(new[] { 0.0, 0.0 }, areas(10));
        }

        [Fact]
        public void SelectedElementsOnlyMeasuresTheSelection()
        {
            // Only wall 10 and slab 12 are selected.
            Host.Started.open(File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "formwork.xml")).Replace("</model>", "<selection>10 12</selection></model>"));
            Assert.Equal(Result.Succeeded, run((form, numbers) =>
            {
                Dialogs.controls(form).OfType<RadioButton>().Single(b => b.Text == "Selected elements").Checked = true;
                return Dialogs.ok(form);
            }));
            // Only the measured elements are neighbours: the slab's bottom loses the top of wall 10 alone.
            Assert.Equal(new[] { 90.0, 40.0 }, areas(12));
            // The slab's bottom is 90 instead of 80: 80 + 10, since the 10 ft² top of the
            // unselected wall 11 is no longer subtracted.
            Assert.Equal(new[] { 0.0, 220.0 }, areas(10));
            // Elements outside the selection read zeros rather than null, so the parameters are
            // bound to them.
            Assert.Equal(new[] { 0.0, 0.0 }, areas(11));
            Assert.Equal(new[] { 0.0, 0.0 }, areas(15));
        }

        [Theory]
        [InlineData(20, 10.0, 22.0)]   // the bottom, 10° off the horizontal, is within the tolerance
        [InlineData(5, 0.0, 42.0)]     // the bottom and the top are sides
        public void FacesAreSideOrBottomByTheAngleTolerance(int angle, double bottom, double side)
        {
            // A beam 10 x 1 x 1 ft sloped by 10°.
            Host.Started.open("<model>" + VIEW + "<element id='10' class='FamilyInstance' category='OST_StructuralFraming' name='Beam' structuralType='Beam'>"
                + "<location point='0 0 5' rotation='0' tilt='0.17453292519943295'/><box min='0 -0.5 -1' max='10 0.5 0'/></element></model>");
            // numbers[3] is the angle tolerance.
            Assert.Equal(Result.Succeeded, run((form, numbers) => { numbers[3].Value = angle; return Dialogs.ok(form); }));
            // With 20°, the 10 x 1 bottom counts as bottom area 10. The sides are 2 x 10 + 2 x 1 =
            // 22, and the tilted top counts as neither. With 5°, both the bottom and the top
            // become sides: 22 + 10 + 10 = 42.
            Assert.Equal(new[] { bottom, side }, areas(10));
        }

        [Fact]
        public void OpeningsBelowTheMinimumAreNotSubtracted()
        {
            // A slab 20 x 20 x 1 ft with a hole of 4 ft² and one of 64 ft²; the floors' minimum is 4 m² (43.06 ft²).
            Host.Started.open("<model>" + VIEW + "<element id='10' class='Floor' category='OST_Floors' name='Slab'><extrusion bottom='0' top='1'>"
                + "<point>0 0</point><point>20 0</point><point>20 20</point><point>0 20</point>"
                + "<hole><point>2 2</point><point>4 2</point><point>4 4</point><point>2 4</point></hole>"
                + "<hole><point>10 10</point><point>18 10</point><point>18 18</point><point>10 18</point></hole></extrusion></element></model>");
            // With the default minimum of 4 m², the 4 ft² hole is neither subtracted nor given
            // sides. The 64 ft² hole is subtracted from 400, and its 4 x 8 sides are added to the
            // outer 4 x 20.
            Assert.Equal(Result.Succeeded, run((form, numbers) => Dialogs.ok(form)));
            // The bottom less the large hole; the outer sides and those of the large hole.
            Assert.Equal(new[] { 400.0 - 64, 4 * 20.0 + 4 * 8 }, areas(10));
        }

        [Fact]
        public void AreasBoundBeforeAnyElementExistsAreNotBoundAgain()
        {
            // A new model whose template binds both areas already, as the button does.
            Host.Started.open("<model>" + VIEW + string.Concat(new[] { SharedParameter.Parameter.BrareRio_FormworkArea_Bottom, SharedParameter.Parameter.BrareRio_FormworkArea_Side }
                .Select(p => "<binding name='" + p + "' guid='" + SharedParameter.getParameterGUID(p) + "' type='Area' group='PG_QUANTITIES' "
                    + "categories='OST_StructuralFraming OST_StructuralColumns OST_Floors OST_StructuralFoundation OST_Walls'/>")) + "</model>");
            // The button's binding errors go to Console.Error, so it is captured here. The finally
            // block restores the writer even if the run's assertion fails.
            TextWriter error = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                Assert.Equal(Result.Succeeded, run((form, numbers) => Dialogs.ok(form)));
            }
            finally
            {
                Console.SetError(error);
            }
            // Binding again what the template already binds would log this message.
            Assert.DoesNotContain("Failed to bind", log.ToString());
        }
    }
}
