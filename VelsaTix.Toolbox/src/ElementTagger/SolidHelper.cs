using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;
using BrareRio.Utils;

namespace VelsaTix.Toolbox.ElementTagger
{
    /// <summary>
    /// Helpers on the solids and faces of elements: the outer loop of a face; for the concealment
    /// analysis the outline of an element seen in a view, its extrusion, and the checks of a solid.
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

        /// <summary>
        /// The outline of the element as the view shows it: the convex hull of its edges projected
        /// into the view's cut plane, as a face in that plane. Null when it has no such outline.
        /// </summary>
        public static Face getElementContour(Element elem, View view)
        {
            Options options = new Options();
            options.View = view;
            GeometryElement geometry = elem.get_Geometry(options);
            if (geometry == null)
            {
                return null;
            }

            EdgeCollector collector = new EdgeCollector();
            collector.setConvertFromSymbolToInstanceCoordinates(true);
            Plane plane = ViewHelper.getCutPlane(view);
            List<UV> points = new List<UV>();
            foreach (Edge edge in collector.collectGeometryObjects(geometry))
            {
                foreach (XYZ point in edge.Tessellate())
                {
                    XYZ d = GeometryHelper.orthoProjectIntoPlane(plane, point) - plane.Origin;
                    points.Add(new UV(d.DotProduct(plane.XVec), d.DotProduct(plane.YVec)));
                }
            }

            IList<UV> hull = getConvexHull(points);
            if (hull.Count < 3)
            {
                return null;
            }

            List<Curve> curves = new List<Curve>();
            for (int i = 0; i < hull.Count; i++)
            {
                UV a = hull[i], b = hull[(i + 1) % hull.Count];
                curves.Add(Line.CreateBound(plane.Origin + plane.XVec * a.U + plane.YVec * a.V, plane.Origin + plane.XVec * b.U + plane.YVec * b.V));
            }

            // The outline is taken as the face in the cut plane of a thin extrusion towards the viewer.
            Solid solid = GeometryCreationUtilities.CreateExtrudedGeometry(new List<CurveLoop> { CurveLoop.Create(curves) }, plane.Normal, 1.0);
            foreach (Face face in solid.Faces)
            {
                PlanarFace planarFace = face as PlanarFace;
                if (planarFace != null && GeometryHelper.isCodirectional(planarFace.Normal, -plane.Normal))
                {
                    return face;
                }
            }
            return null;
        }

        /// <summary>
        /// The face extruded along the direction by the distance, or null when that fails.
        /// </summary>
        public static Solid createExtrusion(Face face, XYZ direction, double distance)
        {
            List<CurveLoop> loops = new List<CurveLoop>();
            foreach (EdgeArray edgeLoop in face.EdgeLoops)
            {
                List<Curve> curves = new List<Curve>();
                foreach (Edge edge in edgeLoop)
                {
                    curves.Add(edge.AsCurve());
                }
                loops.Add(CurveLoop.Create(curves));
            }

            try
            {
                return GeometryCreationUtilities.CreateExtrudedGeometry(loops, direction, distance);
            }
            catch (Exception ex)
            {
                BrareRio.Application.instance().logError("Failed to extrude the contour.", ex);
                return null;
            }
        }

        public static bool hasZeroVolume(Solid solid)
        {
            return BrareRio.Utils.Math.isZero(solid.Volume);
        }

        /// <summary>
        /// A solid is valid when it is bounded by faces and encloses a positive volume.
        /// </summary>
        public static bool isValidSolid(Solid solid)
        {
            return solid.Faces.Size > 0 && solid.Volume > 0;
        }

        /// <summary>
        /// The convex hull of the points, counter-clockwise, without points inside its edges.
        /// </summary>
        private static IList<UV> getConvexHull(List<UV> points)
        {
            List<UV> sorted = points.OrderBy(p => p.U).ThenBy(p => p.V).ToList();
            List<UV> hull = new List<UV>();
            // The lower chain from left to right, then the upper chain back.
            for (int pass = 0; pass < 2; pass++)
            {
                int start = hull.Count;
                foreach (UV p in sorted)
                {
                    while (hull.Count >= start + 2 && cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= 1e-9)
                    {
                        hull.RemoveAt(hull.Count - 1);
                    }
                    hull.Add(p);
                }
                hull.RemoveAt(hull.Count - 1);
                sorted.Reverse();
            }
            return hull;
        }

        private static double cross(UV o, UV a, UV b)
        {
            return (a.U - o.U) * (b.V - o.V) - (a.V - o.V) * (b.U - o.U);
        }
    }
}
