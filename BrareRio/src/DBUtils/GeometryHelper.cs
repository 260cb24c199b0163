using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using BrareRio.Utils;


namespace BrareRio.DBUtils
{
    public static class GeometryHelper
    {


        #region methods of primitive objects

        /// <summary>
        /// Signed distance of pt from the plane, measured along the plane normal. It is positive on
        /// the side the normal points to. For an origin at z = 2 with normal +Z, the point (0,0,5)
        /// gives 3. It equals the true distance only when the normal has unit length.
        /// </summary>
        public static double distanceToPlane(Plane plane, XYZ pt)
        {
            if (plane == null || pt == null) throw new ArgumentNullException();

            return plane.Normal.DotProduct(pt) - plane.Normal.DotProduct(plane.Origin);
        }

        public static bool liesInPlane(Plane plane, XYZ pt)
        {
            if (plane == null || pt == null) throw new ArgumentNullException();

            // The tolerance used here comes from Utils.Math.isEqual, so points just off the plane
            // still count as lying in it.
            return BrareRio.Utils.Math.isEqual(GeometryHelper.distanceToPlane(plane, pt), 0.0);
        }

        public static bool liesInPlane(Plane plane, Curve curve)
        {
            if (plane == null || curve == null) throw new ArgumentNullException();

            // Each curve type is tested through its own overload. A type with no branch here ends
            // in NotImplementedException, and so do HermiteSpline and NurbSpline, whose overloads
            // throw.
            if (curve is Arc)
            {
                return GeometryHelper.liesInPlane(plane, (Arc)curve);
            }
            else if (curve is Ellipse)
            {
                return GeometryHelper.liesInPlane(plane, (Ellipse)curve);
            }
            else if (curve is HermiteSpline)
            {
                return GeometryHelper.liesInPlane(plane, (HermiteSpline)curve);
            }
            else if (curve is Line)
            {
                return GeometryHelper.liesInPlane(plane, (Line)curve);
            }
            else if (curve is NurbSpline)
            {
                return GeometryHelper.liesInPlane(plane, (NurbSpline)curve);
            }
            throw new NotImplementedException();
        }

        public static bool liesInPlane(Plane plane, Line line)
        {
            if (plane == null || line == null) throw new ArgumentNullException();

            // A line lies in the plane when its direction has no component along the normal and
            // one of its points lies in the plane.
            return GeometryHelper.isOrthogonal(plane.Normal, line.Direction) && GeometryHelper.liesInPlane(plane, line.Origin);
        }

        public static bool liesInPlane(Plane plane, Arc arc)
        {
            if (plane == null || arc == null) throw new ArgumentNullException();

            // A planar arc lies in the plane when its own normal is parallel to the plane normal,
            // in either sense, and its center lies in the plane.
            return GeometryHelper.isParallel(plane.Normal, arc.Normal) && GeometryHelper.liesInPlane(plane, arc.Center);
        }

        public static bool liesInPlane(Plane plane, Ellipse ellipse)
        {
            if (plane == null || ellipse == null) throw new ArgumentNullException();

            return GeometryHelper.isParallel(plane.Normal, ellipse.Normal) && GeometryHelper.liesInPlane(plane, ellipse.Center);
        }

        public static bool liesInPlane(Plane plane, HermiteSpline spline)
        {
            if (plane == null || spline == null) throw new ArgumentNullException();
            throw new NotImplementedException();
        }

        public static bool liesInPlane(Plane plane, NurbSpline spline)
        {
            if (plane == null || spline == null) throw new ArgumentNullException();
            throw new NotImplementedException();
        }

        public static XYZ projectIntoPlane(Plane plane, XYZ pt, XYZ direction)
        {
            if (plane == null || pt == null || direction == null) throw new ArgumentNullException();
            // A direction with zero length, or one orthogonal to the normal, has no intersection
            // with the plane. The division by n further down would then be by zero.
            if (direction.IsZeroLength() || GeometryHelper.isOrthogonal(plane.Normal, direction)) throw new ArgumentException("direction");

            if (GeometryHelper.liesInPlane(plane, pt))
            {
                return pt;
            }


            // d is normal·origin, the plane constant. Then pt + t·direction lies in the plane when
            // normal·(pt + t·dir) = d, which gives t = (d - k) / n. For the plane z = 2, pt
            // (0,0,5) and direction (0,0,-1): t = (2 - 5) / -1 = 3, and the result is (0,0,2).
            double d = -GeometryHelper.distanceToPlane(plane, Autodesk.Revit.DB.XYZ.Zero);
            double k = pt.DotProduct(plane.Normal);
            double n = plane.Normal.DotProduct(direction);

            XYZ result = pt + ((d - k) / n) * direction;

            // debug
            BrareRio.Debug.rvt_assert(GeometryHelper.liesInPlane(plane, result));
            return result;
        }

