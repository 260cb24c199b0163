/*
 * Covers the positioning command, which writes marks into structural columns and beams, and the
 * updater that clears a mark when a numbered element's material changes. Each test opens
 * examples/positioning.xml, optionally edited by text replacement, and fills the Positioning
 * dialog through a callback. It then reads ALL_MODEL_MARK back. Elements of equal material and
 * volume share a number, and others take the next one by start and increment, with XXX padded to
 * the given digits.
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
    public class PositioningTests
    {
        /// <summary>Opens examples/positioning.xml, with the replacements made in its text.</summary>
        private static Document open(params string[] replacements)
        {
            string model = File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "positioning.xml"));
            // Replacements come in pairs: the text to find sits at an even index, and the text
            // that replaces every occurrence of it sits at the next one.
            for (int i = 0; i < replacements.Length; i += 2)
                model = model.Replace(replacements[i], replacements[i + 1]);
            return Host.Started.open(model);
        }

        /// <summary>
        /// Runs the button; the dialog gets the columns' position string, start, increment and
        /// digits, B-XXX for the beams and the keep check box, and is answered OK or Cancel.
        /// </summary>
        private static Result run(string columns, int start, int increment, int digits, bool keep = true, bool ok = true)
        {
            // Only the beams' position string is set; their number fields are left as the dialog
            // shows them.
            using (Dialogs dialogs = new Dialogs(form =>
            {
                set(form, "OST_StructuralColumns_PositionString", columns);
                set(form, "OST_StructuralFraming_PositionString", "B-XXX");
                ((NumericUpDown)control(form, "OST_StructuralColumns_NumberStart")).Value = start;
                ((NumericUpDown)control(form, "OST_StructuralColumns_NumberIncrement")).Value = increment;
                ((NumericUpDown)control(form, "OST_StructuralColumns_NumberPrecision")).Value = digits;
                ((CheckBox)control(form, "KeepExistingPositionNumbers")).Checked = keep;
                return ok ? form.AcceptButton : form.CancelButton;
            }))
            {
                Result result = Host.Started.run("PushButtonPositioning");
                Assert.Equal(new[] { "Positioning" }, dialogs.Seen);
                return result;
            }
        }

        private static IEnumerable<Control> all(Control control)
        {
            // Depth-first walk over every nested control, since the named fields sit at different
            // depths.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(all(c)));
        }

        /// <summary>
        /// Single throws when no control, or more than one, carries the name.
        /// </summary>
        private static Control control(Form form, string name) { return all(form).Single(c => c.Name == name); }

        private static void set(Form form, string name, string text) { control(form, name).Text = text; }

        private static string[] marks(Document document, params int[] ids)
        {
            return ids.Select(id => document.GetElement(new ElementId(id)).get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString()).ToArray();
        }

        /// <summary>Sets the material of the elements in a transaction of its own, as a user's edit does.</summary>
        private static void setMaterial(Document document, int material, params int[] ids)
        {
            // Committing this transaction is what lets the updater react, and the tests then
            // observe its effect in the marks.
            using (Transaction transaction = new Transaction(document, "Edit"))
            {
                transaction.Start();
                foreach (int id in ids)
                    document.GetElement(new ElementId(id)).get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).Set(new ElementId(material));
                transaction.Commit();
            }
        }

        [Fact]
        public void EqualElementsShareANumberAndAnotherMaterialOrVolumeGetsTheNextByTheDialogsSettings()
        {
            // Column 31 is drawn 0.3 ft off its insertion point, so its volume is 10.000000000000004 ft³.
            Document document = open("<location point=\"20 0 0\" rotation=\"0\"/>\n    <box min=\"0 0 0\" max=\"1 1 10\"/>",
                "<location point=\"20 0 0\" rotation=\"0\"/>\n    <box min=\"0.3 0.3 0\" max=\"1.3 1.3 10\"/>");
            // Worked: start 10, increment 5 and 2 digits give C-10 to columns 30 and 31, whose
            // volumes of 10 and 10.000000000000004 count as equal. Columns 32 and 33 then get C-15
            // and C-20, and the two equal beams share B-001.
            Assert.Equal(Result.Succeeded, run("C-XXX", 10, 5, 2));
            Assert.Equal(new[] { "C-10", "C-10", "C-15", "C-20", "B-001", "B-001" }, marks(document, 30, 31, 32, 33, 40, 41));
        }

        [Fact]
        public void CancelChangesNothingAndTheUpdaterStillClearsAChangedElement()
        {
            Document document = open();
            run("C-XXX", 1, 1, 3);
            // The second run would switch the marks to X-XXX; cancelling leaves the marks of the
            // first run in place.
            Assert.Equal(Result.Cancelled, run("X-XXX", 1, 1, 3, ok: false));
            Assert.Equal(new[] { "C-001", "C-001", "C-002", "C-003" }, marks(document, 30, 31, 32, 33));
            // The updater stays active after a cancelled run: changing column 30's material clears
            // its mark, while column 31 keeps C-001.
            setMaterial(document, 11, 30);
            Assert.Equal(new[] { "", "C-001", "C-002", "C-003" }, marks(document, 30, 31, 32, 33));
        }

        [Fact]
        public void ALaterMaterialChangeClearsTheMarkAndEntityOfThatElementOnly()
        {
            Document document = open();
            run("C-XXX", 1, 1, 3);
            Element column = document.GetElement(new ElementId(32));
            Autodesk.Revit.DB.ExtensibleStorage.Schema schema = BrareRio.SchemaProvider.instance().getSchema(BrareRio.SchemaProvider.Schema.Positioning);
            // Numbering stored an entity of the Positioning schema on the column.
            Assert.True(column.GetEntity(schema).IsValid());
            setMaterial(document, 10, 32);
            Assert.Equal(new[] { "C-001", "C-001", "", "C-003" }, marks(document, 30, 31, 32, 33));
            Assert.False(column.GetEntity(schema).IsValid());
            setMaterial(document, 10, 30);                                      // the same material: no change
            Assert.Equal("C-001", marks(document, 30)[0]);
        }

        [Fact]
        public void TheLevelPlaceholderNumbersEachLevelOnItsOwn()
        {
            Document document = open("type=\"21\" level=\"2\" structuralType=\"Column\">\n    <parameter name=\"ALL_MODEL_MARK\" string=\"\"/>\n    <parameter name=\"STRUCTURAL_MATERIAL_PARAM\" elementId=\"11\"/>",
                "type=\"21\" level=\"3\" structuralType=\"Column\">\n    <parameter name=\"ALL_MODEL_MARK\" string=\"\"/>\n    <parameter name=\"STRUCTURAL_MATERIAL_PARAM\" elementId=\"11\"/>");
            // LEVEL becomes the level's name, and numbering restarts on each level. Column 32,
            // moved to another level, gets 1 there, while column 33 counts on as 2 on the first
            // level.
            Assert.Equal(Result.Succeeded, run("LEVEL-XXX", 1, 1, 1));
            Assert.Equal(new[] { "Level 1-1", "Level 1-1", "Level 2-1", "Level 1-2" }, marks(document, 30, 31, 32, 33));
        }

        [Theory]
        [InlineData(true, new[] { "C-001", "C-001", "C-004", "C-003" })]    // kept marks stay, the new element follows the stored numbers
        [InlineData(false, new[] { "C-001", "C-001", "C-002", "C-003" })]   // all numbered anew
        public void KeptNumbersStayAndANewElementFollowsTheNumbersKeptInTheProject(bool keep, string[] expected)
        {
            // Adds a second material, so column 32 can be moved out of its former group.
            Document document = open("<element id=\"11\" class=\"Material\" category=\"OST_Materials\" name=\"Concrete C50/60\"/>",
                "<element id=\"11\" class=\"Material\" category=\"OST_Materials\" name=\"Concrete C50/60\"/>\n  <element id=\"12\" class=\"Material\" category=\"OST_Materials\" name=\"Steel\"/>");
            run("C-XXX", 1, 1, 3);
            // The updater clears column 32's mark here.
            setMaterial(document, 12, 32);
            Assert.Equal(Result.Succeeded, run("C-XXX", 1, 1, 3, keep));
            // Worked: when keeping, 30, 31 and 33 hold C-001 and C-003, and 32 takes 4, the number
            // after the highest one stored. Without keeping, all are numbered from 1 again, which
            // gives 32 the 2.
            Assert.Equal(expected, marks(document, 30, 31, 32, 33));
        }
    }
}
