using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using BrareRio.DBUtils;

namespace BrareRio.Utils
{
    public static class PickHelper
    {
        /// <summary>
        /// The user picks an edge; returns the unit direction from its start to its end point in
        /// model coordinates, or null when the user cancels.
        /// </summary>
        public static XYZ pickDirectionByEdge(UIDocument uiDoc, string prompt)
        {
            Reference reference;
            try
            {
                reference = uiDoc.Selection.PickObject(ObjectType.Edge, prompt);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }

            Element element = uiDoc.Document.GetElement(reference);
            Edge edge = element.GetGeometryObjectFromReference(reference) as Edge;
            if (edge == null)
                return null;

            Curve curve = edge.AsCurve();
            XYZ direction = (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();

            // An edge of a family instance comes in the symbol's coordinates.
            GeometryElement geometry = element.get_Geometry(new Options());
            EdgeCollector collector = new EdgeCollector();
            collector.setCollectSymbolGeometryIfStandalone(false);
            if (geometry != null && collector.collectGeometryObjects(geometry).Count == 0)
                direction = ElementGeometry.getSymbolToInstanceTransformation(geometry).OfVector(direction).Normalize();

            return direction;
        }
    }
}
