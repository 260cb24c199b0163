/*
 * Tests the element-tagging button through Host.Started: open loads examples/element_tagging.xml
 * with the active view and selection swapped in, run executes the button while a Dialogs timer
 * hands the tagger dialog to an answer callback, and tags reads back the IndependentTag elements
 * owned by one view. Answers reach combo boxes by position (box) and other controls by their text
 * (find). Every test shares the one started host and replaces its Document by opening a fresh
 * model first. The first test runs the button twice on one document, so its second run sees the
 * settings the first one left.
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
    public class ElementTaggerTests
    {
        /// <summary>Opens examples/element_tagging.xml, with the selection and the current view given.</summary>
        private static void open(string selection, int view)
        {
            // The Replace only takes effect if the example text holds exactly
            // "<activeView>6</activeView>"; otherwise the model opens with view 6 and no
            // selection.
            Host.Started.open(File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "element_tagging.xml"))
                .Replace("<activeView>6</activeView>", "<activeView>" + view + "</activeView><selection>" + selection + "</selection>"));
        }

        /// <summary>Runs the button; the answer sets the tagger dialog's fields and returns the button to click.</summary>
        private static Result run(Func<Form, IButtonControl> answer)
        {
            using (Dialogs dialogs = new Dialogs(answer))
            {
                Result result = Host.Started.run("PushButtonElementTagging");
                // Exactly one dialog must have been answered by this Dialogs; the nested view
                // selection is recorded by its own instance.
                Assert.Equal(new[] { "Element tagging" }, dialogs.Seen);
                return result;
            }
        }

        /// <summary>Checks every view of the view selection.</summary>
        private static IButtonControl views(Form form)
        {
            // Single throws unless the dialog holds exactly one CheckedListBox.
            CheckedListBox list = Dialogs.controls(form).OfType<CheckedListBox>().Single();
            Assert.Equal(new[] { "Level 1", "Section North" }, list.Items.Cast<string>());
            for (int i = 0; i < list.Items.Count; i++)
                list.SetItemChecked(i, true);
            return form.AcceptButton;
        }

        private static T find<T>(Form form, string text) where T : Control
        {
            // Single throws when no control of type T, or more than one, has that text.
            return Dialogs.controls(form).OfType<T>().Single(c => c.Text == text);
        }

        private static ComboBox box(Form form, int index)
        {
            // The index counts combo boxes in the depth-first order of Dialogs.controls, each
            // parent before its children; the tests use 0 for the category, 2 for the placement
            // and 3 for the tag type.
            return Dialogs.controls(form).OfType<ComboBox>().ElementAt(index);
        }

        /// <summary>The tags of the view: "tagged element:tag type", in element order.</summary>
        private static string tags(int view)
        {
            // Gives entries like "20:11", sorted by the tagged element's id so the order does not
            // depend on creation order.
            return string.Join(" ", new FilteredElementCollector(Host.Started.Document).OfClass(typeof(IndependentTag)).Cast<IndependentTag>()
                .Where(t => t.OwnerViewId.IntegerValue == view).OrderBy(t => t.TaggedLocalElementId.IntegerValue)
                .Select(t => t.TaggedLocalElementId + ":" + t.GetTypeId()));
        }

        [Fact]
        public void TagsTheShownElementsOfBothChosenViewsAndShowsTheSettingsAgain()
        {
            open("", 6);
            Assert.Equal(Result.Succeeded, run(form =>
            {
                Assert.Equal(new[] { "Floors", "GenericModel", "StructuralColumns", "StructuralFoundation", "Walls" }, box(form, 0).Items.Cast<string>());
                // Choosing a category swaps the items of box 3 to that category's tag types; the
                // second run shows that the choice made for each category is kept.
                box(form, 0).SelectedItem = "Floors";
                Assert.Equal(new[] { "Floor Tag: Standard", "Floor Tag: Thickness" }, box(form, 3).Items.Cast<string>());
                box(form, 3).SelectedIndex = 1;
                box(form, 0).SelectedItem = "GenericModel";
                box(form, 3).SelectedItem = "Generic Model Tag: Mark";
                box(form, 0).SelectedItem = "StructuralColumns";
                Assert.Equal(new[] { "Column Tag: Mark", "Column Tag: Mark and Size" }, box(form, 3).Items.Cast<string>());
                box(form, 3).SelectedIndex = 1;
                box(form, 2).SelectedItem = "Top left";
                find<RadioButton>(form, "Selected views").Checked = true;
                // The view selection opens from the dialog, while the first timer waits for it.
                using (Dialogs nested = new Dialogs(views))
                {
                    // The click opens the modal "Select views" dialog, which the nested timer
                    // answers with views.
                    find<Button>(form, "Select views...").PerformClick();
                    Assert.Equal(new[] { "Select views" }, nested.Seen);
                }
                return form.AcceptButton;
            }));
            // Nine tags in view 6.
            Assert.Equal("20:11 21:11 30:14 31:14 32:14 33:14 50:19 51:24 52:26", tags(6));
            // Column 32 stands behind wall 20 in the section.
            Assert.Equal("20:11 21:11 30:14 31:14 33:14 50:19 51:24 52:26", tags(7));
            IndependentTag tag = new FilteredElementCollector(Host.Started.Document).OfClass(typeof(IndependentTag)).Cast<IndependentTag>()
                .First(t => t.TaggedLocalElementId.IntegerValue == 30 && t.OwnerViewId.IntegerValue == 6);
            Assert.Equal("Mark and Size", tag.Name);
            Assert.True(tag.HasLeader);
            // The head is offset by √0.5 in −x and +y from (24.5, 5.5, 4.5), a distance of 1 along
            // the up-left diagonal, matching "Top left" with a leader.
            Assert.True(tag.TagHeadPosition.IsAlmostEqualTo(new XYZ(24.5 - Math.Sqrt(0.5), 5.5 + Math.Sqrt(0.5), 4.5)), tag.TagHeadPosition.ToString());

            Assert.Equal(Result.Cancelled, run(form =>
            {
                // The second run opens with the values saved by the first.
                Assert.Equal("Floor Tag: Thickness", box(form, 3).Text);
                box(form, 0).SelectedItem = "StructuralColumns";
                Assert.Equal("Column Tag: Mark and Size", box(form, 3).Text);
                Assert.Equal("Top left", box(form, 2).Text);
                Assert.True(find<RadioButton>(form, "Selected views").Checked);
                // The plain ListBox, not the checked one, lists the views chosen before.
                Assert.Equal(new[] { "Level 1", "Section North" }, Dialogs.controls(form).OfType<ListBox>().Single(l => !(l is CheckedListBox)).Items.Cast<string>());
                return form.CancelButton;
            }));
            Assert.Equal(17, new FilteredElementCollector(Host.Started.Document).OfClass(typeof(IndependentTag)).GetElementCount());
        }

        /// <summary>
        /// All rows tag view 7; the column, floor and generic-model type ids (13, 18, 23) differ
        /// from the first test's, because that test chose other types and these rows keep the types
        /// the dialog opens with.
        /// </summary>
        [Theory]
        [InlineData(null, "", "20:11 21:11 30:13 31:13 33:13 50:18 51:23 52:26")]
        [InlineData("Tag all elements", "", "20:11 21:11 30:13 31:13 32:13 33:13 50:18 51:23 52:26")]  // concealed elements are tagged too
        [InlineData("Selected elements only", "21 32 33", "21:11 33:13")]                               // and of them the shown ones
        [InlineData("Create tags", "", "30:13 31:13 33:13 50:18 51:23 52:26")]                         // walls disabled
        public void TagsInTheCurrentViewByTheRules(string choice, string selection, string expected)
        {
            open(selection, 7);
            Assert.Equal(Result.Succeeded, run(form =>
            {
                // Walls must be the current category before the check box is cleared, so that
                // "Create tags" is turned off for walls only.
                if (choice == "Create tags")
                    box(form, 0).SelectedItem = "Walls";
                if (choice == "Create tags")
                    find<CheckBox>(form, choice).Checked = false;
                else if (choice != null)
                    find<RadioButton>(form, choice).Checked = true;
                return form.AcceptButton;
            }));
            Assert.Equal(expected, tags(7));
        }
    }
}
