// Stand-in for the host's API (Revit 2014 era), not the real product: what dimensioning needs.
// Grids (one straight line), linear dimensions measured along their line (dimension types are in
// TextStyles.cs), sketch planes as the work plane of a view, and ray casting (curve intersection: Formwork.cs).
// In the model file:
//   <element id="20" class="Grid" category="OST_Grids" name="A" start="6 -10 0" end="6 30 0"/>
//   <element id="30" class="DimensionType" name="Linear" styleType="Linear">
//     <parameter name="TEXT_SIZE" double="0.0082"/></element>
//   <element id="5" class="ViewPlan" scale="100" sketchPlane="31">...</element>   (a view's scale and work plane)
//   <element id="31" class="SketchPlane" normal="0 0 1" origin="0 0 0"/>
// A dimension is saved with its line (start, end), its references in their stable form, sorted
// along the line, and the value of each segment (or its one value when it has two references).
// Not handled: a dimension measures each reference at one point of its edge, face or grid (the
// host also checks that they are parallel and across its line); end point references of edges;
// ray casting finds planar faces only, not the side of a cylinder; a view given in Options gives no cut geometry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Reference
    {
        /// <summary>The reference that ConvertToStableRepresentation wrote.</summary>
        public static Reference ParseFromStableRepresentation(Document document, string representation)
        {
            string[] parts = representation.Split(':');
            Kind kind = parts.Length < 3 ? Kind.Element : parts[parts.Length - 1] == "SURFACE" ? Kind.Face : parts[parts.Length - 1] == "LINEAR" ? Kind.Edge : Kind.Element;
            Element element = document.GetElement(kind == Kind.Element ? representation : string.Join(":", parts.Take(parts.Length - 2)));
            if (element == null)
                throw new Exceptions.ArgumentException("The representation names no element of the document.");
            return kind == Kind.Element ? new Reference(element) : new Reference(element, kind, int.Parse(parts[parts.Length - 2], System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public partial class Edge
    {
        public Reference GetEndPointReference(int index) { throw Curve.notSupported(); }
    }

    /// <summary>Ray casting against the planar faces of one element.</summary>
    public partial class ReferenceIntersector
    {
        private readonly ElementId m_target;
        private readonly View3D m_view;

        public ReferenceIntersector(ElementId targetElementId, FindReferenceTarget targetType, View3D view)
        {
            if (targetType != FindReferenceTarget.Face)
                throw Curve.notSupported();
            m_target = targetElementId;
            m_view = view;
        }

        /// <summary>The faces the ray meets from its origin on, nearest first.</summary>
        public IList<ReferenceWithContext> Find(XYZ origin, XYZ direction)
        {
            XYZ d = direction.Normalize();
            List<ReferenceWithContext> hits = new List<ReferenceWithContext>();
            foreach (PlanarFace face in m_view.Document.GetElement(m_target).modelSolids().SelectMany(s => s.Faces.Cast<Face>()).OfType<PlanarFace>())
            {
                double along = face.Normal.DotProduct(d);
                if (Math.Abs(along) < 1e-12)
                    continue;
                double t = face.Normal.DotProduct(face.Origin - origin) / along;
                if (t >= -1e-9 && face.Project(origin + d * t) != null)
                    hits.Add(new ReferenceWithContext(face.Reference, t));
            }
            return hits.OrderBy(h => h.Proximity).ToList();
        }
    }

    public partial class ReferenceWithContext
    {
        private readonly Reference m_reference;
        internal ReferenceWithContext(Reference reference, double proximity) { m_reference = reference; Proximity = proximity; }
        public double Proximity { get; private set; }
        public Reference GetReference() { return m_reference; }
    }

    public partial class Element
    {
        /// <summary>The element's solids placed in the model, with references.</summary>
        internal List<Solid> modelSolids() { return buildSolids(placement(), true); }

        /// <summary>The point of the model where a dimension meets the reference.</summary>
        internal XYZ referencePoint(Reference reference)
        {
            Grid grid = this as Grid;
            if (grid != null)
                return grid.Curve.GetEndPoint(0);
            GeometryObject geometry = GetGeometryObjectFromReference(reference);
            Transform placed = placement() ?? Transform.Identity;
            if (geometry is Edge)
                return placed.OfPoint(((Edge)geometry).AsCurve().GetEndPoint(0));
            if (geometry is PlanarFace)
                return placed.OfPoint(((PlanarFace)geometry).Origin);
            throw new Exceptions.ArgumentException("The reference cannot be dimensioned.");
        }
    }

    public partial class Grid : Element
    {
        public Curve Curve { get; private set; }

        internal override void readXml(XElement xml)
        {
            Curve = Line.CreateBound(ModelFile.point(xml, "start"), ModelFile.point(xml, "end"));
            Curve.Reference = new Reference(this);
        }

        internal override void writeXml(XElement xml)
        {
            xml.SetAttributeValue("start", ModelFile.format(Curve.GetEndPoint(0)));
            xml.SetAttributeValue("end", ModelFile.format(Curve.GetEndPoint(1)));
        }
    }

    /// <summary>A list type of the host whose items are read with get_Item.</summary>
    public partial class ItemArray<T> : IEnumerable
    {
        private readonly List<T> m_items = new List<T>();
        public void Append(T item) { m_items.Add(item); }
        public void Clear() { m_items.Clear(); }
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public T get_Item(int index) { return m_items[index]; }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public partial class ReferenceArray : ItemArray<Reference> { }
    public partial class DimensionSegmentArray : ItemArray<DimensionSegment> { }

    public partial class DimensionSegment
    {
        internal DimensionSegment(double value) { Value = value; }
        public double? Value { get; private set; }
    }

    /// <summary>
    /// A linear dimension: its references sorted along its line, a segment between each two
    /// neighbours; with two references it has no segments and one value.
    /// </summary>
    public partial class Dimension : Element
    {
        public Curve Curve { get; private set; }
        public ReferenceArray References { get; private set; } = new ReferenceArray();
        public DimensionSegmentArray Segments { get; private set; } = new DimensionSegmentArray();
        public double? Value { get; private set; }

        internal void measure(Document document, Line line, IEnumerable<Reference> references)
        {
            Curve = line;
            List<double> at = new List<double>();
            foreach (var r in references.Select(r => new { r, t = (document.GetElement(r.ElementId).referencePoint(r) - line.Origin).DotProduct(line.Direction) }).OrderBy(p => p.t))
            {
                References.Append(r.r);
                at.Add(r.t);
            }
            setValues(at.Zip(at.Skip(1), (a, b) => b - a).ToList());
        }

        private void setValues(IList<double> values)
        {
            if (values.Count == 1)
                Value = values[0];
            else
                foreach (double v in values)
                    Segments.Append(new DimensionSegment(v));
        }

        internal override void readXml(XElement xml)
        {
            Curve = Line.CreateBound(ModelFile.point(xml, "start"), ModelFile.point(xml, "end"));
            foreach (XElement r in xml.Elements("reference"))
                References.Append(Reference.ParseFromStableRepresentation(Document, r.Value));
            setValues(xml.Attribute("value") != null ? new[] { ModelFile.number(xml, "value", 0) } : xml.Elements("segment").Select(s => ModelFile.number(s, "value", 0)).ToArray());
        }

        internal override void writeXml(XElement xml)
        {
            xml.SetAttributeValue("start", ModelFile.format(Curve.GetEndPoint(0)));
            xml.SetAttributeValue("end", ModelFile.format(Curve.GetEndPoint(1)));
            if (Value != null)
                xml.SetAttributeValue("value", ModelFile.format(Value.Value));
            foreach (Reference r in References)
                xml.Add(new XElement("reference", r.ConvertToStableRepresentation(Document)));
            foreach (DimensionSegment s in Segments)
                xml.Add(new XElement("segment", new XAttribute("value", ModelFile.format(s.Value.Value))));
        }
    }

    /// <summary>A plane that views use as their work plane.</summary>
    public partial class SketchPlane : Element
    {
        private Plane m_plane;

        public static SketchPlane Create(Document document, Plane plane)
        {
            if (!document.IsModifiable)
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
            return document.addElement(new SketchPlane { m_plane = new Plane(plane.Normal, plane.Origin) }, BuiltInCategory.INVALID, "");
        }

        public Plane GetPlane() { return new Plane(m_plane.Normal, m_plane.Origin); }

        internal override void readXml(XElement xml) { m_plane = new Plane(ModelFile.point(xml, "normal"), ModelFile.point(xml, "origin")); }

        internal override void writeXml(XElement xml)
        {
            xml.SetAttributeValue("normal", ModelFile.format(m_plane.Normal));
            xml.SetAttributeValue("origin", ModelFile.format(m_plane.Origin));
        }
    }

    public partial class View
    {
        private SketchPlane m_sketchPlane;

        /// <summary>The work plane of the view, or null.</summary>
        public SketchPlane SketchPlane
        {
            get { return m_sketchPlane; }
            set
            {
                SketchPlane old = m_sketchPlane;
                Document.change(this, () => m_sketchPlane = old);
                m_sketchPlane = value;
            }
        }

        /// <summary>The point moved along the plane's normal onto the view's work plane, as a pick puts it.</summary>
        internal XYZ onWorkPlane(XYZ point)
        {
            if (m_sketchPlane == null)
                throw new Exceptions.InvalidOperationException("The active view has no work plane.");
            Plane plane = m_sketchPlane.GetPlane();
            return point - plane.Normal * (point - plane.Origin).DotProduct(plane.Normal);
        }
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        public DB.Plane NewPlane(DB.XYZ normal, DB.XYZ origin) { return new DB.Plane(normal, origin); }
    }

    public partial class Document
    {
        public DB.Dimension NewDimension(DB.View view, DB.Line line, DB.ReferenceArray references)
        {
            return NewDimension(view, line, references, m_document.elements.OfType<DB.DimensionType>().FirstOrDefault(t => t.StyleType == DB.DimensionStyleType.Linear));
        }

        /// <summary>Adds a linear dimension along the line, in the open transaction.</summary>
        public DB.Dimension NewDimension(DB.View view, DB.Line line, DB.ReferenceArray references, DB.DimensionType dimensionType)
        {
            if (references.Size < 2)
                throw new Exceptions.ArgumentException("A dimension needs two references.");
            if (!m_document.IsModifiable)
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
            DB.Dimension dimension = new DB.Dimension();
            dimension.measure(m_document, line, references.Cast<DB.Reference>());
            if (dimensionType != null)
                dimension.setTypeId(dimensionType.Id);
            return m_document.addElement(dimension, DB.BuiltInCategory.OST_Dimensions, "");
        }
    }
}
