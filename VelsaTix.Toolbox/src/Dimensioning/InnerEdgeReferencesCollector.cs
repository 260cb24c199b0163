/*
 * Collects an element's edges except those that coincide with its outer edges. Edges first pass
 * the shared filters and the generating-element filter. Each one is then transformed by the
 * element's geometry transformation and dropped if containsCurve finds an equal outer-edge curve.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

using BrareRio;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.Dimensioning
{
    internal class InnerEdgeReferencesCollector : EdgeReferencesCollectorBase
    {
        private GeneratingElementFilter m_generatingElementFilter = new GeneratingElementFilter();

        public InnerEdgeReferencesCollector(Document doc) : base(doc)
        {
            GeometryCollector.addFilter(m_generatingElementFilter);
        }

        protected override IList<GeometryObject> collectElementEdges(XYZ direction,
                                                                     XYZ normal,
                                                                     Element elem,
                                                                     GeometryElement geomElem)
        {
            m_generatingElementFilter.setGeneratingElement(elem);
            IList<GeometryObject> edges = GeometryCollector.collectGeometryObjects(geomElem);
            IList<Autodesk.Revit.DB.Edge> outerEdges = GeometryHelper.determineOuterEdges(m_doc, elem, geomElem);
            List<Curve> outerCurves = new List<Curve>();
            foreach (Autodesk.Revit.DB.Edge edge in outerEdges)
            {
                outerCurves.Add(edge.AsCurve());
            }
            List<GeometryObject> usedEdges = new List<GeometryObject>();
            foreach (GeometryObject obj in edges)
            {
                Autodesk.Revit.DB.Edge edge = obj as Autodesk.Revit.DB.Edge;
                // Objects that are not edges trip the debug assert and are left out of the result.
                if (edge == null)
                {
                    Debug.rvt_assert(false);
                    continue;
                }
                Transform trfm = Helper.determineGeometryTransformation(geomElem, false);
                Curve transformedCurve = edge.AsCurve().CreateTransformed(trfm);
                if (!containsCurve(outerCurves, transformedCurve))
                {
                    usedEdges.Add(edge);
                }
            }
            // Returns a new list rather than the collector's, so dropped edges never reach the
            // base class's reference conversion.
            return usedEdges;
        }
    }
}
