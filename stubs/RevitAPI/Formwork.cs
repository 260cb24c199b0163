// Stand-in for the host's API (Revit 2014 era), not the real product: the geometry that the
// formwork areas need, with real math.
// - An <extrusion> may have holes through it, each given as <hole><point>x y</point>...</hole>
//   inside the extrusion: its bottom and top faces get an inner edge loop per hole, and each hole
//   adds side faces (normals into the hole), numbered after the outer sides, and edges numbered
//   after the outer ones, in the order of the outer ones. A <box> has no holes.
// - A FamilyInstance's <location> may have a tilt (radians), a turn about its own X axis before
//   its rotation about Z, as a sloped beam has.
// - Each edge knows its two faces. Faces give their derivatives; a planar face is intersected
//   with a line, and two lines with each other (two equal circles are Equal). Other faces and
//   curves throw NotSupportedException("not in the stand-in").
// - GeometryCreationUtilities.CreateBlendGeometry joins a polygon loop to a translated copy of it
//   (a prism); other blends are not handled.
// - Outline scales about its centre and tests overlap with another outline.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    internal partial class Shape
    {
        private readonly List<List<XYZ>> m_holes = new List<List<XYZ>>();

        public Shape withHoles(IEnumerable<List<XYZ>> holes)
        {
            foreach (List<XYZ> hole in holes)
            {
                if (hole.Count < 3)
                    throw new FormatException("A hole needs three points.");
                // Clockwise, so that the side normals point into the hole, out of the solid.
                if (Polygon.signedArea(hole) > 0)
                    hole.Reverse();
                m_holes.Add(hole);
            }
            return this;
        }

        private IEnumerable<System.Xml.Linq.XElement> writeHoles()
        {
            return m_holes.Select(h => new System.Xml.Linq.XElement("hole",
                h.Select(p => new System.Xml.Linq.XElement("point", ModelFile.format(p.X) + " " + ModelFile.format(p.Y)))));
        }

        /// <summary>Cuts the holes through the prism whose bottom and top faces are the solid's first two.</summary>
        private void addHoles(Solid solid, Transform t, Func<int, Reference> faceRef, Func<int, Reference> edgeRef, out int faces, out int edgeCount)
        {
            faces = 0;
            edgeCount = 0;
            foreach (List<XYZ> hole in m_holes)
            {
                int n = hole.Count;
                List<XYZ> low = hole.Select(p => t.OfPoint(new XYZ(p.X, p.Y, m_bottom))).ToList();
                List<XYZ> high = hole.Select(p => t.OfPoint(new XYZ(p.X, p.Y, m_top))).ToList();
                Edge[] edges = new Edge[3 * n];
                for (int i = 0; i < n; i++)
                {
                    edges[i] = new Edge(Line.CreateBound(low[i], low[(i + 1) % n]), edgeRef(edgeCount + i));
                    edges[n + i] = new Edge(Line.CreateBound(high[i], high[(i + 1) % n]), edgeRef(edgeCount + n + i));
                    edges[2 * n + i] = new Edge(Line.CreateBound(low[i], high[i]), edgeRef(edgeCount + 2 * n + i));
                }
                ((PlanarFace)solid.Faces[0]).addHole(low.AsEnumerable().Reverse().ToList(), edges.Take(n).Reverse());
                ((PlanarFace)solid.Faces[1]).addHole(high, edges.Skip(n).Take(n));
                for (int i = 0; i < n; i++)
                {
                    int j = (i + 1) % n;
                    XYZ along = (low[j] - low[i]).Normalize();
                    solid.add(new PlanarFace(low[i], along.CrossProduct(t.BasisZ).Normalize(), along, new List<XYZ> { low[i], low[j], high[j], high[i] },
                        new[] { edges[i], edges[2 * n + j], edges[n + i], edges[2 * n + i] }, faceRef(faces + i)));
                }
                foreach (Edge e in edges)
                    solid.Edges.Append(e);
                solid.Volume += Polygon.signedArea(hole) * (m_top - m_bottom);
                faces += n;
                edgeCount += 3 * n;
            }
        }
    }

    public partial class FamilyInstance
    {
        /// <summary>The slope of a sloped beam: a turn about the instance's own X axis, from the location's "tilt" (radians).</summary>
        internal double m_tilt;
    }

    public partial class Edge
    {
        internal readonly List<Face> m_faces = new List<Face>();

        /// <summary>One of the two faces that meet at the edge.</summary>
        public Face GetFace(int index) { return m_faces[index]; }
    }

    public abstract partial class Face
    {
        /// <summary>Origin: the point; BasisX, BasisY: the derivatives along u and v; BasisZ: the normal.</summary>
        public Transform ComputeDerivatives(UV point)
        {
            Transform t = Transform.Identity;
            t.Origin = Evaluate(point);
            t.BasisZ = ComputeNormal(point);
            PlanarFace planar = this as PlanarFace;
            CylindricalFace cylinder = this as CylindricalFace;
            if (planar != null)
            {
                t.BasisX = planar.XVector;
                t.BasisY = planar.YVector;
            }
            else if (cylinder != null)
            {
                t.BasisX = cylinder.Axis.CrossProduct(t.BasisZ) * cylinder.Radius;
                t.BasisY = cylinder.Axis;
            }
            else
                throw Curve.notSupported();
            return t;
        }

        public SetComparisonResult Intersect(Curve curve)
        {
            IntersectionResultArray results;
            return Intersect(curve, out results);
        }

        /// <summary>Where a line meets a planar face: Overlap with the point, Subset when it lies in the face, else Disjoint.</summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
        {
            results = null;
            PlanarFace face = this as PlanarFace;
            Line line = curve as Line;
            if (face == null || line == null)
                throw Curve.notSupported();
            double along = line.Direction.DotProduct(face.Normal);
            double start = (line.Origin - face.Origin).DotProduct(face.Normal);
            if (Math.Abs(along) < 1e-9)
            {
                if (Math.Abs(start) < 1e-9 && (IsInside(face.project(line.GetEndPoint(0))) || IsInside(face.project(line.GetEndPoint(1)))))
                    return SetComparisonResult.Subset;
                return SetComparisonResult.Disjoint;
            }
            double parameter = -start / along;
            if (parameter < line.GetEndParameter(0) - 1e-9 || parameter > line.GetEndParameter(1) + 1e-9)
                return SetComparisonResult.Disjoint;
            IntersectionResult hit = Project(line.Evaluate(parameter, false));
            if (hit == null)
                return SetComparisonResult.Disjoint;
            hit.Parameter = parameter;
            results = new IntersectionResultArray();
            results.Append(hit);
            return SetComparisonResult.Overlap;
        }
    }

    public partial class PlanarFace
    {
        private readonly List<List<UV>> m_holes = new List<List<UV>>();

        internal UV project(XYZ point) { return toUV(point); }

        /// <summary>Adds an inner edge loop: the face does not cover the polygon's inside.</summary>
        internal void addHole(IList<XYZ> polygon, IEnumerable<Edge> loop)
        {
            EdgeArray edges = new EdgeArray();
            foreach (Edge e in loop)
            {
                edges.Append(e);
                e.m_faces.Add(this);
            }
            EdgeLoops.Append(edges);
            m_holes.Add(polygon.Select(toUV).ToList());
        }

        private static double area(List<UV> polygon)
        {
            double a = 0;
            for (int i = 0; i < polygon.Count; i++)
                a += polygon[i].U * polygon[(i + 1) % polygon.Count].V - polygon[(i + 1) % polygon.Count].U * polygon[i].V;
            return Math.Abs(a) / 2;
        }
    }

    public abstract partial class Curve
    {
        /// <summary>
        /// Where two lines meet: Overlap with the points (U the parameter on this line, V on the
        /// other), Equal, Subset (this one lies within the other), Superset, or Disjoint.
        /// </summary>
        internal SetComparisonResult intersect(Curve curve, out IntersectionResultArray results)
        {
            results = new IntersectionResultArray();
            Line a = this as Line, b = curve as Line;
            Arc c = this as Arc, d = curve as Arc;
            if (c != null && d != null && c.Center.IsAlmostEqualTo(d.Center) && Math.Abs(c.Radius - d.Radius) < 1e-9 && c.Normal.CrossProduct(d.Normal).IsZeroLength())
                return SetComparisonResult.Equal;
            if (a == null || b == null)
                throw notSupported();
            const double tol = 1e-9;
            double a0 = a.GetEndParameter(0), a1 = a.GetEndParameter(1), b0 = b.GetEndParameter(0), b1 = b.GetEndParameter(1);
            XYZ w = b.Origin - a.Origin, n = a.Direction.CrossProduct(b.Direction);
            if (n.GetLength() < tol)
            {
                if (w.CrossProduct(a.Direction).GetLength() > tol)
                    return SetComparisonResult.Disjoint;
                double s0 = (b.GetEndPoint(0) - a.Origin).DotProduct(a.Direction), s1 = (b.GetEndPoint(1) - a.Origin).DotProduct(a.Direction);
                double low = Math.Min(s0, s1), high = Math.Max(s0, s1);
                if (high < a0 - tol || low > a1 + tol)
                    return SetComparisonResult.Disjoint;
                bool aInB = low <= a0 + tol && high >= a1 - tol, bInA = low >= a0 - tol && high <= a1 + tol;
                if (aInB && bInA)
                    return SetComparisonResult.Equal;
                if (aInB)
                    return SetComparisonResult.Subset;
                if (bInA)
                    return SetComparisonResult.Superset;
                foreach (double s in new[] { Math.Max(low, a0), Math.Min(high, a1) }.Distinct())
                    results.Append(new IntersectionResult { XYZPoint = a.Evaluate(s, false), UVPoint = new UV(s, (a.Evaluate(s, false) - b.Origin).DotProduct(b.Direction)), Parameter = s });
                return SetComparisonResult.Overlap;
            }
            if (Math.Abs(w.DotProduct(n.Normalize())) > tol)
                return SetComparisonResult.Disjoint;
            double sa = w.CrossProduct(b.Direction).DotProduct(n) / n.DotProduct(n);
            double sb = w.CrossProduct(a.Direction).DotProduct(n) / n.DotProduct(n);
            if (sa < a0 - tol || sa > a1 + tol || sb < b0 - tol || sb > b1 + tol)
                return SetComparisonResult.Disjoint;
            results.Append(new IntersectionResult { XYZPoint = a.Evaluate(sa, false), UVPoint = new UV(sa, sb), Parameter = sa });
            return SetComparisonResult.Overlap;
        }
    }

    public partial class VertexPair
    {
        public VertexPair(int top, int bottom)
        {
            Top = top;
            Bottom = bottom;
        }

        public int Top { get; private set; }
        public int Bottom { get; private set; }
    }

    public static partial class GeometryCreationUtilities
    {
        /// <summary>
        /// The solid between a polygon loop (the bottom) and a translated copy of it (the top);
        /// each pair names a vertex of the top and the vertex of the bottom it joins.
        /// </summary>
        public static Solid CreateBlendGeometry(CurveLoop profileLoop, CurveLoop targetLoop, ICollection<VertexPair> vertexPairs)
        {
            List<XYZ> bottom = profileLoop.Select(c => c.GetEndPoint(0)).ToList();
            List<XYZ> top = targetLoop.Select(c => c.GetEndPoint(0)).ToList();
            if (profileLoop.Any(c => !(c is Line)) || bottom.Count != top.Count || vertexPairs.Count != bottom.Count)
                throw new Exceptions.ArgumentException("The loops are not two polygons of the same number of vertices.");
            XYZ[] above = new XYZ[bottom.Count];
            foreach (VertexPair pair in vertexPairs)
                above[pair.Bottom] = top[pair.Top];
            XYZ shift = above[0] - bottom[0];
            if (above.Where((p, i) => !(p - bottom[i]).IsAlmostEqualTo(shift, 1e-9)).Any())
                throw new Exceptions.ArgumentException("The target loop is not a translated copy of the profile loop.");
            XYZ normal = surfaceNormal(bottom);
            if (normal.DotProduct(shift) > 0)
            {
                bottom.Reverse();
                Array.Reverse(above);
            }
            normal = surfaceNormal(bottom);
            int n = bottom.Count;
            Solid solid = new Solid();
            solid.add(new PlanarFace(bottom[0], normal, bottom[1] - bottom[0], bottom, new Edge[0], null));
            solid.add(new PlanarFace(above[0], -normal, above[1] - above[0], above.Reverse().ToList(), new Edge[0], null));
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                XYZ along = (bottom[j] - bottom[i]).Normalize();
                solid.add(new PlanarFace(bottom[i], along.CrossProduct(shift).Normalize(), along, new List<XYZ> { bottom[i], bottom[j], above[j], above[i] }, new Edge[0], null));
            }
            solid.Volume = ((PlanarFace)solid.Faces[0]).Area * Math.Abs(shift.DotProduct(normal));
            return solid;
        }

        private static XYZ surfaceNormal(List<XYZ> polygon)
        {
            XYZ sum = XYZ.Zero;
            for (int i = 0; i < polygon.Count; i++)
                sum += polygon[i].CrossProduct(polygon[(i + 1) % polygon.Count]);
            return sum.Normalize();
        }
    }

    public partial class Outline
    {
        public bool IsScaleValid(double scale) { return scale > 0; }

        /// <summary>Scales the box about its centre.</summary>
        public void Scale(double scale)
        {
            XYZ center = (MinimumPoint + MaximumPoint) / 2;
            MinimumPoint = center + (MinimumPoint - center) * scale;
            MaximumPoint = center + (MaximumPoint - center) * scale;
        }

        /// <summary>True when the two boxes overlap or are no farther apart than the tolerance.</summary>
        public bool Intersects(Outline other, double tolerance)
        {
            for (int i = 0; i < 3; i++)
                if (MinimumPoint[i] > other.MaximumPoint[i] + tolerance || other.MinimumPoint[i] > MaximumPoint[i] + tolerance)
                    return false;
            return true;
        }
    }
}
