using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace BrareRio.DBUtils
{
    /// <summary>
    /// Helper class for performing tasks related to loads.
    /// </summary>
    public static class LoadHelper
    {
        /// <summary>
        /// Extracts all CurveArrays of specified LoadBase object and reorders sections respectively to representative points.
        /// </summary>
        /// <param name="al">Area load.</param>
        /// <returns>Reordered list of curve arrays.</returns>
        public static CurveArrArray extractAndReorderLoops(AreaLoad al)
        {
            // A null area load is a caller error and throws, unlike failures inside the loop
            // reordering, which only log.
            if (null == al)
            {
                throw new System.ArgumentNullException();
            }

            CurveArrArray cal = new CurveArrArray();

            // Each loop's curves are gathered in their stored order, then rotated before
            // appending, so the result has one array per loop in the same loop order.
            for (int iloop = 0; iloop < al.NumLoops; ++iloop)
            {
                CurveArray curves = new CurveArray();

                for (int i = 0; i < al.get_NumCurves(iloop); ++i)
                {
                    curves.Append(al.get_Curve(iloop, i));
                }

                // Reordering only rotates the loop and never drops or adds curves; on failure the
                // loop comes back unchanged.
                CurveArray ca = reorderLoadLoop(curves, al);
                cal.Append(ca);
            }
            return cal;
        }

        /// <summary>
        /// Returns the load case of the specified load or reaction, or null in case of errors.
        /// </summary>
        /// <param name="load"></param>
        /// <returns></returns>
        public static LoadCase getLoadCase(LoadBase load)
        {
            if (null == load)
            {
                throw new System.ArgumentNullException();
            }

            // Starting from the invalid id lets a failed read be detected by comparison, since the
            // read result itself is not checked here.
            ElementId loadCaseId = ElementId.InvalidElementId;
            Parameters.readParameter(load, BuiltInParameter.LOAD_CASE_ID, out loadCaseId);
            // An unresolved load case is reported and yields null rather than throwing, so callers
            // must test for null.
            if (ElementId.InvalidElementId == loadCaseId)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("LoadHelper.getLoadCase(): Failed to determine load case.");
                return null;
            }

            return DocumentHelper.getElement<LoadCase>(load.Document, loadCaseId);
        }

        /// <summary>
        /// Gets the number of the specified load case.
        /// </summary>
        /// <param name="loadCase">Load case.</param>
        /// <returns>Number; 0 on error.</returns>
        public static int getLoadCaseNumber(LoadCase loadCase)
        {
            if (null == loadCase)
            {
                throw new System.ArgumentNullException();
            }

            // Zero stays as the result when the read fails, so a returned 0 cannot be told apart
            // from a failed read.
            int number = 0;
            bool read = Parameters.readParameter(loadCase, BuiltInParameter.LOAD_CASE_NUMBER, out number);
            if (!read)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("LoadHelper.getLoadCaseNumber(): Failed to determine load case number.");
            }
            
            return number;
        }

        /// <summary>
        /// Gets the LoadNature of the given load.
        /// </summary>
        /// <param name="loadCase"></param>
        /// <returns></returns>
        public static LoadNature getLoadNature(LoadCase loadCase)
        {
            if (null == loadCase)
            {
                throw new System.ArgumentNullException();
            }

            ElementId loadNatureId = ElementId.InvalidElementId;
            // Same pattern as the load case lookup: an unchanged invalid id means the nature could
            // not be read, and null is returned.
            Parameters.readParameter(loadCase, BuiltInParameter.LOAD_CASE_NATURE, out loadNatureId);
            if (ElementId.InvalidElementId == loadNatureId)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("LoadHelper.getLoadNature(): Failed to determine load nature.");
                return null;
            }
            return DocumentHelper.getElement<LoadNature>(loadCase.Document, loadNatureId);
        }

        /// <summary>
        /// Calculates normal direction vector of specified load.
        /// </summary>
        /// <param name="load"></param>
        /// <returns></returns>
        public static XYZ getNormalOfAreaLoad(AreaLoad load)
        {
            if (null == load)
            {
                throw new System.ArgumentNullException();
            }
            // At least one loop is required because only loop 0 feeds the normal calculation.
            if (load.NumLoops <= 0)
            {
                throw new InvalidOperationException("Load has no loops.");
            }

            try
            {
                List<XYZ> refPts = new List<XYZ>();
                // The start point of every curve plus the end point of the last one gives
                // numCurves + 1 points; for a closed triangle of 3 curves that is 4 points, the
                // last repeating the first.
                int numCurves = load.get_NumCurves(0); // We only look at first loop that should be there!
                for (int i = 0; i < numCurves; ++i)
                {
                    Curve curve = load.get_Curve(0, i);
                    refPts.Add(curve.GetEndPoint(0));
                    if (i == (numCurves - 1))
                    {
                        // The last loop should also add its end point.
                        refPts.Add(curve.GetEndPoint(1));
                    }
                }

                return GeometryHelper.calculateSurfaceNormal(refPts);
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("LoadHelper.getNormalOfAreaLoad: Unexpected exception.", e);
                return null;
            }
        }

        /// <summary>
        /// Reorders loop loops so that first curve of returned array is beginning with a representative point
        /// of the area load if possible.
        /// </summary>
        /// <param name="loop"></param>
        /// <param name="al"></param>
        /// <returns></returns>
        private static CurveArray reorderLoadLoop(CurveArray loop, AreaLoad al)
        {
            try
            {
                List<XYZ> refPts = new List<XYZ>();
                for (int i = 0; i < al.NumRefPoints; ++i)
                {
                    refPts.Add(al.get_RefPoint(i));
                }

                // Stays -1 when no curve starts at a reference point, which leaves the loop as it
                // was.
                int loopStartIndex = -1;
                for (int i = 0; i < loop.Size; ++i)
                {
                    Curve curve = loop[i];

                    // The break only leaves the inner search, so the outer loop keeps going and
                    // the last matching curve wins, not the first.
                    foreach (XYZ refPt in refPts)
                    {
                        if (refPt.IsAlmostEqualTo(curve.GetEndPoint(0)))
                        {
                            loopStartIndex = i;
                            break;
                        }
                    }
                }

                // An index of 0 already starts at a reference point, so only a positive index
                // needs rotation.
                if (loopStartIndex > 0)
                {
                    CurveArray reorderedLoop = new CurveArray();
                    // Rotation example: with 5 curves and a start index of 2, the new order is 2,
                    // 3, 4, 0, 1.
                    for (int i = loopStartIndex; i < loop.Size; ++i)
                    {
                        reorderedLoop.Append(loop[i]);
                    }
                    for (int i = 0; i < loopStartIndex; ++i)
                    {
                        reorderedLoop.Append(loop[i]);
                    }

                    Debug.rvt_assert(reorderedLoop.Size == loop.Size);
                    return reorderedLoop;
                }
                else
                {
                    return loop;
                }
            }
            catch(Exception e)
            {
                Application.instance().logError("LoadHelper.reorderLoadLoop: Unexpected exception.", e);
                return loop;
            }
        }
    }
}
