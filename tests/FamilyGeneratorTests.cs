/*
 * Tests the family generator button: run opens examples/family_generator.xml or a given model,
 * fills every dialog from a dictionary keyed by control name, and returns the titles of the
 * dialogs seen. tube builds the common answers for a round tube profile, and later name/value
 * pairs override or add to them. The tests then look up the created Family and FamilySymbol by
 * name and check lengths converted from metres to feet (÷ 0.3048), material ids, description texts
 * and a string stored in an extensible-storage entity of schema s_aqua.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Xunit;

namespace Toolbox.Tests
{
    public class FamilyGeneratorTests
    {
        /// <summary>
        /// Fetched once for the class and passed to GetEntity in the tests.
        /// </summary>
        private static readonly Schema s_aqua = BrareRio.SchemaProvider.instance().getSchema(BrareRio.SchemaProvider.Schema.BimtoolsAquaDat);

        /// <summary>
        /// Runs the button on the model (examples/family_generator.xml when null), answering the
        /// dialogs with the values by control name; returns the titles of the dialogs seen.
        /// </summary>
        private static List<string> run(Dictionary<string, object> answers, string model = null)
        {
            Host.Started.open(model ?? File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "family_generator.xml")));
            using (Dialogs dialogs = new Dialogs(form =>
            {
                // Every answer is tried on every dialog, and Find searches nested controls too; a
                // name a form lacks matches nothing, so one dictionary serves both "New Section"
                // and "Profile Section".
                foreach (KeyValuePair<string, object> a in answers)
                    foreach (Control c in form.Controls.Find(a.Key, true))
                    {
                        // Each value's boxed type must suit the control: bool for a CheckBox,
                        // double for a NumericUpDown (a boxed int would throw InvalidCastException
                        // at the unboxing), string for text.
                        if (c is CheckBox) ((CheckBox)c).Checked = (bool)a.Value;
                        else if (c is ComboBox) ((ComboBox)c).SelectedItem = a.Value;
                        else if (c is NumericUpDown) ((NumericUpDown)c).Value = (decimal)(double)a.Value;
                        else c.Text = (string)a.Value;
                    }
                return form.AcceptButton;
            }))
            {
                // Succeeded is asserted on every run, including the one that ends in an "Error"
                // dialog.
                Assert.Equal(Result.Succeeded, Host.Started.run("PushButtonFamilyGenerator"));
                return dialogs.Seen;
            }
        }

        /// <summary>
        /// The extra arguments are name/value pairs; an odd count makes more[i + 1] throw
        /// IndexOutOfRangeException.
        /// </summary>
        private static Dictionary<string, object> tube(params object[] more)
        {
            // D and T are in metres, as the later 0.1683 / 0.3048 and 0.008 / 0.3048 checks show.
            Dictionary<string, object> answers = new Dictionary<string, object>
            {
                { "type", "RO EN10210" }, { "title", "RO 168.3x8" }, { "D", 0.1683 }, { "T", 0.008 }, { "Z1", 1.0 }
            };
            for (int i = 0; i < more.Length; i += 2)
                answers[(string)more[i]] = more[i + 1];
            return answers;
        }

        private static Family family(string name)
        {
            // Returns null when no family has that name, so symbol then throws
            // NullReferenceException; symbol also needs exactly one type in the family.
            return new FilteredElementCollector(Host.Started.Document).OfClass(typeof(Family)).Cast<Family>().SingleOrDefault(f => f.Name == name);
        }

        private static FamilySymbol symbol(string familyName)
        {
            return family(familyName).Symbols.Cast<FamilySymbol>().Single();
        }

        [Fact]
        public void ButtonCreatesBeamAndColumnTypesWithDimensionsMaterialAndSectionString()
        {
            Assert.Equal(new[] { "New Section", "Profile Section" },
                run(tube("Beam", true, "BeamMaterial", "S235", "Column", true, "ColumnMaterial", "C30/37", "YM", -0.05, "ZM", 0.03)));

            FamilySymbol beam = symbol("RO EN10210 Träger"), column = symbol("RO EN10210 Stützen");
            Assert.Equal("RO 168.3x8 S235", beam.Name);
            Assert.Equal("RO 168.3x8 C30/37", column.Name);
            Assert.Equal(0.1683 / 0.3048, beam.get_Parameter("D").AsDouble(), 9);
            Assert.Equal(0.008 / 0.3048, column.get_Parameter("T").AsDouble(), 9);
            // The signs are reversed: the YM answer of −0.05 is stored as +0.05 / 0.3048, and the
            // ZM answer of 0.03 as −0.03 / 0.3048.
            Assert.Equal(0.05 / 0.3048, beam.get_Parameter("YM").AsDouble(), 9);
            Assert.Equal(-0.03 / 0.3048, beam.get_Parameter("ZM").AsDouble(), 9);
            // The example model's materials: id 10 is picked for S235 and id 12 for C30/37.
            Assert.Equal(new ElementId(10), beam.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).AsElementId());
            Assert.Equal(new ElementId(12), column.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).AsElementId());
            Assert.Equal("RO 168.3x8", beam.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS).AsString());
            Assert.Equal("Stahl-Träger", beam.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString());
            Assert.Equal("Stahlbeton-Stütze", column.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString());
            Assert.Equal("PROF TYPE WARM Z1 1.0 DTYP S", beam.GetEntity(s_aqua).Get<string>("DatString"));
            Assert.Equal(4, column.GetEntity(s_aqua).Get<int>("Version"));
        }

        [Fact]
        public void AnExistingFamilyTypeIsReusedWithItsValues()
        {
            // Adds family 20 with type 21, already carrying D = 0.5 and no structural material
            // (-1).
            string model = File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "family_generator.xml")).Replace("</model>",
                "<element id=\"20\" class=\"Family\" category=\"OST_StructuralFraming\" name=\"RO EN10210 Träger\"/>" +
                "<element id=\"21\" class=\"FamilySymbol\" category=\"OST_StructuralFraming\" name=\"RO 168.3x8 S235\" family=\"20\">" +
                "<parameter name=\"D\" double=\"0.5\"/><parameter name=\"STRUCTURAL_MATERIAL_PARAM\" elementId=\"-1\"/></element></model>");
            run(tube("Beam", true, "BeamMaterial", "S235"), model);

            // Only one family exists afterwards: the run reuses type 21, keeps its D of 0.5
            // unchanged and fills in the missing material (10).
            Assert.Single(new FilteredElementCollector(Host.Started.Document).OfClass(typeof(Family)));
            FamilySymbol beam = symbol("RO EN10210 Träger");
            Assert.Equal(21, beam.Id.IntegerValue);
            Assert.Equal(0.5, beam.get_Parameter("D").AsDouble());
            Assert.Equal(new ElementId(10), beam.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).AsElementId());
        }

        [Fact]
        public void TheRadiusFlagTakesTheHalfTemplateOfEachScopeAndHalvesTheDiameterAndADetailHoldsItsMaterialInTheSharedParameter()
        {
            run(tube("Beam", true, "Profile", true, "Detail", true, "DetailMaterial", "S235", "radius", true));

            FamilySymbol beam = symbol("½ RO EN10210 Träger"), profile = symbol("½ RO EN10210 Profile");
            Assert.Equal((int)BuiltInCategory.OST_StructuralFraming, family("½ RO EN10210 Träger").Category.Id.IntegerValue);
            Assert.Equal((int)BuiltInCategory.OST_GenericModel, family("½ RO EN10210 Profile").Category.Id.IntegerValue);
            // ZM is compared exactly, with no metre-to-foot conversion.
            Assert.Equal(0.159, beam.get_Parameter("ZM").AsDouble());
            Assert.Equal(0.159, profile.get_Parameter("ZM").AsDouble());
            // The diameter is halved: 0.1683 m / 2 = 0.08415 m, then converted to feet.
            Assert.Equal(0.08415 / 0.3048, beam.get_Parameter("D").AsDouble(), 9);
            Assert.Equal("Profil", profile.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString());
            Assert.Equal("PROF TYPE WARM Z1 1.0 DTYP SP", beam.GetEntity(s_aqua).Get<string>("DatString"));
            // The generic-model profile gets no valid entity of the schema.
            Assert.False(profile.GetEntity(s_aqua).IsValid());
            FamilySymbol detail = symbol("½ RO EN10210 Details");
            // The detail's material is read through the shared parameter's GUID, and its
            // description stays empty.
            Assert.Equal(new ElementId(10), detail.get_Parameter(BrareRio.SharedParameter.getParameterGUID(BrareRio.SharedParameter.Parameter.BiMTOOLS_StructuralMaterial)).AsElementId());
            Assert.Null(detail.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString());
        }

        [Fact]
        public void ABezierProfileListsItsDimensionsInMillimetresInTheSectionString()
        {
            run(tube("Column", true, "bezier", true, "type", "ROK EN10219", "Z1", 0.0, "Z2", 2.5));

            // Z1 is answered as 0.0 and the expected string holds only Z2 2.5; the V entries are
            // in millimetres, e.g. D 0.1683 m gives VD 168.3 and T 0.008 m gives VT 8.0.
            Assert.Equal("PROF TYPE COLD Z2 2.5 DTYP S VD 168.3 VB 0.0 VS 0.0 VT 8.0 VR1 0.0 VR2 0.0 VB2 0.0 VT2 0.0",
                symbol("ROK EN10219 Stützen").GetEntity(s_aqua).Get<string>("DatString"));
        }

        [Fact]
        public void AProfileMissingFromTheTableEndsWithItsMessageAndNoFamily()
        {
            // HEA 200 brings a third dialog, "Error", and the run creates no family at all.
            Assert.Equal(new[] { "New Section", "Profile Section", "Error" }, run(tube("Beam", true, "type", "HEA 200")));
            Assert.Empty(new FilteredElementCollector(Host.Started.Document).OfClass(typeof(Family)));
        }
    }
}