        public static XYZ orthoProjectIntoPlane(Plane plane, XYZ pt)
        {
            if (plane == null || pt == null) throw new ArgumentNullException();

            if (GeometryHelper.liesInPlane(plane, pt))
            {
                return pt;
            }

            double dist = GeometryHelper.distanceToPlane(plane, pt);

            // Moving pt back along the normal by its signed distance drops it perpendicularly onto
            // the plane. This relies on the normal having unit length.
            XYZ result = pt - plane.Normal * dist;
            return result;
        }


        public static IList<XYZ> orthoProjectIntoPlane(Plane plane, Curve curve)
        {
            if (plane == null || curve == null) throw new ArgumentNullException();

            List<XYZ> list = new List<XYZ>();

            // Only a line is handled. Its two projected endpoints describe the projected line
            // fully. Any other curve type throws.
            if (curve is Line)
            {
                list.Add(GeometryHelper.orthoProjectIntoPlane(plane, curve.GetEndPoint(0)));
                list.Add(GeometryHelper.orthoProjectIntoPlane(plane, curve.GetEndPoint(1)));
                return list;
            }

            throw new NotImplementedException();
        }

        #endregion

        #region methods to determine relative position of vectors


        /// <summary>
        /// The dot product equals ±1 only for unit vectors, so both inputs must be normalized. This
        /// covers same and opposite directions. isCodirectional accepts only +1.
        /// </summary>
        public static bool isParallel(XYZ a, XYZ b)
        {
            if (a == null || b == null) throw new ArgumentNullException();

            double d = a.DotProduct(b);
            return BrareRio.Utils.Math.isEqual(System.Math.Abs(d), 1.0);
        }

        public static bool isParallel(XYZ a, XYZ b, double tol)
        {
            if (a == null || b == null) throw new ArgumentNullException();

            double d = a.DotProduct(b);
            return BrareRio.Utils.Math.isAlmostEqualTo(System.Math.Abs(d), 1.0, tol);
        }

        public static bool isCodirectional(XYZ a, XYZ b)
        {
            if (a == null || b == null) throw new ArgumentNullException();

            double d = a.DotProduct(b);
            return BrareRio.Utils.Math.isEqual(d, 1.0);
        }

        public static bool isOrthogonal(XYZ a, XYZ b)
        {
            if (a == null || b == null) throw new ArgumentNullException();
            double d = a.DotProduct(b);
            // Orthogonal means the dot product is zero within the isEqual tolerance. This holds
            // whether or not the vectors are normalized, but the tolerance then scales with their
            // lengths.
            return BrareRio.Utils.Math.isEqual(d, 0.0);
        }


        #endregion

        #region rotation around an axis

        public static XYZ rotateVector(XYZ vec, double angle, XYZ axis)
        {
            if (vec == null || axis == null) throw new ArgumentNullException();

            // The rotation follows the right-hand rule about axis, with the angle in radians.
            // OfVector ignores translation, so only the direction of vec changes.
            Transform rotationMatrix = Transform.CreateRotation(axis, angle);
            return rotationMatrix.OfVector(vec);
        }

        #endregion

        #region intersection with a plane

        public static XYZ intersect(Plane plane, XYZ pt, XYZ direction)
        {
            if (plane == null || pt == null || direction == null) throw new ArgumentNullException();

            if (GeometryHelper.isOrthogonal(plane.Normal, direction))
            {
                throw new InvalidOperationException("Direction of line must not be orthogonal to plane normal.");
            }

            // d here is -normal·origin, so -(normal·pt + d) / (normal·direction) is the line
            // parameter where the line meets the plane. A direction orthogonal to the normal is
            // rejected above because the division would be by zero.
            double d = GeometryHelper.distanceToPlane(plane, Autodesk.Revit.DB.XYZ.Zero);
            double l = -(plane.Normal.DotProduct(pt) + d) / plane.Normal.DotProduct(direction);
            XYZ result = pt + l * direction;
            return result;
        }

        #endregion

        #region methods of proximity

        /// <summary>
        /// Half the sum of the cross products of consecutive vertices is the polygon's vector area.
        /// Projecting it on the normalized normal gives the signed area. The unit square
        /// (0,0,0),(1,0,0),(1,1,0),(0,1,0) with normal +Z gives +1. With normal -Z, or with the
        /// reverse winding, it gives -1.
        /// </summary>
        public static double calculateSignedAreaOf3DPlanarPolygon(IList<XYZ> polygon, XYZ normal)
        {
            if (polygon == null)
            {
                throw new ArgumentNullException();
            }

            if (polygon.Count < 2)
            {
                throw new ArgumentException("Polygon must have at least two points.");
            }

            List<XYZ> polygonCopy = new List<XYZ>(polygon);
            // Open and closed input both work. An open list gets its first point appended, so the
            // last edge back to the start is always summed exactly once.
            if (polygonCopy[0].IsAlmostEqualTo(polygonCopy[polygonCopy.Count - 1]))
            {
                // ignore the last point as its the same as the first point. Its a loop
            }
            else
            {
                // its not a loop. Add the first pt again
                polygonCopy.Add(polygonCopy[0]);
            }




            // calculate signed area of polygon
            XYZ crossProduct = new XYZ();
            for (int i = 0; i < polygonCopy.Count - 1; i++)
            {
                crossProduct = crossProduct + polygonCopy[i].CrossProduct(polygonCopy[i + 1]);
            }

            double area = normal.Normalize().DotProduct(crossProduct) * 0.5;

            return area;
        }

