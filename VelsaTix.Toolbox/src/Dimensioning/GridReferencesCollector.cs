/*
 * Collects the references of straight grid lines that run perpendicular to the dimension
 * direction. Each element is checked in its own try block, so a failing grid is logged and the
 * rest are still processed. Non-grid elements, and grids without a curve or curve reference, are
 * skipped silently.
 */
using System;
using Autodesk.Revit.DB;
using BrareRio;
using BrareRio.DBUtils;
using BrareRio.Utils;

namespace VelsaTix.Toolbox.Dimensioning
{
    internal class GridReferencesCollector : ReferenceCollector
    {
        public GridReferencesCollector(Document doc) : base(doc)
        {
        }

        protected sealed override ReferenceArray subCollectReferences(XYZ direction, XYZ normal)
        {
            ReferenceArray references = new ReferenceArray();
            foreach (Element elem in m_elements)
            {
                try
                {
                    Grid grid = elem as Grid;
                    if (grid == null)
                    {
                        continue;
                    }
                    if (grid.Curve == null)
                    {
                        continue;
                    }
                    if (grid.Curve.Reference == null)
                    {
                        continue;
                    }
                    if (grid.Curve is Line)
                    {
                        // The grid line is expressed in the active view's crop box coordinates, so
                        // direction and normal are expected in that same system.
                        Transform trfm = m_doc.ActiveView.CropBox.Transform.Inverse;
                        Line orthoLine = grid.Curve.CreateTransformed(trfm) as Line;
                        if (orthoLine == null)
                        {
                            continue;
                        }
                        if (GeometryHelper.isParallel(orthoLine.Direction, normal))
                        {
                            continue;
                        }
                        // The angle from direction to the line, measured about normal, must be a
                        // quarter or three-quarter turn. For example, direction (1,0,0), normal
                        // (0,0,1) and a line along (0,1,0) give π/2, so the grid is kept. A line
                        // along (1,0,0) gives 0 and is skipped.
                        double angle = direction.AngleOnPlaneTo(orthoLine.Direction, normal);
                        if (!BrareRio.Utils.Math.isEqual(angle, System.Math.PI / 2) && !BrareRio.Utils.Math.isEqual(angle, System.Math.PI * 1.5))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        Debug.rvt_assert(false);
                        Application.instance().logWarning("GridReferencesCollector: Grid has an unhandled curve type.");
                        continue;
                    }
                    references.Append(grid.Curve.Reference);
                }
                catch (Exception ex)
                {
                    Debug.rvt_assert(false);
                    Application.instance().logError("Determining grid reference failed.", ex);
                }
            }
            return references;
        }
    }
}
