// Stand-in for the host's API (Revit 2014 era), not the real product: an in-memory document of
// elements with ids, categories, types, levels and parameters, read from and saved to a plain XML
// model file (see ModelFile.cs). Changes need an open transaction, and a rollback undoes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ElementId : IComparable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        public ElementId(BuiltInCategory category) { IntegerValue = (int)category; }
        public ElementId(BuiltInParameter parameter) { IntegerValue = (int)parameter; }
        public int IntegerValue { get; private set; }
        public static ElementId InvalidElementId { get { return new ElementId(-1); } }

        public override bool Equals(object obj) { ElementId o = obj as ElementId; return o != null && o.IntegerValue == IntegerValue; }
        public override int GetHashCode() { return IntegerValue; }
        public int CompareTo(ElementId other) { return IntegerValue.CompareTo(other.IntegerValue); }
        public override string ToString() { return IntegerValue.ToString(CultureInfo.InvariantCulture); }
        public static bool operator ==(ElementId a, ElementId b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(ElementId a, ElementId b) { return !(a == b); }
    }

    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011, OST_Windows = -2000014, OST_Doors = -2000023, OST_Floors = -2000032,
        OST_FloorTags = -2005026, OST_Roofs = -2000035, OST_GenericModel = -2000151, OST_Stairs = -2000120,
        OST_StairsRailing = -2000126, OST_Ramps = -2000180, OST_Sections = -2000200, OST_Grids = -2000220,
        OST_Levels = -2000240, OST_Dimensions = -2000260, OST_Views = -2000279, OST_TextNotes = -2000300,
        OST_GenericAnnotation = -2000150, OST_TitleBlocks = -2000280, OST_Elev = -2000535, OST_CLines = -2000530,
        OST_ReferenceLines = -2000083, OST_VolumeOfInterest = -2006000, OST_ShaftOpening = -2000996,
        OST_SWallRectOpening = -2000997, OST_FloorOpening = -2000898, OST_StructuralColumns = -2001330,
        OST_StructuralFraming = -2001320, OST_StructuralFoundation = -2001300, OST_StructConnections = -2001388,
        OST_StructuralTruss = -2001336, OST_StructuralFramingSystem = -2001327, OST_ProjectBasePoint = -2001271,
        OST_SharedBasePoint = -2001272, OST_ProjectInformation = -2003101, OST_Materials = -2000700,
        OST_Viewers = -2000278, OST_MultiCategoryTags = -2008014, OST_StructuralFramingTags = -2005015,
        OST_DoorTags = -2000460, OST_WindowTags = -2000480,
        OST_WallTags = -2005011, OST_StructuralColumnTags = -2005018, OST_GenericModelTags = -2005013,
        OST_StructuralFoundationTags = -2005019, OST_StairsTags = -2005023
    }

    public partial class Category
    {
        internal Category(BuiltInCategory category)
        {
            Id = new ElementId(category);
            // The name here is the enum name without its "OST_" prefix, so OST_StructuralColumns
            // gives "StructuralColumns", whereas the host gives the category's display name, such
            // as "Structural Columns".
            Name = category.ToString().StartsWith("OST_") ? category.ToString().Substring(4) : category.ToString();
        }
        public ElementId Id { get; private set; }
        public string Name { get; private set; }
        public Material Material { get; set; }
        /// <summary>
        /// This is fixed at true for every category in this stub, whereas the host answers per
        /// category.
        /// </summary>
        public bool AllowsBoundParameters { get { return true; } }

        public static Category GetCategory(Document document, BuiltInCategory category)
        {
            return document.getCategory(category);
        }
    }

    public partial class CategorySet : IEnumerable
    {
        private readonly List<Category> m_items = new List<Category>();
        public bool Insert(Category category) { if (m_items.Contains(category)) return false; m_items.Add(category); return true; }
        public bool Contains(Category category) { return m_items.Contains(category); }
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        ALL_MODEL_MARK = -1001203, ALL_MODEL_TYPE_COMMENTS = -1010103, ALL_MODEL_DESCRIPTION = -1010104,
        ALL_MODEL_INSTANCE_COMMENTS = -1010106, ELEM_FAMILY_PARAM = -1002002, SYMBOL_NAME_PARAM = -1002001,
        VIEWER_BOUND_FAR_CLIPPING = -1153001, VIEWER_BOUND_OFFSET_FAR = -1153002,
        BASEPOINT_NORTHSOUTH_PARAM = -1001401, BASEPOINT_EASTWEST_PARAM = -1001402,
        BASEPOINT_ELEVATION_PARAM = -1001403, BASEPOINT_ANGLETONORTH_PARAM = -1001404,
        TEXT_SIZE = -1006301, TEXT_FONT = -1006300, TEXT_STYLE_BOLD = -1006311, TEXT_STYLE_ITALIC = -1006312,
        TEXT_STYLE_UNDERLINE = -1006313, TEXT_WIDTH_SCALE = -1006327, LINE_COLOR = -1005037,
        VIEW_DETAIL_LEVEL = -1005101, VIEW_NAME = -1005102, VIEW_SCALE = -1005103,
        STRUCTURAL_MATERIAL_PARAM = -1001101, MATERIAL_ID_PARAM = -1001102, HOST_VOLUME_COMPUTED = -1012806,
        LEVEL_PARAM = -1001104, FAMILY_LEVEL_PARAM = -1001105, SCHEDULE_LEVEL_PARAM = -1001106,
        INSTANCE_ELEVATION_PARAM = -1001364, INSTANCE_SILL_HEIGHT_PARAM = -1001365, INSTANCE_HEAD_HEIGHT_PARAM = -1001366,
        LEVEL_ELEV = -1007000,
        LEADER_LINE_STYLE_SHOW = -1150213, TEXT_BOX_OFFSET = -1006320, TEXT_BACKGROUND = -1006321, LEADER_TEXT_BACKGROUND = -1006322, TEXT_ORIENT_UP = -1006323, DIM_TICK_MARK = -1006324,
        PHY_MATERIAL_PARAM_CLASS = -1012101, PHY_MATERIAL_PARAM_SUBCLASS = -1012102, PHY_MATERIAL_PARAM_SHEAR_MOD1 = -1012103,
        PHY_MATERIAL_PARAM_UNIT_WEIGHT = -1012104, PHY_MATERIAL_PARAM_YOUNG_MOD1 = -1012105, PHY_MATERIAL_PARAM_MINIMUM_YIELD_STRESS = -1012106,
        PHY_MATERIAL_PARAM_MINIMUM_TENSILE_STRENGTH = -1012107, PHY_MATERIAL_PARAM_EXP_COEFF1 = -1012108, PHY_MATERIAL_PARAM_CONCRETE_COMPRESSION = -1012109
    }

    public enum StorageType { None, Integer, Double, String, ElementId }

    public enum ParameterType { Invalid, Text, Integer, Number, Length, Area, Volume, Angle, YesNo, Material }

    public enum BuiltInParameterGroup { INVALID = -1, PG_QUANTITIES = -5000160, PG_MATERIALS = -5000120, PG_DATA = -5000100, PG_IDENTITY_DATA = -5000101 }

    public abstract partial class Definition
    {
        public abstract string Name { get; }
        public ParameterType ParameterType { get; internal set; }
        public BuiltInParameterGroup ParameterGroup { get; internal set; }
    }

    public partial class InternalDefinition : Definition
    {
        private readonly string m_name;
        internal InternalDefinition(string name)
        {
            m_name = name;
            BuiltInParameter bip;
            if (Enum.TryParse(name, out bip) && bip != BuiltInParameter.INVALID)
                BuiltInParameter = bip;
        }
        public override string Name { get { return m_name; } }
        public BuiltInParameter BuiltInParameter { get; internal set; } = BuiltInParameter.INVALID;
    }

    public partial class Parameter
    {
        private object m_value;

        internal Parameter(Element element, InternalDefinition definition, StorageType storageType, object value)
        {
            Element = element;
            Definition = definition;
            StorageType = storageType;
            m_value = value;
        }

        public Element Element { get; private set; }
        public Definition Definition { get; private set; }
        public StorageType StorageType { get; private set; }
        public bool IsReadOnly { get; internal set; }
        public bool HasValue { get { return m_value != null; } }
        public Guid GUID { get; internal set; }

        public double AsDouble() { return m_value is double ? (double)m_value : m_value is int ? (int)m_value : 0.0; }
        public int AsInteger() { return m_value is int ? (int)m_value : 0; }
        public string AsString() { return StorageType == StorageType.String ? (string)m_value : null; }
        public ElementId AsElementId() { return m_value as ElementId ?? ElementId.InvalidElementId; }

        public string AsValueString()
        {
            switch (StorageType)
            {
                // A double is shown here as its raw internal value, rounded to three decimals in
                // the invariant culture, so lengths come out in feet with no unit; the host
                // formats the value with the document's unit settings.
                case StorageType.Double: return AsDouble().ToString("0.###", CultureInfo.InvariantCulture);
                case StorageType.Integer: return AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    Element e = Element.Document.GetElement(AsElementId());
                    return e == null ? "" : e.Name;
                default: return AsString();
            }
        }

        public bool Set(double value) { return setValue(StorageType.Double, value); }
        public bool Set(int value) { return setValue(StorageType.Integer, value) || (StorageType == StorageType.Double && setValue(StorageType.Double, (double)value)); }
        public bool Set(string value) { return setValue(StorageType.String, value); }
        public bool Set(ElementId value) { return setValue(StorageType.ElementId, value); }

        private bool setValue(StorageType type, object value)
        {
            if (type != StorageType)
                return false;
            if (IsReadOnly)
                throw new Exceptions.InvalidOperationException("The parameter " + Definition.Name + " is read-only.");
            object old = m_value;
            Element.Document.change(Element, () => m_value = old);
            m_value = value;
            Element.parameterSet(this, old);
            return true;
        }

        internal object RawValue { get { return m_value; } }
    }

    public partial class ParameterSet : IEnumerable
    {
        private readonly List<Parameter> m_items;
        internal ParameterSet(IEnumerable<Parameter> items) { m_items = items.ToList(); }
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public partial class Element : IDisposable
    {
        internal readonly List<Parameter> m_parameters = new List<Parameter>();
        internal readonly Dictionary<Guid, ExtensibleStorage.Entity> m_entities = new Dictionary<Guid, ExtensibleStorage.Entity>();
        private string m_name = "";
        private ElementId m_typeId = ElementId.InvalidElementId;

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; }
        public string UniqueId { get; internal set; }
        public Category Category { get; internal set; }
        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;
        public virtual Location Location { get; internal set; }
        public bool IsValidObject { get { return Document != null && Document.GetElement(Id) == this; } }

        public virtual string Name
        {
            get { return m_name; }
            set
            {
                string old = m_name;
                if (Document != null) Document.change(this, () => m_name = old);
                m_name = value;
            }
        }

        public ElementId GetTypeId() { return m_typeId; }

        public void ChangeTypeId(ElementId typeId)
        {
            ElementType type = Document.GetElement(typeId) as ElementType;
            if (type == null)
                throw new Exceptions.ArgumentException("The id is not the id of an element type.");
            ElementId old = m_typeId;
            Document.change(this, () => m_typeId = old);
            m_typeId = typeId;
        }

        internal void setTypeId(ElementId typeId) { m_typeId = typeId; }

        public ParameterSet Parameters { get { return new ParameterSet(m_parameters); } }

        public Parameter get_Parameter(BuiltInParameter parameter)
        {
            return m_parameters.FirstOrDefault(p => ((InternalDefinition)p.Definition).BuiltInParameter == parameter);
        }

        public Parameter get_Parameter(string name)
        {
            return m_parameters.FirstOrDefault(p => p.Definition.Name == name);
        }

        public Parameter get_Parameter(Guid guid)
        {
            return m_parameters.FirstOrDefault(p => p.GUID == guid && guid != Guid.Empty);
        }

        public Parameter LookupParameter(string name) { return get_Parameter(name); }

        /// <summary>Adds a parameter to the element, as the model file or a binding does.</summary>
        public Parameter AddParameter(string name, StorageType storageType, object value)
        {
            Parameter parameter = new Parameter(this, new InternalDefinition(name), storageType, value);
            m_parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// The view argument is ignored in this stub, so every view and null give the same box,
        /// whereas the host gives the element's box as seen in the view when a view is passed.
        /// </summary>
        public virtual BoundingBoxXYZ get_BoundingBox(View view) { return computeBoundingBox(); }

        public ExtensibleStorage.Entity GetEntity(ExtensibleStorage.Schema schema)
        {
            readEntity(schema.GUID);
            ExtensibleStorage.Entity entity;
            return m_entities.TryGetValue(schema.GUID, out entity) ? entity.copy() : new ExtensibleStorage.Entity();
        }

        public void SetEntity(ExtensibleStorage.Entity entity)
        {
            if (!entity.IsValid())
                throw new Exceptions.ArgumentException("The entity is not valid.");
            Guid guid = entity.Schema.GUID;
            readEntity(guid);
            ExtensibleStorage.Entity old;
            bool had = m_entities.TryGetValue(guid, out old);
            Document.change(this, () => { if (had) m_entities[guid] = old; else m_entities.Remove(guid); });
            m_entities[guid] = entity.copy();
        }

        public bool DeleteEntity(ExtensibleStorage.Schema schema)
        {
            readEntity(schema.GUID);
            ExtensibleStorage.Entity old;
            if (!m_entities.TryGetValue(schema.GUID, out old))
                return false;
            Document.change(this, () => m_entities[schema.GUID] = old);
            m_entities.Remove(schema.GUID);
            return true;
        }

        /// <summary>
        /// Dispose does nothing in this stub, whereas the host releases the native object behind
        /// the managed wrapper.
        /// </summary>
        public void Dispose() { }

        /// <summary>Reads the class's own attributes from the model file.</summary>
        internal virtual void readXml(XElement xml) { }

        /// <summary>Writes the class's own attributes to the model file.</summary>
        internal virtual void writeXml(XElement xml) { }
    }

    public partial class ElementType : Element
    {
        public string FamilyName { get; internal set; } = "";
    }

    public partial class ProjectInfo : Element { }
    public partial class Material : Element { }
    public partial class Wall : Element { }
    public partial class Floor : Element { }
    public partial class Opening : Element { }

    public partial class Level : Element
    {
        public double Elevation { get; internal set; }
        internal override void readXml(XElement xml) { Elevation = ModelFile.number(xml, "elevation", 0); }
        internal override void writeXml(XElement xml) { xml.SetAttributeValue("elevation", ModelFile.format(Elevation)); }
    }

    public partial class Family : Element
    {
        public FamilySymbolSet Symbols
        {
            get { return new FamilySymbolSet(Document.elements.OfType<FamilySymbol>().Where(s => s.Family == this)); }
        }
    }

    public partial class FamilySymbolSet : IEnumerable
    {
        private readonly List<FamilySymbol> m_items;
        internal FamilySymbolSet(IEnumerable<FamilySymbol> items) { m_items = items.ToList(); }
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public partial class FamilySymbol : ElementType
    {
        private ElementId m_familyId = ElementId.InvalidElementId;
        public Family Family { get { return Document.GetElement(m_familyId) as Family; } }
        internal override void readXml(XElement xml)
        {
            m_familyId = new ElementId((int)ModelFile.number(xml, "family", -1));
            Family family = Family;
            FamilyName = family == null ? "" : family.Name;
        }
        internal override void writeXml(XElement xml) { if (m_familyId.IntegerValue >= 0) xml.SetAttributeValue("family", m_familyId); }
    }

    public partial class IndependentTag : Element
    {
        public ElementId TaggedLocalElementId { get; internal set; } = ElementId.InvalidElementId;
    }

    public abstract partial class Location { }

    public partial class LocationPoint : Location
    {
        internal LocationPoint(XYZ point, double rotation) { Point = point; Rotation = rotation; }
        public XYZ Point { get; internal set; }
        public double Rotation { get; internal set; }
    }

    public partial class FamilyInstance : Element
    {
        public FamilySymbol Symbol { get { return Document.GetElement(GetTypeId()) as FamilySymbol; } }
        public Element Host { get; internal set; }
        public Structure.StructuralType StructuralType { get; internal set; }

        /// <summary>The instance's placement: its location point, turned about Z by its rotation (after a tilt about its own X).</summary>
        public Transform GetTransform()
        {
            LocationPoint location = Location as LocationPoint;
            if (location == null)
                return Transform.Identity;
            Transform transform = Transform.CreateRotation(XYZ.BasisZ, location.Rotation).Multiply(Transform.CreateRotation(XYZ.BasisX, m_tilt));
            transform.Origin = location.Point;
            return transform;
        }

        public Transform GetTotalTransform() { return GetTransform(); }

        internal override void readXml(XElement xml)
        {
            XElement location = xml.Element("location");
            if (location != null)
            {
                Location = new LocationPoint(ModelFile.point(location, "point"), ModelFile.number(location, "rotation", 0));
                m_tilt = ModelFile.number(location, "tilt", 0);
            }
            Structure.StructuralType type;
            if (Enum.TryParse((string)xml.Attribute("structuralType") ?? "", out type))
                StructuralType = type;
            int host = (int)ModelFile.number(xml, "host", -1);
            if (host >= 0)
                m_hostId = new ElementId(host);
        }

        internal ElementId m_hostId;

        internal override void writeXml(XElement xml)
        {
            LocationPoint location = Location as LocationPoint;
            if (location != null)
                xml.Add(new XElement("location", new XAttribute("point", ModelFile.format(location.Point)), new XAttribute("rotation", ModelFile.format(location.Rotation)),
                    m_tilt == 0 ? null : new XAttribute("tilt", ModelFile.format(m_tilt))));
            if (StructuralType != Structure.StructuralType.NonStructural)
                xml.SetAttributeValue("structuralType", StructuralType);
            if (Host != null)
                xml.SetAttributeValue("host", Host.Id);
        }
    }

    /// <summary>The project base point or the survey point; its position comes from its parameters.</summary>
    public partial class BasePoint : Element
    {
        public bool IsShared { get; internal set; }
        internal override void readXml(XElement xml) { IsShared = (string)xml.Attribute("shared") == "true"; }
        internal override void writeXml(XElement xml) { if (IsShared) xml.SetAttributeValue("shared", "true"); }
    }

    public enum ViewType { Undefined, FloorPlan, CeilingPlan, Elevation, ThreeD, Section, DrawingSheet, Detail, EngineeringPlan }
    public enum ViewFamily { Invalid, ThreeDimensional, FloorPlan, CeilingPlan, Elevation, Section, Detail, StructuralPlan }
    public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

    public partial class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily { get; internal set; }
        internal override void readXml(XElement xml)
        {
            ViewFamily family;
            Enum.TryParse((string)xml.Attribute("viewFamily") ?? "", out family);
            ViewFamily = family;
        }
        internal override void writeXml(XElement xml) { xml.SetAttributeValue("viewFamily", ViewFamily); }
    }

    public partial class ElementSet : IEnumerable
    {
        private readonly List<Element> m_items = new List<Element>();
        public bool Insert(Element element) { if (Contains(element)) return false; m_items.Add(element); return true; }
        public bool Erase(Element element) { return m_items.Remove(element); }
        public bool Contains(Element element) { return m_items.Contains(element); }
        public void Clear() { m_items.Clear(); }
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
        public ElementSetIterator ForwardIterator() { return new ElementSetIterator(m_items); }
    }

    public partial class ElementSetIterator : IEnumerator
    {
        private readonly List<Element> m_items;
        private int m_index = -1;
        internal ElementSetIterator(List<Element> items) { m_items = items; }
        public object Current { get { return m_items[m_index]; } }
        public bool MoveNext() { return ++m_index < m_items.Count; }
        public void Reset() { m_index = -1; }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}
