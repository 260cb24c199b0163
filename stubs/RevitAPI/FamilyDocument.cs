// Stand-in for the host's API (Revit 2014 era), not the real product: family documents. A family
// file is a model file (ModelFile.cs) whose root is <family>; the family is named after the file:
//   <family category="OST_StructuralFraming">
//     <familyParameter name="D" type="Length"/>            (type: a ParameterType; a BuiltInParameter
//     <familyParameter name="ALL_MODEL_TYPE_COMMENTS" type="Text"/>   name makes it built-in, a guid
//                                                                      attribute a shared one)
//     <familyType name="RO EN10210 Träger"><parameter name="D" double="0.1"/></familyType>
//     <element .../>                                         (the family's own elements)
//   </family>
// A family loaded into a project keeps that definition (without its types) inside its <element>;
// its types are the project's family symbols, one parameter a family parameter. Editing a family
// builds a family document from the definition and the symbols; loading it back adds or updates
// the symbols by type name and keeps the symbols the family document lacks. A family without a
// definition takes the parameters of its symbols. Formulas, instance parameters and nested
// families are not handled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FamilyParameter
    {
        internal FamilyParameter(string name, ParameterType type)
        {
            Definition = new InternalDefinition(name) { ParameterType = type };
            switch (type)
            {
                case ParameterType.Text: StorageType = StorageType.String; break;
                case ParameterType.Integer: case ParameterType.YesNo: StorageType = StorageType.Integer; break;
                case ParameterType.Material: StorageType = StorageType.ElementId; break;
                default: StorageType = StorageType.Double; break;
            }
        }

        public Definition Definition { get; private set; }
        public StorageType StorageType { get; private set; }
        public Guid GUID { get; internal set; }
    }

    public partial class FamilyType
    {
        internal readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
        internal FamilyType(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public partial class FamilyTypeSet : IEnumerable
    {
        private readonly List<FamilyType> m_items;
        internal FamilyTypeSet(IEnumerable<FamilyType> items) { m_items = items.ToList(); }
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public partial class FamilyParameterSet : IEnumerable
    {
        private readonly List<FamilyParameter> m_items;
        internal FamilyParameterSet(IEnumerable<FamilyParameter> items) { m_items = items.ToList(); }
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    /// <summary>The types and parameters of a family document; changes need an open transaction.</summary>
    public partial class FamilyManager
    {
        private readonly Document m_document;
        internal readonly List<FamilyParameter> m_parameters = new List<FamilyParameter>();
        internal readonly List<FamilyType> m_types = new List<FamilyType>();
        internal FamilyType m_current;

        internal FamilyManager(Document document) { m_document = document; }

        public FamilyTypeSet Types { get { return new FamilyTypeSet(m_types); } }
        public FamilyParameterSet Parameters { get { return new FamilyParameterSet(m_parameters); } }

        public FamilyType CurrentType
        {
            get { return m_current; }
            set
            {
                if (value == null || !m_types.Contains(value))
                    throw new Exceptions.ArgumentException("The type is not a type of this family.");
                FamilyType old = m_current;
                m_document.changeFamily(() => m_current = old);
                m_current = value;
            }
        }

        /// <summary>A new type with the values of the current one; it becomes the current type.</summary>
        public FamilyType NewType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName) || m_types.Any(t => t.Name == typeName))
                throw new Exceptions.ArgumentException("The type name is empty or already in use.");
            FamilyType type = new FamilyType(typeName);
            if (m_current != null)
                foreach (KeyValuePair<string, object> kvp in m_current.m_values)
                    type.m_values[kvp.Key] = kvp.Value;
            FamilyType old = m_current;
            m_document.changeFamily(() => { m_types.Remove(type); m_current = old; });
            m_types.Add(type);
            m_current = type;
            return type;
        }

        public FamilyParameter get_Parameter(string name) { return m_parameters.FirstOrDefault(p => p.Definition.Name == name); }

        public FamilyParameter get_Parameter(BuiltInParameter parameter)
        {
            return m_parameters.FirstOrDefault(p => ((InternalDefinition)p.Definition).BuiltInParameter == parameter);
        }

        public void Set(FamilyParameter parameter, double value) { set(parameter, StorageType.Double, value); }
        public void Set(FamilyParameter parameter, int value) { set(parameter, StorageType.Integer, value); }
        public void Set(FamilyParameter parameter, string value) { set(parameter, StorageType.String, value); }
        public void Set(FamilyParameter parameter, ElementId value) { set(parameter, StorageType.ElementId, value); }

        private void set(FamilyParameter parameter, StorageType type, object value)
        {
            if (parameter == null)
                throw new Exceptions.ArgumentException("The family parameter is null.");
            if (!m_parameters.Contains(parameter) || parameter.StorageType != type)
                throw new Exceptions.ArgumentException("The parameter is not of this family or does not hold a " + type + ".");
            if (m_current == null)
                throw new Exceptions.InvalidOperationException("The family has no current type.");
            FamilyType current = m_current;
            string name = parameter.Definition.Name;
            object old;
            bool had = current.m_values.TryGetValue(name, out old);
            m_document.changeFamily(() => { if (had) current.m_values[name] = old; else current.m_values.Remove(name); });
            current.m_values[name] = value;
        }

        internal FamilyParameter addParameter(string name, ParameterType type)
        {
            FamilyParameter parameter = new FamilyParameter(name, type);
            m_parameters.Add(parameter);
            return parameter;
        }
    }

    public partial class Family
    {
        /// <summary>The family file's content without its types; null for a family the model gives without one.</summary>
        internal XElement m_definition;

        internal override void readXml(XElement xml)
        {
            XElement definition = xml.Element("family");
            m_definition = definition == null ? null : new XElement(definition);
        }

        internal override void writeXml(XElement xml) { if (m_definition != null) xml.Add(new XElement(m_definition)); }
    }

    public partial class FamilySymbol
    {
        internal void setFamily(Family family) { m_familyId = family.Id; FamilyName = family.Name; }
    }

    public partial class Parameter
    {
        internal bool setRaw(object value) { return setValue(StorageType, value); }
    }

    public partial class Document
    {
        internal BuiltInCategory m_familyCategory = BuiltInCategory.INVALID;

        /// <summary>The family's types and parameters; null in a project.</summary>
        public FamilyManager FamilyManager { get; internal set; }

        internal void changeFamily(Action undo)
        {
            if (m_transaction == null)
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
            m_undo.Add(undo);
        }

        /// <summary>Opens a family of this document as a family document of its own.</summary>
        public Document EditFamily(Family family)
        {
            if (family == null || family.Document != this)
                throw new Exceptions.ArgumentException("The family is not an element of this document.");
            if (IsModifiable)
                throw new Exceptions.InvalidOperationException("A family cannot be edited while a transaction is open.");
            List<FamilySymbol> symbols = family.Symbols.Cast<FamilySymbol>().ToList();
            XElement root = family.m_definition != null ? new XElement(family.m_definition) : new XElement("family");
            if (family.m_definition == null)
                foreach (Parameter p in symbols.SelectMany(s => s.m_parameters).GroupBy(p => p.Definition.Name).Select(g => g.First()))
                    root.Add(new XElement("familyParameter", new XAttribute("name", p.Definition.Name), new XAttribute("type", parameterType(p.StorageType)),
                        p.GUID == Guid.Empty ? null : new XAttribute("guid", p.GUID)));
            root.Name = "family";
            if (family.Category != null)
                root.SetAttributeValue("category", (BuiltInCategory)family.Category.Id.IntegerValue);
            Document familyDocument = ModelFile.read(new Document(Application, family.Name + ".rfa"), root);
            foreach (FamilySymbol symbol in symbols)
            {
                FamilyType type = new FamilyType(symbol.Name);
                foreach (Parameter p in symbol.m_parameters)
                    type.m_values[p.Definition.Name] = p.RawValue;
                familyDocument.FamilyManager.m_types.Add(type);
            }
            familyDocument.FamilyManager.m_current = familyDocument.FamilyManager.m_types.FirstOrDefault();
            return familyDocument;
        }

        /// <summary>Loads the family file into this document; false when a family of its name is already loaded.</summary>
        public bool LoadFamily(string fileName, out Family family)
        {
            family = null;
            Document familyDocument = Application.OpenDocumentFile(fileName);
            if (!familyDocument.IsFamilyDocument)
                throw new Exceptions.ArgumentException("The file " + fileName + " is not a family file.");
            if (elements.OfType<Family>().Any(f => f.Name == familyDocument.Title))
                return false;
            family = familyDocument.loadInto(this);
            return true;
        }

        /// <summary>Loads this family document into the project, replacing the family of its name.</summary>
        public Family LoadFamily(Document targetDocument)
        {
            if (!IsFamilyDocument)
                throw new Exceptions.InvalidOperationException("The document is not a family document.");
            if (IsModifiable || targetDocument.IsModifiable)
                throw new Exceptions.InvalidOperationException("A family cannot be loaded while a transaction is open.");
            using (Transaction t = new Transaction(targetDocument, "Load Family"))
            {
                t.Start();
                Family family = loadInto(targetDocument);
                t.Commit();
                return family;
            }
        }

        private Family loadInto(Document target)
        {
            XElement definition = ModelFile.write(this);
            definition.Elements().Where(e => e.Name != "element" && e.Name != "familyParameter").Remove();
            Family family = target.elements.OfType<Family>().FirstOrDefault(f => f.Name == Title)
                ?? target.addElement(new Family(), m_familyCategory, Title);
            XElement old = family.m_definition;
            target.change(family, () => family.m_definition = old);
            family.m_definition = definition;
            List<FamilySymbol> symbols = family.Symbols.Cast<FamilySymbol>().ToList();
            foreach (FamilyType type in FamilyManager.m_types)
            {
                FamilySymbol symbol = symbols.FirstOrDefault(s => s.Name == type.Name);
                if (symbol == null)
                {
                    symbol = target.addElement(new FamilySymbol(), m_familyCategory, type.Name);
                    symbol.setFamily(family);
                }
                foreach (FamilyParameter fp in FamilyManager.m_parameters)
                {
                    object value;
                    type.m_values.TryGetValue(fp.Definition.Name, out value);
                    Parameter p = symbol.get_Parameter(fp.Definition.Name);
                    if (p == null)
                    {
                        p = symbol.AddParameter(fp.Definition.Name, fp.StorageType, value);
                        p.GUID = fp.GUID;
                        Parameter added = p;
                        target.change(symbol, () => symbol.m_parameters.Remove(added));
                    }
                    else if (value != null)
                        p.setRaw(value);
                }
            }
            return family;
        }

        private static ParameterType parameterType(StorageType type)
        {
            switch (type)
            {
                case StorageType.String: return ParameterType.Text;
                case StorageType.Integer: return ParameterType.Integer;
                case StorageType.ElementId: return ParameterType.Material;
                default: return ParameterType.Length;
            }
        }
    }

    public static partial class ModelFile
    {
        static partial void readFamily(Document document, XElement root)
        {
            if (root.Name != "family")
                return;
            document.IsFamilyDocument = true;
            FamilyManager manager = document.FamilyManager = new FamilyManager(document);
            Enum.TryParse((string)root.Attribute("category") ?? "", out document.m_familyCategory);
            foreach (XElement xml in root.Elements("familyParameter"))
            {
                ParameterType type;
                Enum.TryParse((string)xml.Attribute("type") ?? "", out type);
                manager.addParameter((string)xml.Attribute("name"), type).GUID = xml.Attribute("guid") == null ? Guid.Empty : new Guid((string)xml.Attribute("guid"));
            }
            Element reader = new Element();
            foreach (XElement xml in root.Elements("familyType"))
            {
                FamilyType type = new FamilyType((string)xml.Attribute("name"));
                foreach (XElement p in xml.Elements("parameter"))
                {
                    readParameter(reader, p);
                    type.m_values[(string)p.Attribute("name")] = reader.m_parameters.Last().RawValue;
                }
                manager.m_types.Add(type);
            }
            manager.m_current = manager.m_types.FirstOrDefault();
        }

        static partial void writeFamily(Document document, XElement root)
        {
            if (!document.IsFamilyDocument)
                return;
            root.Name = "family";
            root.SetAttributeValue("category", document.m_familyCategory);
            foreach (FamilyParameter p in document.FamilyManager.m_parameters)
                root.Add(new XElement("familyParameter", new XAttribute("name", p.Definition.Name), new XAttribute("type", p.Definition.ParameterType),
                    p.GUID == Guid.Empty ? null : new XAttribute("guid", p.GUID)));
            foreach (FamilyType type in document.FamilyManager.m_types)
                root.Add(new XElement("familyType", new XAttribute("name", type.Name),
                    type.m_values.Where(v => v.Value != null).Select(v => writeParameter(new Parameter(null, new InternalDefinition(v.Key),
                        v.Value is double ? StorageType.Double : v.Value is int ? StorageType.Integer : v.Value is ElementId ? StorageType.ElementId : StorageType.String, v.Value)))));
        }
    }
}