        /// <summary>
        /// Centroid of a planar 3D polygon. The polygon is rotated so its normal becomes +Z, the 2D
        /// centroid formula is applied, and the result is rotated back. The input needs at least
        /// three distinct points for a normal and a non-zero area.
        /// </summary>
        public static XYZ calculateCenterOfGravityOfPolygon(this IList<XYZ> polygon)
        {
            if (polygon == null)
                throw new ArgumentNullException();

            if (polygon.Count < 2)
                throw new ArgumentException("Polygon must have at least two points.");

            List<XYZ> polygonCopy = new List<XYZ>(polygon);

            bool isClosed = polygonCopy[0].IsAlmostEqualTo(polygonCopy[polygonCopy.Count - 1]);
            if (!isClosed) // close it if it isnt 
            {
                polygonCopy.Add(polygonCopy[0]);
            }


            XYZ normal = GeometryHelper.calculateSurfaceNormal(polygonCopy);
            // The area is computed with the polygon's own normal, so its sign matches the winding
            // in the rotated frame. The 1/(6A) factor below then gives the right centroid for
            // either winding.
            double signedArea = GeometryHelper.calculateSignedAreaOf3DPlanarPolygon(polygonCopy, normal);

            if (Utils.Math.isZero(signedArea))
                throw new ArgumentException("Polygon has a zero area.");

            // create transformation matrix
            Transform lcs = Transform.Identity;
            // For a normal that is not parallel to Z, rotate about normal × Z by the angle between
            // them. For a normal along -Z that cross product is zero, so a half turn about X is
            // used instead. A normal along +Z keeps the identity.
            if (false == GeometryHelper.isParallel(normal, XYZ.BasisZ))
            {
                lcs = Transform.CreateRotation(normal.CrossProduct(XYZ.BasisZ), normal.AngleTo(XYZ.BasisZ));
            }
            else if (false == GeometryHelper.isCodirectional(normal, XYZ.BasisZ))
            {
                lcs = Transform.CreateRotation(XYZ.BasisX, System.Math.PI);
            }

            List<XYZ> polygonLCOS = new List<XYZ>();
            foreach (XYZ pt in polygonCopy)
            {
                XYZ ptLCS = lcs.OfPoint(pt);
                polygonLCOS.Add(ptLCS);
            }



            double cogX = 0.0;
            double cogY = 0.0;

            for (int i = 0; i < polygonLCOS.Count - 1; i++)
            {
                double xi = polygonLCOS[i].X;
                double yi = polygonLCOS[i].Y;
                double xii = polygonLCOS[i + 1].X;
                double yii = polygonLCOS[i + 1].Y;

                // This is the standard polygon centroid sum. For the unit square
                // (0,0),(1,0),(1,1),(0,1), area 1, both sums give 3, and 3 / 6 = 0.5 for each
                // coordinate.
                cogX += (xi + xii) * (xi * yii - xii * yi);
                cogY += (yi + yii) * (xi * yii - xii * yi);
            }

            cogX /= (6.0 * signedArea);
            cogY /= (6.0 * signedArea);

            // After the rotation all points share one Z, so the first point's Z is the plane's
            // height in the local frame.
            XYZ cog = new XYZ(cogX, cogY, polygonLCOS[0].Z);

            cog = lcs.Inverse.OfPoint(cog);
            return cog; // transform back to plane

        }

        /// <summary>
        /// Outer edges of an element. The outer faces are found first, each face is reduced to its
        /// outer loop, loops that share edges are merged, the loop with the largest extent is
        /// chosen, and repeated edges are dropped from it.
        /// </summary>
        public static IList<Edge> determineOuterEdges(Document doc, Element element, GeometryElement geomElem)
        {
            if (doc == null || element == null) throw new ArgumentNullException();

            List<Edge> result = new List<Edge>();

            IList<Face> outerFaces = GeometryHelper.determineOuterFaces(doc, element, geomElem);
            IList<IList<Edge>> outerEdgeLoops = new List<IList<Edge>>();
            foreach (Face face in outerFaces)
            {
                IList<Edge> outerEdges = GeometryHelper.determineOuterEdges(face);
                if (outerEdges.Count > 0)
                {
                    outerEdgeLoops.Add(outerEdges);
                }
            }

            // determine largest loop
            IList<IList<Edge>> edgeLoop = GeometryHelper.makeEdgeLoops(outerEdgeLoops, doc);
            result = GeometryHelper.removeDuplicatedEdges(GeometryHelper.determineOuterEdgeLoop(edgeLoop), doc);
            return result;
        }

