/*
 * Simplest edge-reference collector: it supplies the base class's per-element step by returning
 * whatever the shared geometry collector yields for the element's geometry, filtered only by what
 * the base class registers.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace VelsaTix.Toolbox.Dimensioning
{
    internal class EdgeReferencesCollector : EdgeReferencesCollectorBase
    {
        public EdgeReferencesCollector(Document doc) : base(doc)
        {
        }

        protected override IList<GeometryObject> collectElementEdges(XYZ direction,
                                                                     XYZ normal,
                                                                     Element elem,
                                                                     GeometryElement geomElem)
        {
            IList<GeometryObject> edges = GeometryCollector.collectGeometryObjects(geomElem);
            return edges;
        }
    }
}
