using Autodesk.Revit.DB;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.ElementTagger
{
    /// <summary>
    /// Helpers on the solids and faces of elements.
    /// </summary>
    public static class SolidHelper
    {
        /// <summary>
        /// The outer boundary of a face: its edge loop that encloses the largest area.
        /// </summary>
        public static CurveArray getOuterFaceLoop(Face face)
        {
            CurveArrArray loops = new CurveArrArray();
            foreach (EdgeArray edgeLoop in face.EdgeLoops)
            {
                CurveArray loop = new CurveArray();
                foreach (Edge edge in edgeLoop)
                {
                    loop.Append(edge.AsCurve());
                }
                loops.Append(loop);
            }
            return GeometryHelper.determineLargestAreaLoop(loops);
        }
    }
}
