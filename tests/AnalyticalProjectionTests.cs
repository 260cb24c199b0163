/*
 * Checks that once a transaction commits, every analytical sketch component of a floor is put on
 * AutoDetect. This holds both when a floor's parameter changes and when a floor is added by
 * copying. A wall's projection stays as read from the model. Changes reach the add-in only at
 * commit, where the stub registry runs the updaters whose triggers match.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Xunit;

namespace Toolbox.Tests
{
    public class AnalyticalProjectionTests
    {
        private const string Model = @"<model>
  <element id='2' class='Level' category='OST_Levels' name='Level 0' elevation='0'/>
  <element id='3' class='ViewPlan' category='OST_Views' name='Level 0' level='2'/>
  <element id='4' class='Floor' category='OST_Floors' name='Slab' level='2'>
    <parameter name='ALL_MODEL_MARK' string='F1'/><sketchComponent projection='Top'/><sketchComponent projection='Bottom'/>
  </element>
  <element id='5' class='Floor' category='OST_Floors' name='Slab' level='2'><parameter name='ALL_MODEL_MARK' string='F2'/></element>
  <element id='6' class='Wall' category='OST_Walls' name='Wall' level='2'>
    <parameter name='ALL_MODEL_MARK' string='W1'/><sketchComponent projection='Center'/>
  </element>
</model>";

        [Fact]
        public void a_committed_change_of_a_floor_puts_its_sketch_components_on_auto_detect_and_leaves_a_wall_alone()
        {
            Document document = Host.Started.open(Model);
            using (Transaction transaction = new Transaction(document, "Edit"))
            {
                transaction.Start();
                foreach (int id in new[] { 4, 5, 6 })
                    document.GetElement(new ElementId(id)).LookupParameter("ALL_MODEL_MARK").Set("changed");
                transaction.Commit();
            }
            // Floor 5 is changed too but not asserted. It has no sketchComponent, so its
            // analytical model is never created, GetAnalyticalModel returns null, and projections
            // would dereference that null.
            Assert.Equal(new[] { AnalyticalProjectionType.AutoDetect, AnalyticalProjectionType.AutoDetect }, projections(document, 4));
            Assert.Equal(new[] { AnalyticalProjectionType.Center }, projections(document, 6));
        }

        [Fact]
        public void a_new_floor_gets_its_sketch_components_on_auto_detect()
        {
            Document document = Host.Started.open(Model);
            ElementId copy;
            using (Transaction transaction = new Transaction(document, "Copy"))
            {
                transaction.Start();
                // Single requires the copy to yield exactly one new id. The XYZ.Zero offset leaves
                // the copy where the original is.
                copy = ElementTransformUtils.CopyElement(document, new ElementId(4), XYZ.Zero).Single();
                transaction.Commit();
            }
            Assert.Equal(new[] { AnalyticalProjectionType.AutoDetect, AnalyticalProjectionType.AutoDetect }, projections(document, copy.IntegerValue));
        }

        private static AnalyticalProjectionType[] projections(Document document, int id)
        {
            return document.GetElement(new ElementId(id)).GetAnalyticalModel().GetAnalyticalModelSketchComponents().Select(c => c.GetAnalyticalProjectionType()).ToArray();
        }
    }
}
