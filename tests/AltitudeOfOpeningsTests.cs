/*
 * Runs the AltitudesOfOpenings button on examples/altitudes.xml and checks the four altitude
 * parameters it leaves on each opening: shared altitudes, and project altitudes one metre (M feet)
 * lower. The opening in a floor gets no values. A later transaction that only edits a sill must
 * refresh the stored values. CheckValues must report false once, rewrite what it compared, then
 * report true under the same transforms, and a rollback must undo that rewrite.
 */
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VelsaTix.Toolbox;
using Xunit;

namespace Toolbox.Tests
{
    public class AltitudeOfOpeningsTests
    {
        /// <summary>One metre in feet: the elevation of the project base point of examples/altitudes.xml.</summary>
        private const double M = 1 / 0.3048;

        private static Document open() { return Host.Started.open(File.ReadAllText(Path.Combine(Host.Started.Folder, "..", "examples", "altitudes.xml"))); }

        /// <summary>HeadShared, HeadProject, SillShared, SillProject of the element; NaN where it has no value.</summary>
        private static double[] altitudes(Document document, int id)
        {
            Element element = document.GetElement(new ElementId(id));
            return new[] { "BrareRio_HeadShared", "BrareRio_HeadProject", "BrareRio_SillShared", "BrareRio_SillProject" }
                .Select(name => element.LookupParameter(name)).Select(p => p == null || !p.HasValue ? double.NaN : p.AsDouble()).ToArray();
        }

        private static void assertAltitudes(double[] expected, Document document, int id)
        {
            double[] actual = altitudes(document, id);
            // Each pair must agree within 1e-9. NaN never passes, since any difference with NaN is
            // NaN, so the opening without values is checked with IsNaN instead. The failure
            // message lists the actual values.
            Assert.True(expected.Zip(actual, (e, a) => System.Math.Abs(e - a) < 1e-9).All(b => b), string.Join(" ", actual));
        }

        private static void setSill(Document document, int id, double sill)
        {
            using (Transaction transaction = new Transaction(document, "Edit"))
            {
                transaction.Start();
                document.GetElement(new ElementId(id)).LookupParameter("INSTANCE_SILL_HEIGHT_PARAM").Set(sill);
                transaction.Commit();
            }
        }

        [Fact]
        public void ButtonBindsTheParametersAndStoresTheAltitudesOfTheOpeningsInWallsTheBasePointsElevationApart()
        {
            Document document = open();
            Assert.Equal(Result.Succeeded, Host.Started.run("AltitudesOfOpenings"));
            assertAltitudes(new[] { 7, 7 - M, 3, 3 - M }, document, 20);
            assertAltitudes(new[] { 16, 16 - M, 12.5, 12.5 - M }, document, 21);
            assertAltitudes(new[] { 7, 7 - M, 0, -M }, document, 22);
            Assert.True(altitudes(document, 23).All(double.IsNaN));                    // in a floor: left alone
        }

        [Fact]
        public void RaisingAWindowInALaterTransactionStoresItsAltitudesAnew()
        {
            Document document = open();
            Host.Started.run("AltitudesOfOpenings");
            setSill(document, 20, 4);
            setSill(document, 23, 2);
            // Raising the sill of 20 from 3 to 4 moves its head from 7 to 8, so head minus sill
            // stays 4. Opening 21 is untouched and keeps its values.
            assertAltitudes(new[] { 8, 8 - M, 4, 4 - M }, document, 20);
            assertAltitudes(new[] { 16, 16 - M, 12.5, 12.5 - M }, document, 21);
            Assert.True(altitudes(document, 23).All(double.IsNaN));
        }

        [Fact]
        public void CheckValuesIsFalseOnlyWhenAStoredAltitudeNoLongerHeld()
        {
            Document document = open();
            Host.Started.run("AltitudesOfOpenings");
            FamilyInstance window = (FamilyInstance)document.GetElement(new ElementId(20));
            using (Transaction transaction = new Transaction(document, "Check"))
            {
                transaction.Start();
                Assert.True(AltitudeOfOpenings.CheckValues(document.ActiveProjectLocation.GetTransform().Inverse, ListOfCoordinates.getBasePointTransformation(document), window));
                // Identity transforms make shared and project altitudes equal, so the stored pair,
                // M apart, fails. The third call passes under the same transforms, which shows
                // that this call rewrote the values; the rollback then discards them.
                Assert.False(AltitudeOfOpenings.CheckValues(Transform.Identity, Transform.Identity, window));
                Assert.True(AltitudeOfOpenings.CheckValues(Transform.Identity, Transform.Identity, window));
                transaction.RollBack();
            }
            assertAltitudes(new[] { 7, 7 - M, 3, 3 - M }, document, 20);
        }
    }
}
