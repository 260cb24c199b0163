// Stand-in for the host's API (Revit 2014 era), not the real product: text, tag and dimension
// types whose font is held in their parameters (TEXT_FONT, TEXT_SIZE, ...), the text elements that
// use them, parameter filters with equality rules, parameter labels, the document's categories
// and sets of documents, a family's category; collectors can be disposed.
// A model file gives a dimension type's style as <element class="DimensionType" styleType="Radial">.
// Only equality rules exist; a double rule matches within its epsilon.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public enum TextElementBackground { TBGR_OPAQUE = 0, TBGR_TRANSPARENT = 1 }

    public enum DimensionStyleType { Linear, Angular, Radial, ArcLength, SpotElevation, SpotCoordinate, Diameter }

    public partial class TextElementType : ElementType { }
    public partial class TextNoteType : TextElementType { }
    public partial class TextElement : Element { }
    public partial class TextNote : TextElement { }
    public partial class Dimension : Element { }

    public partial class DimensionType : ElementType
    {
        public DimensionStyleType StyleType { get; internal set; }

        internal override void readXml(XElement xml)
        {
            DimensionStyleType style;
            Enum.TryParse((string)xml.Attribute("styleType") ?? "", out style);
            StyleType = style;
        }

        internal override void writeXml(XElement xml) { xml.SetAttributeValue("styleType", StyleType); }
    }

    public partial class FilterRule
    {
        internal readonly Func<Element, bool> m_test;
        internal FilterRule(Func<Element, bool> test) { m_test = test; }
    }

    public static partial class ParameterFilterRuleFactory
    {
        public static FilterRule CreateEqualsRule(ElementId parameter, string value, bool caseSensitive)
        {
            StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return new FilterRule(e => { Parameter p = find(e, parameter); return p != null && p.StorageType == StorageType.String && string.Equals(p.AsString(), value, comparison); });
        }

        public static FilterRule CreateEqualsRule(ElementId parameter, double value, double epsilon)
        {
            return new FilterRule(e => { Parameter p = find(e, parameter); return p != null && p.StorageType == StorageType.Double && Math.Abs(p.AsDouble() - value) <= epsilon; });
        }

        public static FilterRule CreateEqualsRule(ElementId parameter, int value)
        {
            return new FilterRule(e => { Parameter p = find(e, parameter); return p != null && p.StorageType == StorageType.Integer && p.AsInteger() == value; });
        }

        private static Parameter find(Element element, ElementId parameter)
        {
            // The rule looks up the id only as a built-in parameter here, whereas Revit's rules
            // also accept the id of a shared or project parameter element.
            return element.get_Parameter((BuiltInParameter)parameter.IntegerValue);
        }
    }

    /// <summary>Passes the elements whose parameter meets the rule.</summary>
    public partial class ElementParameterFilter : ElementFilter
    {
        private readonly FilterRule m_rule;
        public ElementParameterFilter(FilterRule rule) : base(rule.m_test) { m_rule = rule; }
        public IList<FilterRule> GetRules() { return new List<FilterRule> { m_rule }; }
    }

    public static partial class LabelUtils
    {
        private static readonly Dictionary<BuiltInParameter, string> s_labels = new Dictionary<BuiltInParameter, string>
        {
            { BuiltInParameter.TEXT_FONT, "Text Font" }, { BuiltInParameter.TEXT_SIZE, "Text Size" },
            { BuiltInParameter.TEXT_WIDTH_SCALE, "Width Factor" }, { BuiltInParameter.TEXT_STYLE_BOLD, "Bold" },
            { BuiltInParameter.TEXT_STYLE_ITALIC, "Italic" }, { BuiltInParameter.TEXT_STYLE_UNDERLINE, "Underline" },
            { BuiltInParameter.LEADER_LINE_STYLE_SHOW, "Show Border" }
        };

        /// <summary>The parameter's label; the enum name where the stand-in has none.</summary>
        public static string GetLabelFor(BuiltInParameter parameter)
        {
            string label;
            return s_labels.TryGetValue(parameter, out label) ? label : parameter.ToString();
        }
    }

    public partial class Family
    {
        public Category FamilyCategory { get { return Category; } }
    }

    public partial class FilteredElementCollector : IDisposable
    {
        /// <summary>
        /// Dispose does nothing in this stub, while Revit's collector releases the native resources
        /// it holds.
        /// </summary>
        public void Dispose() { }
    }

    public partial class DocumentSet : System.Collections.IEnumerable
    {
        private readonly List<Document> m_items = new List<Document>();
        public bool Insert(Document document) { if (m_items.Contains(document)) return false; m_items.Add(document); return true; }
        public System.Collections.IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public partial class Document
    {
        public Settings Settings { get { return new Settings(this); } }
    }

    public partial class Settings
    {
        internal Settings(Document document) { Categories = new Categories(document); }
        public Categories Categories { get; private set; }
    }

    public partial class Categories
    {
        private readonly Document m_document;
        internal Categories(Document document) { m_document = document; }
        public Category get_Item(BuiltInCategory category) { return m_document.getCategory(category); }
    }
}