        /// <summary>
        /// Edges count as equal when their stable references match. The first occurrence is kept
        /// and every later duplicate is skipped, so the order of first appearance is preserved.
        /// </summary>
        private static List<Edge> removeDuplicatedEdges(IList<Edge> edgeLoop, Document revitDoc)
        {
            List<Edge> result = new List<Edge>();
            List<int> ignoreList = new List<int>();

            for (int i = 0; i < edgeLoop.Count; i++)
            {
                if (false == ignoreList.Contains(i))
                {
                    for (int j = 0; j < edgeLoop.Count; j++)
                    {
                        if (i != j)
                        {
                            if (GeometryHelper.isEqual(edgeLoop[i], edgeLoop[j], revitDoc))
                            {
                                ignoreList.Add(j);
                            }
                        }
                    }
                    result.Add(edgeLoop[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Each loop is measured by the diagonal of the bounding box of its tessellated points, and
        /// the loop with the largest diagonal wins. On ties the earlier loop stays, because
        /// isGreater is strict.
        /// </summary>
        private static IList<Edge> determineOuterEdgeLoop(IList<IList<Edge>> edgeLoops)
        {
            List<Outline> outlines = new List<Outline>();

            foreach (IList<Edge> edgeLoop in edgeLoops)
            {
                if (edgeLoop.Count > 0)
                {
                    IList<XYZ> firstEdge = edgeLoop[0].Tessellate();
                    Outline outline = new Outline(firstEdge[0], firstEdge[0]);

                    for (int i = 0; i < edgeLoop.Count; i++)
                    {
                        foreach (XYZ pt in edgeLoop[i].Tessellate())
                        {
                            outline.AddPoint(pt);
                        }
                    }
                    outlines.Add(outline);
                }
            }

            double maxDiagonal = double.NegativeInfinity;
            int maxOutlineIndex = -1;

            for (int i = 0; i < outlines.Count; i++)
            {
                double diagonal = outlines[i].GetDiagonalLength();
                if (Utils.Math.isGreater(diagonal, maxDiagonal))
                {
                    maxDiagonal = diagonal;
                    maxOutlineIndex = i;
                }
            }

            if (maxOutlineIndex >= 0 && maxOutlineIndex < edgeLoops.Count)
            {
                return edgeLoops[maxOutlineIndex];
            }
            Debug.rvt_assert(false);
            return null;
        }


        /// <summary>
        /// Loops that share at least one edge, by stable reference, are merged into one list. Each
        /// pass can chain only so far, so merging is repeated nIter times. Merged lists may contain
        /// an edge twice, which is why callers remove duplicates afterwards.
        /// </summary>
        private static IList<IList<Edge>> makeEdgeLoops(IList<IList<Edge>> originalEdges, Document revitDoc, int nIter = 2)
        {
            IList<IList<Edge>> retVal = new List<IList<Edge>>();
            IList<IList<Edge>> worker = originalEdges;
            for (int i = 0; i < nIter; i++)
            {
                retVal = new List<IList<Edge>>();
                for (int j = 0; j < worker.Count; j++)
                {
                    bool isLoopNew = true;

                    foreach (Edge edge in worker[j])
                    {
                        int idxLoop;
                        // Once any edge of this loop is found in an already collected loop, the
                        // whole loop is appended there and the search stops.
                        if (isInEdgeSet(retVal, -1, edge, revitDoc, out idxLoop))
                        {
                            //add these edges to the retVal
                            foreach (Edge e in worker[j])
                            {
                                retVal[idxLoop].Add(e);
                            }
                            isLoopNew = false;
                            break;
                        }
                    }
                    if (isLoopNew)
                    {
                        retVal.Add(worker[j]);
                    }
                }
                worker = retVal;
            }
            return retVal;
        }

        private static bool isInEdgeSet(IList<Edge> edges, Edge tEdge, Document revitDoc)
        {
            foreach (Edge e in edges)
            {
                if (GeometryHelper.isEqual(e, tEdge, revitDoc))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// idxIgnore skips one loop index; -1 skips none. idxLoop is the first loop holding a
        /// matching edge, or -1 when there is none.
        /// </summary>
        private static bool isInEdgeSet(IList<IList<Edge>> edges, int idxIgnore, Edge tEdge, Document revitDoc, out int idxLoop)
        {
            for (int i = 0; i < edges.Count; i++)
            {
                if (i != idxIgnore)
                {
                    foreach (Edge he in edges[i])
                    {
                        if (isEqual(he, tEdge, revitDoc))
                        {
                            idxLoop = i;
                            return true;
                        }
                    }
                }
            }
            idxLoop = -1;
            return false;
        }

        private static bool isEqual(Edge edg01, Edge edg02, Document revitDoc)
        {
            return edg01.Reference.ConvertToStableRepresentation(revitDoc) ==
                    edg02.Reference.ConvertToStableRepresentation(revitDoc);
        }

        /// <summary>
        /// With a single loop, that loop is the outer one. With several loops, as on a face with
        /// openings, the loop whose outline covers the largest area in the face's UV space is taken
        /// as the outer boundary.
        /// </summary>
        public static IList<Edge> determineOuterEdges(Face edgFace)
        {
            List<Edge> result = new List<Edge>();

            EdgeArrayArray edgeLoops = edgFace.EdgeLoops;
            if (edgeLoops.Size <= 0)
            {
                Debug.rvt_assert(false);
                return result;
            }

            if (edgeLoops.Size == 1)
            {
                foreach (Autodesk.Revit.DB.Edge edg in edgeLoops[0])
                {
                    result.Add(edg);
                }
            }
            else
            {
                double maxLoopArea = double.NegativeInfinity;
                EdgeArray maxLoop = null;
                foreach (EdgeArray edgeLoop in edgeLoops)
                {
                    List<XYZ> ptsLoop = new List<XYZ>();
                    System.Collections.Generic.IList<Curve> edgeCurves = new List<Curve>();
                    foreach (Edge edge in edgeLoop)
                    {
                        edgeCurves.Add(edge.AsCurve());
                    }
                    // The curves are made contiguous before tessellation so the collected points
                    // trace the loop in order. Otherwise the polygon area below would not describe
                    // the loop.
                    edgeCurves = CurveGeometryHelper.makeContiguous(edgeCurves);


                    foreach (Curve curve in edgeCurves)
                    {
                        ptsLoop.AddRange(curve.Tessellate());
                    }




                    // perform some kind of validity check
                    List<UV> projectedPoints;
                    // If any point fails to project onto the face, the UV polygon would be
                    // incomplete. Whatever result has been collected so far is returned.
                    if (false == project2face(edgFace, ptsLoop, out projectedPoints))
                    {
                        Debug.rvt_assert(false);
                        return result;
                    }


                    List<XYZ> projectedPointsXYZ = new List<XYZ>();
                    foreach (UV uv in projectedPoints)
                    {
                        projectedPointsXYZ.Add(new XYZ(uv.U, uv.V, 0.0));
                    }
                    // The UV points are laid in the XY plane with normal +Z. The absolute value
                    // makes the comparison independent of the loop's winding.
                    double loopArea = System.Math.Abs(calculateSignedAreaOf3DPlanarPolygon(projectedPointsXYZ, XYZ.BasisZ));
                    if (loopArea > maxLoopArea)
                    {
                        maxLoopArea = loopArea;
                        maxLoop = edgeLoop;
                    }
                }

                foreach (Autodesk.Revit.DB.Edge edg in maxLoop)
                {
                    result.Add(edg);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true only when every point projected. Points that fail are skipped, so on false
        /// the list is shorter than the input and no longer lines up with it index by index.
        /// </summary>
        public static bool project2face(Face tFace, List<XYZ> points, out List<UV> paramPts)
        {
            paramPts = new List<UV>();
            foreach (XYZ pt in points)
            {
                IntersectionResult ir = tFace.Project(pt);
                if (ir != null)
                {
                    paramPts.Add(ir.UVPoint);
                }
            }
            return (paramPts.Count == points.Count);
        }

        /// <summary>
        /// A face counts as outer when it is the nearest face hit by a ray cast from at least one
        /// of the six planes of the element's bounding box in the first 3D view. The view is needed
        /// by ReferenceIntersector.
        /// </summary>
        public static IList<Face> determineOuterFaces(Document doc, Element element, GeometryElement geomElem)
        {
            if (doc == null || element == null) throw new ArgumentNullException();

            FaceCollector collector = new FaceCollector();
            // Faces are taken in instance coordinates so they match the bounding box and the ray
            // casting, which work in model space.
            collector.setConvertFromSymbolToInstanceCoordinates(true);
            IList<GeometryObject> geomObjAll = collector.collectGeometryObjects(geomElem);

            Autodesk.Revit.DB.View3D view = Utils.ViewHelper.getFirstView<Autodesk.Revit.DB.View3D>(doc);
            if (view == null) throw new InvalidOperationException("Failed to determine 3d view.");
            Plane[] boundingPlanes = new Plane[6];
            BoundingBoxXYZ bb = element.get_BoundingBox(view);
            boundingPlanes[0] = new Plane(XYZ.BasisX, bb.Min);
            boundingPlanes[1] = new Plane(XYZ.BasisY, bb.Min);
            boundingPlanes[2] = new Plane(XYZ.BasisZ, bb.Min);

            boundingPlanes[3] = new Plane(XYZ.BasisX, bb.Max);
            boundingPlanes[4] = new Plane(XYZ.BasisY, bb.Max);
            boundingPlanes[5] = new Plane(XYZ.BasisZ, bb.Max);


            List<Face> resultSet = new List<Face>();
            foreach (GeometryObject geomObj in geomObjAll)
            {
                Face face = geomObj as Face;
                Debug.rvt_assert(face != null);
                if (face == null)
                {
                    continue;
                }

                foreach (Plane plane in boundingPlanes)
                {
                    if (isNearestIntersectedFace(doc, view, element, plane, face))
                    {
                        resultSet.Add(face);
                        break;
                    }
                }
            }
            return resultSet;
        }

        private static bool isNearestIntersectedFaceLinear(Document doc, Autodesk.Revit.DB.View3D view, Element element, Plane boundingPlane, PlanarFace face)
        {
            if (face.Reference == null)
            {
                return false;
            }

            // A face whose normal is orthogonal to this bounding plane gives a ray that never
            // meets the plane, so it is not tested against it.
            if (isOrthogonal(boundingPlane.Normal, face.Normal))
            {
                return false;
            }

            XYZ pt = null;
            UV uv = null;
            try
            {
                BoundingBoxUV bbFace = face.GetBoundingBox();
                // The centre of the UV bounding box is used as the sample point. It can fall
                // outside a trimmed or non-convex face, which is checked next.
                double u = bbFace.Min.U + System.Math.Abs(bbFace.Max.U - bbFace.Min.U) * 0.5;
                double v = bbFace.Min.V + System.Math.Abs(bbFace.Max.V - bbFace.Min.V) * 0.5;
                uv = new UV(u, v);
                pt = face.Evaluate(uv);
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to determine center of face.", e);
                pt = face.Origin;
            }

            // If the centre is outside the face, the face origin is tried next. If that also
            // fails, a point is taken from the triangulation.
            if (false == face.IsInside(uv))
            {
                IntersectionResult res = face.Project(face.Origin);
                if (res != null && face.IsInside(res.UVPoint))
                {
                    pt = face.Origin;
                }
                else
                {
                    pt = GeometryHelper.getPointOnFace(face);
                }
            }


            if (liesInPlane(boundingPlane, pt))
            {
                return true;
            }

            // The sample point is projected along the face normal onto the bounding plane. The ray
            // then starts on the plane and points back at the sample point, so the first face hit
            // is the one seen from that side.
            XYZ dirTemp = intersect(boundingPlane, pt, face.Normal);
            XYZ dir = (pt - dirTemp).Normalize();
            Debug.rvt_assert(false == dir.IsZeroLength());
            Autodesk.Revit.DB.ReferenceIntersector refIntersector = new Autodesk.Revit.DB.ReferenceIntersector(element.Id, FindReferenceTarget.Face, view);
            IList<ReferenceWithContext> refWithConts = refIntersector.Find(dirTemp, dir);
            double minDist = double.PositiveInfinity;
            List<Reference> refWithMinDist = new List<Reference>();
            foreach (ReferenceWithContext refWithCont in refWithConts)
            {
                // All hits at the smallest distance are kept, within tolerance, so faces that
                // touch at the same spot can all qualify.
                double dist = System.Math.Abs(refWithCont.Proximity);
                if (BrareRio.Utils.Math.isLess(dist, minDist))
                {
                    minDist = dist;
                    refWithMinDist.Clear();
                    refWithMinDist.Add(refWithCont.GetReference());
                }
                else if (BrareRio.Utils.Math.isEqual(dist, minDist))
                {
                    refWithMinDist.Add(refWithCont.GetReference());
                }
            }

            string faceRef = face.Reference.ConvertToStableRepresentation(doc);
            foreach (Reference r in refWithMinDist)
            {
                // Stable representations of hit references can carry extra text, so a containment
                // test is used here rather than equality.
                if (r.ConvertToStableRepresentation(doc).Contains(faceRef))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool isNearestIntersectedFaceNonLinear(Document doc, Autodesk.Revit.DB.View3D view, Element element, Plane boundingPlane, Face face)
        {
            if (face.Reference == null)
            {
                return false;
            }


            UV uv = null;
            try
            {
                BoundingBoxUV bbFace = face.GetBoundingBox();
                double u = bbFace.Min.U + System.Math.Abs(bbFace.Max.U - bbFace.Min.U) * 0.5;
                double v = bbFace.Min.V + System.Math.Abs(bbFace.Max.V - bbFace.Min.V) * 0.5;
                uv = new UV(u, v);
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to determine center of face.", e);
                uv = new UV();
            }

            XYZ pt;
            if (false == face.IsInside(uv))
            {
                if (face.IsInside(UV.Zero))
                {
                    pt = face.Evaluate(UV.Zero);
                }
                else
                {
                    pt = GeometryHelper.getPointOnFace(face);
                }
            }
            else
            {
                pt = face.Evaluate(uv);
            }

            // Curved faces have no single normal. The normal at the UV centre is used for both the
            // orthogonality test and the ray direction.
            XYZ faceNormal = face.ComputeNormal(uv);
            if (isOrthogonal(boundingPlane.Normal, faceNormal))
            {
                return false;
            }
            if (liesInPlane(boundingPlane, pt))
            {
                return true;
            }

            XYZ dirTemp = intersect(boundingPlane, pt, faceNormal);
            XYZ dir = (pt - dirTemp).Normalize();
            Debug.rvt_assert(false == dir.IsZeroLength());
            Autodesk.Revit.DB.ReferenceIntersector refIntersector = new Autodesk.Revit.DB.ReferenceIntersector(element.Id, FindReferenceTarget.Face, view);
            IList<ReferenceWithContext> refWithConts = refIntersector.Find(dirTemp, dir);
            double minDist = double.PositiveInfinity;
            List<Reference> refWithMinDist = new List<Reference>();
            foreach (ReferenceWithContext refWithCont in refWithConts)
            {
                double dist = System.Math.Abs(refWithCont.Proximity);
                if (BrareRio.Utils.Math.isLess(dist, minDist))
                {
                    minDist = dist;
                    refWithMinDist.Clear();
                    refWithMinDist.Add(refWithCont.GetReference());
                }
                else if (BrareRio.Utils.Math.isEqual(dist, minDist))
                {
                    refWithMinDist.Add(refWithCont.GetReference());
                }
            }

            string faceRef = face.Reference.ConvertToStableRepresentation(doc);
            foreach (Reference r in refWithMinDist)
            {
                if (r.ConvertToStableRepresentation(doc).Contains(faceRef))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The face is dispatched on its exact runtime type. Planar faces use their constant
        /// normal. Ruled, cylindrical and Hermite faces sample a normal. Any other face type
        /// returns false and is never counted as outer.
        /// </summary>
        public static bool isNearestIntersectedFace(Document doc, Autodesk.Revit.DB.View3D view, Element element, Plane boundingPlane, Face face)
        {
            if (face.GetType() == typeof(PlanarFace))
            {
                return GeometryHelper.isNearestIntersectedFaceLinear(doc, view, element, boundingPlane, ((PlanarFace)face));
            }
            else if (face.GetType() == typeof(RuledFace) || face.GetType() == typeof(CylindricalFace) || face.GetType() == typeof(HermiteFace))
            {
                return GeometryHelper.isNearestIntersectedFaceNonLinear(doc, view, element, boundingPlane, face);
            }
            else
            {
                Debug.rvt_assert(false);
            }
            return false;
        }



        public static XYZ getPointOnFace(Face tFace, double LoD = 0.1)
        {
            UV uv = GeometryHelper.getParametricPointOnFace(tFace, LoD);
            if (uv != null)
            {
                return tFace.Evaluate(uv);
            }
            return null;
        }

        /// <summary>
        /// The face is triangulated at level of detail LoD. The first triangle centroid that
        /// projects back inside the face is returned. The result is null if none does.
        /// </summary>
        public static UV getParametricPointOnFace(Face tFace, double LoD = 0.1)
        {
            Mesh mesh = tFace.Triangulate(LoD);

            int nTri = mesh.NumTriangles;
            if (nTri > 0)
            {
                for (int i = 0; i < nTri; i++)
                {
                    MeshTriangle mt = mesh.get_Triangle(i);
                    IList<XYZ> pts = new List<XYZ>()
                    {
                        mt.get_Vertex(0),
                        mt.get_Vertex(1),
                        mt.get_Vertex(2)
                    };
                    XYZ cog = GeometryHelper.calculateCenterOfGravityOfPolygon(pts);
                    IntersectionResult res = tFace.Project(cog);
                    if (res != null && res.UVPoint != null && tFace.IsInside(res.UVPoint))
                    {
                        return res.UVPoint;
                    }
                }
            }

            Debug.rvt_assert(false, "Not any Point on the face was found!");
            return null;
        }
        #endregion


        public static UV calculateFaceCoG(Face tFace)
        {
            BoundingBoxUV bb = tFace.GetBoundingBox();
            double u = bb.Min.U + System.Math.Abs(bb.Max.U - bb.Min.U) * 0.5;
            double v = bb.Min.V + System.Math.Abs(bb.Max.V - bb.Min.V) * 0.5;

            return new UV(u, v);
        }


        /// <summary>
        /// Newell's method: the summed terms are twice the polygon's vector area, normalized. For
        /// the square (0,0,0),(1,0,0),(1,1,0),(0,1,0) it gives (0,0,1). The list is treated as
        /// cyclic through the modulo, so a repeated closing point adds only a zero term.
        /// </summary>
        public static XYZ calculateSurfaceNormal(this IList<XYZ> points)
        {
            if (points == null)
            {
                throw new ArgumentNullException();
            }

            IList<XYZ> pts = points;
            int count = pts.Count;
            Debug.rvt_assert(count > 2);

            if (count <= 2)
            {
                throw new ArgumentException("Polygon must have at least three points");
            }

            // Beyond 100 points only three non-collinear points are used. Their winding decides
            // the sign of the normal. If all points are collinear, the zero vector is returned
            // instead of throwing.
            if (count > 100)
            {
                // the normal can be computed from the first three non-collinear points of the set
                Tuple<XYZ, XYZ, XYZ> tuple = CurveGeometryHelper.
                    findThreeNoncollinearPoints(pts);
                if (tuple == null)
                {
                    return XYZ.Zero;
                }
                pts = new List<XYZ>()
                {
                  tuple.Item1,
                  tuple.Item2,
                  tuple.Item3
                };
                count = pts.Count;
            }

            double nx = 0.0;
            double ny = 0.0;
            double nz = 0.0;
            for (int index = 0; index < count; ++index)
            {
                XYZ current = pts[index];
                XYZ next = pts[(index + 1) % count];
                nx += (current.Y - next.Y) * (current.Z + next.Z);
                ny += (current.Z - next.Z) * (current.X + next.X);
                nz += (current.X - next.X) * (current.Y + next.Y);
            }
            return new XYZ(nx, ny, nz).Normalize();
        }


        public static Autodesk.Revit.DB.CurveArray determineLargestAreaLoop(Autodesk.Revit.DB.CurveArrArray loops)
        {
            if (loops == null) throw new ArgumentNullException();
            if (loops.IsEmpty) throw new ArgumentException();

            if (loops.Size == 1)
            {
                return loops[0];
            }

            double maxArea = double.NegativeInfinity;
            Autodesk.Revit.DB.CurveArray result = null;
            foreach (CurveArray loop in loops)
            {
                List<XYZ> loopPts = new List<XYZ>();
                foreach (Curve c in loop)
                {
                    if (false == c.IsBound)
                    {
                        throw new InvalidOperationException("Unbound curve found.");
                    }

                    IList<XYZ> crvPts = c.Tessellate();
                    // The last tessellated point of each curve is dropped because it repeats the
                    // start of the next curve in the loop.
                    for (int i = 0; i < crvPts.Count - 1; i++)
                    {
                        loopPts.Add(crvPts[i]);
                    }
                }

                XYZ normal = GeometryHelper.calculateSurfaceNormal(loopPts);
                double area = System.Math.Abs(
                    GeometryHelper.calculateSignedAreaOf3DPlanarPolygon(loopPts, normal));

                if (area > maxArea)
                {
                    result = loop;
                    maxArea = area;
                }
            }

            Debug.rvt_assert(false == (result == null));
            return result;
        }

        #region GeometryElement helper methods
        public static int getPrimitiveCount(GeometryElement geometry)
        {
            if (geometry == null)
                throw new ArgumentNullException();

            int n = 0;
            foreach (GeometryObject geomObj in geometry)
            {
                Debug.rvt_assert(geomObj != null);
                n++;
            }
            return n;
        }

        /// <summary>
        /// Returns the single GeometryInstance only when the geometry holds exactly one object and
        /// that object is an instance. Otherwise it returns null.
        /// </summary>
        public static GeometryInstance getStandaloneGeometryInstance(GeometryElement geometry)
        {
            if (geometry == null)
                throw new ArgumentNullException();

            if (false == isStandaloneGeometry(geometry))
            {
                return null;
            }

            return getGeometryObjectAt(geometry, 0) as GeometryInstance;
        }

        private static bool isStandaloneGeometry(GeometryElement geometry)
        {
            if (geometry == null)
                throw new ArgumentNullException();

            if (getPrimitiveCount(geometry) != 1)
            {
                return false;
            }

            return getGeometryObjectAt(geometry, 0) is GeometryInstance;
        }

        /// <summary>
        /// GeometryElement offers only enumeration here, so object n is reached by walking the
        /// sequence. The range check walks it once more through getPrimitiveCount.
        /// </summary>
        private static GeometryObject getGeometryObjectAt(GeometryElement geometry, int n)
        {
            if (geometry == null)
                throw new ArgumentNullException();

            if (n < 0 || n >= getPrimitiveCount(geometry))
            {
                throw new ArgumentOutOfRangeException();
            }

            int pos = 0;
            foreach (GeometryObject geomObj in geometry)
            {
                if (pos == n)
                {
                    return geomObj;
                }
                pos++;

            }
            throw new ArgumentOutOfRangeException();
        }
        #endregion
    }
}
