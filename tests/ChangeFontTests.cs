/*
 * Drives the Change Font dialog through callbacks that tick tree nodes, fill its fields and return
 * the button that closes it, then reads text, dimension and tag label types back to see what was
 * written. Each run opens examples/change_font.xml anew. It requires the button to succeed with
 * Seen holding only "Change Font". Sizes are compared in feet, the host's internal unit, so a size
 * typed as 4 is expected as 4 * MM.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace Toolbox.Tests
{
    public class ChangeFontTests
    {
        private const double MM = 1 / 304.8;

        /// <summary>Opens examples/change_font.xml and runs the button; the answer fills the dialog and returns the button to click.</summary>
        private static Document run(Func<Form, IButtonControl> answer)
        {
            Document document = Host.Started.open(File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "change_font.xml")));
            using (Dialogs dialogs = new Dialogs(answer))
            {
                Assert.Equal(Result.Succeeded, Host.Started.run("PushButtonChangeFont"));
                Assert.Equal(new[] { "Change Font" }, dialogs.Seen);
            }
            return document;
        }

        /// <summary>
        /// Flattens the tree depth first, each node before its children, so the filter test can
        /// compare the whole tree in display order.
        /// </summary>
        private static IEnumerable<TreeNode> items(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(items(n.Nodes)));
        }

        /// <summary>
        /// Single throws when no node or more than one node has that text, so each name used here
        /// must be unique in the tree.
        /// </summary>
        private static TreeNode item(Form form, string text)
        {
            return items(Dialogs.controls(form).OfType<TreeView>().Single().Nodes).Single(n => n.Text == text);
        }

        private static void set(Form form, string name, string text)
        {
            Dialogs.controls(form).Single(c => c.Name == name).Text = text;
        }

        private static string font(Document document, int id)
        {
            return document.GetElement(new ElementId(id)).get_Parameter(BuiltInParameter.TEXT_FONT).AsString();
        }

        private static double size(Document document, int id)
        {
            return document.GetElement(new ElementId(id)).get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble();
        }

        [Fact]
        public void OkWritesFontAndSizeToTheCheckedTypesOnlyAndCancelChangesNothing()
        {
            // Both passes tick the same nodes and enter the same values; only the returned button
            // differs. Cancel must therefore leave every font as in the file.
            Func<Form, IButtonControl> answer(Func<Form, IButtonControl> button) => form =>
            {
                item(form, "2.5mm Arial").Checked = item(form, "5mm Times").Checked = item(form, "Linear 2.5mm Arial").Checked = true;
                set(form, "font", "Courier");
                set(form, "size", "4");
                return button(form);
            };
            Document document = run(answer(Dialogs.cancel));
            Assert.Equal(new[] { "Arial", "Arial", "Times New Roman", "Arial", "Arial" }, new[] { 10, 11, 12, 21, 22 }.Select(id => font(document, id)));

            // run opens the file again, so this pass starts from the file's values, not from the
            // cancelled pass.
            document = run(answer(Dialogs.ok));
            foreach (int id in new[] { 10, 12, 21 })
            {
                Assert.Equal("Courier", font(document, id));
                // 4 mm is 4 / 304.8 ≈ 0.013123 ft; the 12 is the number of decimal places
                // compared.
                Assert.Equal(4 * MM, size(document, id), 12);
            }
            Assert.Equal(new[] { "Arial", "Arial" }, new[] { 11, 22 }.Select(id => font(document, id)));
            Assert.Equal(3.5 * MM, size(document, 11), 12);
            // Written types are named after their font (black is left out); a linear dimension type adds its tick mark.
            Assert.Equal("4,0mm Courier", document.GetElement(new ElementId(10)).Name);
            Assert.Equal("4,0mm Courier Arrow 30 Degree", document.GetElement(new ElementId(21)).Name);
        }

        [Fact]
        public void PropertyOfTheCurrentItemIsWrittenToTheCheckedTypes()
        {
            Document document = run(form =>
            {
                // Selecting a node loads its type's values into the fields, as the next two
                // asserts show. OK then writes them to the ticked types, so element 12 takes 3.5
                // mm and the bold style.
                Dialogs.controls(form).OfType<TreeView>().Single().SelectedNode = item(form, "3.5mm Arial bold");
                Assert.Equal("3.5", Dialogs.controls(form).Single(c => c.Name == "size").Text);
                Assert.Equal("255, 0, 0", Dialogs.controls(form).Single(c => c.Name == "colour").Text);
                item(form, "5mm Times").Checked = item(form, "Radial 2.5mm Arial").Checked = true;
                return form.AcceptButton;
            });
            Element written = document.GetElement(new ElementId(12));
            Assert.Equal(3.5 * MM, size(document, 12), 12);
            // LINE_COLOR holds red + 256 × green + 65536 × blue, so the 255, 0, 0 shown in the
            // colour box is stored as 255.
            Assert.Equal(new[] { 1, 0, 1, 255 }, new[] { BuiltInParameter.TEXT_STYLE_BOLD, BuiltInParameter.TEXT_STYLE_ITALIC, BuiltInParameter.LEADER_LINE_STYLE_SHOW, BuiltInParameter.LINE_COLOR }
                .Select(p => written.get_Parameter(p).AsInteger()));
            Assert.Equal("3,5mm Arial Red BF0,8 R F", written.Name);
            // A radial dimension type gets the font but keeps its name; it has no border to show.
            Assert.Equal(3.5 * MM, size(document, 22), 12);
            Assert.Equal("Radial 2.5mm Arial", document.GetElement(new ElementId(22)).Name);
        }

        [Fact]
        public void FontSizeFilterLeavesTheTypesOfThatSize()
        {
            run(form =>
            {
                ComboBox filter = (ComboBox)Dialogs.controls(form).Single(c => c.Name == "filter"), value = (ComboBox)Dialogs.controls(form).Single(c => c.Name == "filterValue");
                filter.SelectedIndex = filter.Items.IndexOf("Text Size");
                // The values are sorted before comparing, so the test does not depend on the order
                // the dialog lists them in.
                Assert.Equal(new[] { "2.5", "3.5", "5" }, value.Items.Cast<string>().OrderBy(v => v));
                value.SelectedItem = "2.5";
                Dialogs.controls(form).OfType<Button>().Single(b => b.Text == "Add filter").PerformClick();
                // The tag family's label type is of that size too; its unused type is never shown.
                Assert.Equal(new[] { "Dimension types", "Linear 2.5mm Arial", "Radial 2.5mm Arial", "Text types", "2.5mm Arial", "Tags", "Door Tag", "2.5mm Arial label" },
                    items(Dialogs.controls(form).OfType<TreeView>().Single().Nodes).Select(n => n.Text));
                // Cancel closes the dialog once the tree has been checked, so nothing is written.
                return form.CancelButton;
            });
        }
    
        [Fact]
        public void LabelTypeOfATagFamilyIsChangedInItsFamilyDocumentAndLoadedBack()
        {
            Document document = run(form =>
            {
                item(form, "2.5mm Arial label").Checked = true;
                set(form, "font", "Courier");
                return form.AcceptButton;
            });
            Family family = (Family)document.GetElement(new ElementId(30));
            Document familyDocument = document.EditFamily(family);
            // In the family document, only the ticked label type has Courier; the family's other
            // text type keeps Arial. The project's own text types stay as they were.
            Assert.Equal(new[] { "Courier", "Arial" }, new FilteredElementCollector(familyDocument).OfClass(typeof(TextElementType))
                .Select(t => t.get_Parameter(BuiltInParameter.TEXT_FONT).AsString()));
            Assert.Equal("Door Tag", family.Name);
            Assert.Equal(new[] { "Arial", "Arial", "Times New Roman" }, new[] { 10, 11, 12 }.Select(id => font(document, id)));
        }
    }
}
