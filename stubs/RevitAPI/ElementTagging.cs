// Stand-in for the host's API (Revit 2014 era), not the real product: what tagging elements in
// views needs. Tags with a type, a leader, an orientation and a head position, created in a view;
// elements hidden in a view (categories: Visibility.cs); isometric 3D views; element references of a ray
// cast (see Dimensioning.cs); extrusions and Boolean intersection and difference.
// Only part of the host's geometry is handled:
// - an extrusion's profile is one convex polygon of lines, and the direction is normal to it;
// - Boolean operations work on extrusions and their results only, and only when both run along
//   the same direction over the same span from the same plane (as extrusions of profiles in one
//   plane by one distance do); a result is kept as a set of convex prisms.
// In the model file a tag is
//   <element id="40" class="IndependentTag" category="OST_WallTags" type="31" tagged="20" view="5"
//            head="10 -2 0" leader="true" orientation="Horizontal"/>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum TagMode { TM_ADDBY_CATEGORY, TM_ADDBY_MULTICATEGORY, TM_ADDBY_MATERIAL }
    public enum TagOrientation { Horizontal, Vertical }
    public enum ElementReferenceType { REFERENCE_TYPE_NONE, REFERENCE_TYPE_LINEAR, REFERENCE_TYPE_SURFACE }
    public enum BooleanOperationsType { Union, Difference, Intersect }

    public partial class Element
    {
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;

        public bool IsHidden(View view) { return view.m_hidden.Contains(Id); }
        public bool CanBeHidden(View view) { return Category != null && !(this is View) && !(this is ElementType); }
    }

    public partial class View
    {
        public void HideElements(ICollection<ElementId> elementIds) { setHidden(elementIds, true); }
        public void UnhideElements(ICollection<ElementId> elementIds) { setHidden(elementIds, false); }

        private void setHidden(ICollection<ElementId> elementIds, bool hidden)
        {
            foreach (ElementId id in elementIds)
            {
                if (m_hidden.Contains(id) == hidden)
                    continue;
                Document.change(this, () => { if (hidden) m_hidden.Remove(id); else m_hidden.Add(id); });
                if (hidden) m_hidden.Add(id); else m_hidden.Remove(id);
            }
        }

        /// <summary>Whether the view shows the element: neither it nor its category is hidden.</summary>
        internal bool shows(Element element)
        {
            return !m_hidden.Contains(element.Id) && (element.Category == null || !m_hiddenCategories.Contains(element.Category.Id));
        }
    }

    public partial class View3D
    {
        /// <summary>Adds an isometric 3D view of the 3D view family type in the open transaction.</summary>
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            ViewFamilyType type = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            if (type == null || type.ViewFamily != ViewFamily.ThreeDimensional)
                throw new Exceptions.ArgumentException("The type is not a 3D view family type.");
            View3D view = new View3D { ViewType = ViewType.ThreeD, ViewDirection = new XYZ(-1, 1, 1).Normalize(), UpDirection = new XYZ(1, -1, 2).Normalize() };
            view.setTypeId(viewFamilyTypeId);
            return document.addElement(view, BuiltInCategory.OST_Views, "{3D} " + (document.elements.OfType<View3D>().Count() + 1));
        }
    }

    public partial class Reference
    {
        public ElementReferenceType ElementReferenceType
        {
            get { return m_kind == Kind.Face ? ElementReferenceType.REFERENCE_TYPE_SURFACE : m_kind == Kind.Edge ? ElementReferenceType.REFERENCE_TYPE_LINEAR : ElementReferenceType.REFERENCE_TYPE_NONE; }
        }
    }

    public partial class IndependentTag
    {
        public bool HasLeader { get; set; }
        public TagOrientation TagOrientation { get; set; }
        public XYZ TagHeadPosition { get; set; }

        /// <summary>A tag is named after its type.</summary>
        public override string Name
        {
            get { Element type = Document == null ? null : Document.GetElement(GetTypeId()); return type != null ? type.Name : base.Name; }
        }

        internal override void readXml(XElement xml)
        {
            TaggedLocalElementId = new ElementId((int)ModelFile.number(xml, "tagged", -1));
            OwnerViewId = new ElementId((int)ModelFile.number(xml, "view", -1));
            TagHeadPosition = xml.Attribute("head") == null ? null : ModelFile.point(xml, "head");
            HasLeader = (string)xml.Attribute("leader") == "true";
            TagOrientation orientation;
            Enum.TryParse((string)xml.Attribute("orientation") ?? "", out orientation);
            TagOrientation = orientation;
        }

        internal override void writeXml(XElement xml)
        {
            xml.SetAttributeValue("tagged", TaggedLocalElementId);
            xml.SetAttributeValue("view", OwnerViewId);
            if (TagHeadPosition != null)
                xml.SetAttributeValue("head", ModelFile.format(TagHeadPosition));
            xml.SetAttributeValue("leader", HasLeader ? "true" : "false");
            xml.SetAttributeValue("orientation", TagOrientation);
        }
    }

    public partial class Solid
    {
        /// <summary>For an extrusion or a Boolean result: convex polygons in the frame's XY plane, extruded along its Z.</summary>
        internal Transform m_frame;
        internal double m_height;
        internal List<List<XYZ>> m_polygons;

        internal static Solid prisms(Transform frame, double height, List<List<XYZ>> polygons)
        {
            Solid solid = new Solid { m_frame = frame, m_height = height, m_polygons = polygons };
            int face = 0, edge = 0;
            foreach (List<XYZ> polygon in polygons)
            {
                Solid piece = Shape.extrusion(polygon.ToList(), 0, height).build(frame, null, ref face, ref edge);
                foreach (Face f in piece.Faces) solid.add(f);
                foreach (Edge e in piece.Edges) solid.Edges.Append(e);
                solid.Volume += piece.Volume;
            }
            return solid;
        }

        public XYZ ComputeCentroid()
        {
            if (m_polygons == null || Volume <= 0)
                throw Curve.notSupported();
            double area = 0, x = 0, y = 0;
            foreach (List<XYZ> p in m_polygons)
            {
                double a = Polygon.area(p);
                XYZ c = Polygon.centroid(p);
                area += a; x += a * c.X; y += a * c.Y;
            }
            return m_frame.OfPoint(new XYZ(x / area, y / area, m_height / 2));
        }
    }

    public static partial class GeometryCreationUtilities
    {
        public static Solid CreateExtrudedGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
        {
            if (profileLoops == null || profileLoops.Count != 1 || extrusionDist <= 0 || extrusionDir.IsZeroLength())
                throw Curve.notSupported();
            List<XYZ> points = profileLoops[0].Select(c => c.GetEndPoint(0)).ToList();
            XYZ z = extrusionDir.Normalize();
            Transform frame = Transform.Identity;
            frame.Origin = points[0];
            frame.BasisZ = z;
            frame.BasisX = (points[1] - points[0]).Normalize();
            frame.BasisY = z.CrossProduct(frame.BasisX);
            List<XYZ> profile = points.Select(p => Polygon.inFrame(frame, p)).ToList();
            if (profile.Count < 3 || profile.Any(p => Math.Abs(p.Z) > 1e-9) || Math.Abs(frame.BasisX.DotProduct(z)) > 1e-9 || !Polygon.isConvex(profile))
                throw Curve.notSupported();
            return Solid.prisms(frame, extrusionDist, new List<List<XYZ>> { Polygon.counterClockwise(profile) });
        }
    }

    public static partial class BooleanOperationsUtils
    {
        public static Solid ExecuteBooleanOperation(Solid solid0, Solid solid1, BooleanOperationsType booleanType)
        {
            if (solid0.m_polygons == null || solid1.m_polygons == null || booleanType == BooleanOperationsType.Union)
                throw Curve.notSupported();
            Transform frame = solid0.m_frame;
            XYZ offset = solid1.m_frame.Origin - frame.Origin;
            if (!solid1.m_frame.BasisZ.IsAlmostEqualTo(frame.BasisZ) || Math.Abs(offset.DotProduct(frame.BasisZ)) > 1e-9 || Math.Abs(solid0.m_height - solid1.m_height) > 1e-9)
                throw Curve.notSupported();
            List<List<XYZ>> others = solid1.m_polygons.Select(p => p.Select(q => Polygon.inFrame(frame, solid1.m_frame.OfPoint(q))).ToList()).ToList();
            List<List<XYZ>> result;
            if (booleanType == BooleanOperationsType.Intersect)
            {
                result = solid0.m_polygons.SelectMany(a => others.Select(b => Polygon.clip(a, b))).ToList();
            }
            else
            {
                result = solid0.m_polygons;
                foreach (List<XYZ> b in others)
                    result = result.SelectMany(a => Polygon.subtract(a, b)).ToList();
            }
            return Solid.prisms(frame, solid0.m_height, result.Where(p => p.Count >= 3 && Polygon.area(p) > 1e-9).ToList());
        }
    }

    /// <summary>Polygons in a plane (Z = 0): the area of any simple one; clipping and subtracting of convex, counter-clockwise ones.</summary>
    internal static class Polygon
    {
        public static XYZ inFrame(Transform frame, XYZ p)
        {
            XYZ d = p - frame.Origin;
            return new XYZ(d.DotProduct(frame.BasisX), d.DotProduct(frame.BasisY), d.DotProduct(frame.BasisZ));
        }

        public static double signedArea(List<XYZ> p)
        {
            double a = 0;
            for (int i = 0; i < p.Count; i++)
                a += p[i].X * p[(i + 1) % p.Count].Y - p[(i + 1) % p.Count].X * p[i].Y;
            return a / 2;
        }

        public static double area(List<XYZ> p) { return Math.Abs(signedArea(p)); }

        public static XYZ centroid(List<XYZ> p)
        {
            double a = signedArea(p), x = 0, y = 0;
            for (int i = 0; i < p.Count; i++)
            {
                XYZ s = p[i], t = p[(i + 1) % p.Count];
                double c = s.X * t.Y - t.X * s.Y;
                x += (s.X + t.X) * c;
                y += (s.Y + t.Y) * c;
            }
            return new XYZ(x / (6 * a), y / (6 * a), 0);
        }

        public static List<XYZ> counterClockwise(List<XYZ> p)
        {
            List<XYZ> r = p.Select(q => new XYZ(q.X, q.Y, 0)).ToList();
            if (signedArea(r) < 0)
                r.Reverse();
            return r;
        }

        public static bool isConvex(List<XYZ> p)
        {
            int sign = 0;
            for (int i = 0; i < p.Count; i++)
            {
                XYZ a = p[i], b = p[(i + 1) % p.Count], c = p[(i + 2) % p.Count];
                double cross = (b.X - a.X) * (c.Y - b.Y) - (b.Y - a.Y) * (c.X - b.X);
                if (Math.Abs(cross) < 1e-12)
                    continue;
                if (sign != 0 && Math.Sign(cross) != sign)
                    return false;
                sign = Math.Sign(cross);
            }
            return sign != 0;
        }

        /// <summary>The part of the polygon left of the line from a to b (right of it when outside is set).</summary>
        private static List<XYZ> halfPlane(List<XYZ> p, XYZ a, XYZ b, bool outside)
        {
            Func<XYZ, double> side = q => ((b.X - a.X) * (q.Y - a.Y) - (b.Y - a.Y) * (q.X - a.X)) * (outside ? -1 : 1);
            List<XYZ> r = new List<XYZ>();
            for (int i = 0; i < p.Count; i++)
            {
                XYZ s = p[i], t = p[(i + 1) % p.Count];
                double ds = side(s), dt = side(t);
                if (ds >= 0)
                    r.Add(s);
                if ((ds >= 0) != (dt >= 0))
                    r.Add(s + (t - s) * (ds / (ds - dt)));
            }
            return r;
        }

        /// <summary>The convex polygon a cut by the convex polygon b.</summary>
        public static List<XYZ> clip(List<XYZ> a, List<XYZ> b)
        {
            for (int i = 0; i < b.Count && a.Count >= 3; i++)
                a = halfPlane(a, b[i], b[(i + 1) % b.Count], false);
            return a;
        }

        /// <summary>The convex polygon a less the convex polygon b, as disjoint convex pieces.</summary>
        public static IEnumerable<List<XYZ>> subtract(List<XYZ> a, List<XYZ> b)
        {
            List<List<XYZ>> pieces = new List<List<XYZ>>();
            for (int i = 0; i < b.Count && a.Count >= 3; i++)
            {
                pieces.Add(halfPlane(a, b[i], b[(i + 1) % b.Count], true));
                a = halfPlane(a, b[i], b[(i + 1) % b.Count], false);
            }
            return pieces.Where(p => p.Count >= 3 && area(p) > 1e-9);
        }
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>
        /// Tags the element in the view with the first tag type loaded for its category, in the
        /// open transaction; the point is the tag's head.
        /// </summary>
        public DB.IndependentTag NewTag(DB.View view, DB.Element element, bool addLeader, DB.TagMode tagMode, DB.TagOrientation tagOrientation, DB.XYZ point)
        {
            if (view == null || element == null || point == null)
                throw new ArgumentNullException("view");
            if (view is DB.View3D || tagMode != DB.TagMode.TM_ADDBY_CATEGORY)
                throw new Exceptions.ArgumentException("The element cannot be tagged in this view.");
            DB.BuiltInCategory tagCategory;
            if (element.Category == null || !s_tagCategories.TryGetValue((DB.BuiltInCategory)element.Category.Id.IntegerValue, out tagCategory))
                throw new Exceptions.ArgumentException("The element's category has no tags.");
            DB.FamilySymbol type = m_document.elements.OfType<DB.FamilySymbol>().FirstOrDefault(s => s.Category != null && s.Category.Id.IntegerValue == (int)tagCategory);
            if (type == null)
                throw new Exceptions.InvalidOperationException("No tag type is loaded for the category " + element.Category.Name + ".");
            DB.IndependentTag tag = new DB.IndependentTag { TaggedLocalElementId = element.Id, OwnerViewId = view.Id, HasLeader = addLeader, TagOrientation = tagOrientation, TagHeadPosition = point };
            tag.setTypeId(type.Id);
            return m_document.addElement(tag, tagCategory, type.Name);
        }

        private static readonly Dictionary<DB.BuiltInCategory, DB.BuiltInCategory> s_tagCategories = new Dictionary<DB.BuiltInCategory, DB.BuiltInCategory>
        {
            { DB.BuiltInCategory.OST_Walls, DB.BuiltInCategory.OST_WallTags }, { DB.BuiltInCategory.OST_StructuralColumns, DB.BuiltInCategory.OST_StructuralColumnTags },
            { DB.BuiltInCategory.OST_StructuralFraming, DB.BuiltInCategory.OST_StructuralFramingTags }, { DB.BuiltInCategory.OST_Doors, DB.BuiltInCategory.OST_DoorTags },
            { DB.BuiltInCategory.OST_Windows, DB.BuiltInCategory.OST_WindowTags }, { DB.BuiltInCategory.OST_Floors, DB.BuiltInCategory.OST_FloorTags },
            { DB.BuiltInCategory.OST_GenericModel, DB.BuiltInCategory.OST_GenericModelTags }, { DB.BuiltInCategory.OST_StructuralFoundation, DB.BuiltInCategory.OST_StructuralFoundationTags },
            { DB.BuiltInCategory.OST_Stairs, DB.BuiltInCategory.OST_StairsTags }
        };
    }
}
