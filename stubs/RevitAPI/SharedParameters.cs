// Stand-in for the host's API (Revit 2014 era), not the real product: shared parameters. The
// application reads the shared parameter file named by SharedParametersFilename, in the host's
// tab-separated text form: "*GROUP" and "*PARAM" lines name the columns of the "GROUP" and "PARAM"
// rows below them (ID, NAME; GUID, NAME, DATATYPE, GROUP), other lines are left out. A document's
// parameter bindings give each element of the bound categories the parameter (the instances,
// not the families, for an instance binding; the element types for a type binding), also the
// elements added later; the model file keeps each binding as
//   <binding name="BrareRio_SillProject" guid="..." type="Length" kind="instance" group="INVALID" categories="OST_Doors OST_Windows"/>
// Not handled: project parameters without a GUID, ReInsert, hidden or read-only definitions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ExternalDefinition : Definition
    {
        private readonly string m_name;
        internal ExternalDefinition(string name, Guid guid, ParameterType type) { m_name = name; GUID = guid; ParameterType = type; }
        public override string Name { get { return m_name; } }
        public Guid GUID { get; private set; }
    }

    public partial class Definitions : IEnumerable<Definition>
    {
        internal readonly List<Definition> m_items = new List<Definition>();
        public IEnumerator<Definition> GetEnumerator() { return m_items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class DefinitionGroup
    {
        internal DefinitionGroup(string name) { Name = name; Definitions = new Definitions(); }
        public string Name { get; private set; }
        public Definitions Definitions { get; private set; }
    }

    public partial class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        internal readonly List<DefinitionGroup> m_items = new List<DefinitionGroup>();
        public IEnumerator<DefinitionGroup> GetEnumerator() { return m_items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A shared parameter file as read from disk.</summary>
    public partial class DefinitionFile
    {
        internal DefinitionFile(string fileName)
        {
            Filename = fileName;
            Groups = new DefinitionGroups();
            Dictionary<string, DefinitionGroup> byId = new Dictionary<string, DefinitionGroup>();
            Dictionary<string, string[]> columns = new Dictionary<string, string[]>();
            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] cells = line.Split('\t');
                if (cells[0].StartsWith("*"))
                {
                    columns[cells[0].Substring(1)] = cells;
                    continue;
                }
                string[] header;
                if (!columns.TryGetValue(cells[0], out header))
                    continue;
                Func<string, string> cell = name => { int i = Array.IndexOf(header, name); return i > 0 && i < cells.Length ? cells[i] : ""; };
                if (cells[0] == "GROUP")
                {
                    DefinitionGroup group = new DefinitionGroup(cell("NAME"));
                    byId[cell("ID")] = group;
                    Groups.m_items.Add(group);
                }
                else if (cells[0] == "PARAM")
                {
                    ParameterType type;
                    if (!Enum.TryParse(cell("DATATYPE"), true, out type))
                        throw new FormatException("Unknown data type " + cell("DATATYPE") + " in " + fileName);
                    DefinitionGroup group = byId[cell("GROUP")];
                    group.Definitions.m_items.Add(new ExternalDefinition(cell("NAME"), new Guid(cell("GUID")), type));
                }
            }
        }

        public string Filename { get; private set; }
        public DefinitionGroups Groups { get; private set; }
    }

    public partial class Binding { }

    public partial class ElementBinding : Binding
    {
        internal ElementBinding(CategorySet categories) { Categories = categories; }
        public CategorySet Categories { get; set; }
    }

    public partial class InstanceBinding : ElementBinding
    {
        internal InstanceBinding(CategorySet categories) : base(categories) { }
    }

    public partial class TypeBinding : ElementBinding
    {
        internal TypeBinding(CategorySet categories) : base(categories) { }
    }

    /// <summary>The document's bound shared parameters, a definition and binding each.</summary>
    public partial class BindingMap
    {
        private readonly Document m_document;
        private readonly List<KeyValuePair<InternalDefinition, ElementBinding>> m_items = new List<KeyValuePair<InternalDefinition, ElementBinding>>();
        private readonly Dictionary<InternalDefinition, Guid> m_guids = new Dictionary<InternalDefinition, Guid>();

        internal BindingMap(Document document) { m_document = document; }

        /// <summary>Binds the shared parameter; false when a parameter of that name is bound already.</summary>
        public bool Insert(Definition definition, Binding binding, BuiltInParameterGroup group)
        {
            ExternalDefinition external = definition as ExternalDefinition;
            ElementBinding elementBinding = binding as ElementBinding;
            if (external == null || elementBinding == null)
                throw new Exceptions.ArgumentException("The stand-in binds shared parameters to categories only.");
            if (m_items.Any(i => i.Key.Name == external.Name))
                return false;
            InternalDefinition internalDefinition = new InternalDefinition(external.Name) { ParameterType = external.ParameterType, ParameterGroup = group };
            KeyValuePair<InternalDefinition, ElementBinding> item = new KeyValuePair<InternalDefinition, ElementBinding>(internalDefinition, elementBinding);
            m_document.changeBindings(() => { m_items.Remove(item); m_guids.Remove(internalDefinition); });
            add(item, external.GUID, true);
            return true;
        }

        /// <summary>Unbinds the parameter of that name and takes it from the elements.</summary>
        public bool Remove(Definition definition)
        {
            int index = m_items.FindIndex(i => definition != null && i.Key.Name == definition.Name);
            if (index < 0)
                return false;
            KeyValuePair<InternalDefinition, ElementBinding> item = m_items[index];
            Guid guid = m_guids[item.Key];
            m_document.changeBindings(() => { m_items.Insert(index, item); m_guids[item.Key] = guid; });
            m_items.RemoveAt(index);
            m_guids.Remove(item.Key);
            foreach (Element element in m_document.elements.ToList())
            {
                Parameter parameter = element.get_Parameter(guid);
                if (parameter == null)
                    continue;
                m_document.change(element, () => element.m_parameters.Add(parameter));
                element.m_parameters.Remove(parameter);
            }
            return true;
        }

        public DefinitionBindingMapIterator ForwardIterator() { return new DefinitionBindingMapIterator(m_items); }

        private void add(KeyValuePair<InternalDefinition, ElementBinding> item, Guid guid, bool undoable)
        {
            m_items.Add(item);
            m_guids[item.Key] = guid;
            foreach (Element element in m_document.elements.ToList())
                bind(element, item, undoable);
        }

        /// <summary>Gives an element added to the document the parameters bound to its category.</summary>
        internal void bindNew(Element element)
        {
            foreach (KeyValuePair<InternalDefinition, ElementBinding> item in m_items)
                bind(element, item, false);
        }

        private void bind(Element element, KeyValuePair<InternalDefinition, ElementBinding> item, bool undoable)
        {
            Guid guid = m_guids[item.Key];
            if (element.Category == null || !item.Value.Categories.Contains(element.Category)
                || element is Family || (element is ElementType) != (item.Value is TypeBinding) || element.get_Parameter(guid) != null)
                return;
            Parameter parameter = new Parameter(element, item.Key, storageType(item.Key.ParameterType), null) { GUID = guid };
            if (undoable)
                m_document.change(element, () => element.m_parameters.Remove(parameter));
            element.m_parameters.Add(parameter);
        }

        private static StorageType storageType(ParameterType type)
        {
            switch (type)
            {
                case ParameterType.Text: return StorageType.String;
                case ParameterType.Integer:
                case ParameterType.YesNo: return StorageType.Integer;
                case ParameterType.Material: return StorageType.ElementId;
                // Every parameter type not named above is stored as a double in this stub, whereas
                // Revit stores some other types differently, for example a URL parameter as a
                // string.
                default: return StorageType.Double;
            }
        }

        internal void read(XElement root)
        {
            foreach (XElement xml in root.Elements("binding"))
            {
                CategorySet categories = new CategorySet();
                foreach (string name in ((string)xml.Attribute("categories") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    categories.Insert(m_document.getCategory((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), name)));
                InternalDefinition definition = new InternalDefinition((string)xml.Attribute("name"))
                {
                    ParameterType = (ParameterType)Enum.Parse(typeof(ParameterType), (string)xml.Attribute("type") ?? "Length"),
                    ParameterGroup = (BuiltInParameterGroup)Enum.Parse(typeof(BuiltInParameterGroup), (string)xml.Attribute("group") ?? "INVALID")
                };
                ElementBinding binding = (string)xml.Attribute("kind") == "type" ? (ElementBinding)new TypeBinding(categories) : new InstanceBinding(categories);
                add(new KeyValuePair<InternalDefinition, ElementBinding>(definition, binding), new Guid((string)xml.Attribute("guid")), false);
            }
        }

        internal void write(XElement root)
        {
            foreach (KeyValuePair<InternalDefinition, ElementBinding> item in m_items)
                root.Add(new XElement("binding", new XAttribute("name", item.Key.Name), new XAttribute("guid", m_guids[item.Key]),
                    new XAttribute("type", item.Key.ParameterType), new XAttribute("kind", item.Value is TypeBinding ? "type" : "instance"),
                    new XAttribute("group", item.Key.ParameterGroup),
                    new XAttribute("categories", string.Join(" ", item.Value.Categories.Cast<Category>().Select(c => (BuiltInCategory)c.Id.IntegerValue)))));
        }
    }

    public partial class DefinitionBindingMapIterator
    {
        private readonly List<KeyValuePair<InternalDefinition, ElementBinding>> m_items;
        private int m_index = -1;
        internal DefinitionBindingMapIterator(List<KeyValuePair<InternalDefinition, ElementBinding>> items) { m_items = items.ToList(); }
        public bool MoveNext() { return ++m_index < m_items.Count; }
        public object Current { get { return m_items[m_index].Value; } }
        public Definition Key { get { return m_items[m_index].Key; } }
    }

    public partial class Document
    {
        private BindingMap m_parameterBindings;

        public BindingMap ParameterBindings { get { return m_parameterBindings ?? (m_parameterBindings = new BindingMap(this)); } }

        /// <summary>Records a change of the document's bindings so that a rollback can undo it.</summary>
        internal void changeBindings(Action undo)
        {
            if (m_transaction == null)
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
            m_undo.Add(undo);
        }
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        public DB.InstanceBinding NewInstanceBinding(DB.CategorySet categorySet) { return new DB.InstanceBinding(categorySet); }
        public DB.TypeBinding NewTypeBinding(DB.CategorySet categorySet) { return new DB.TypeBinding(categorySet); }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>The shared parameter file named by SharedParametersFilename, or null when there is none.</summary>
        public DB.DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename))
                return null;
            return new DB.DefinitionFile(SharedParametersFilename);
        }
    }
}
