// Stand-in for the host's API (Revit 2014 era), not the real product: shared parameter files and
// parameter bindings. A shared parameter file is the host's tab-separated text:
//   *GROUP  ID  NAME                       (header lines start with * or #)
//   GROUP   1   BiMTOOLS
//   *PARAM  GUID  NAME  DATATYPE  DATACATEGORY  GROUP  VISIBLE
//   PARAM   5c9b...  BiMTOOLS_StructuralMaterial  MATERIAL      1  1
// Binding a definition gives its parameter to the elements of the bound categories that exist
// then (instances or types); elements added later do not get it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ExternalDefinition : Definition
    {
        private readonly string m_name;
        internal ExternalDefinition(string name, Guid guid, ParameterType type) { m_name = name; GUID = guid; ParameterType = type; }
        public override string Name { get { return m_name; } }
        public Guid GUID { get; private set; }
    }

    public partial class DefinitionGroup
    {
        internal readonly List<Definition> m_definitions = new List<Definition>();
        internal DefinitionGroup(string name) { Name = name; }
        public string Name { get; private set; }
        public IEnumerable<Definition> Definitions { get { return m_definitions; } }
    }

    public partial class DefinitionFile
    {
        internal readonly List<DefinitionGroup> m_groups = new List<DefinitionGroup>();
        public string Filename { get; internal set; }
        public IEnumerable<DefinitionGroup> Groups { get { return m_groups; } }

        internal static DefinitionFile read(string fileName)
        {
            DefinitionFile file = new DefinitionFile { Filename = fileName };
            Dictionary<string, DefinitionGroup> groups = new Dictionary<string, DefinitionGroup>();
            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] f = line.Split('\t');
                if (f[0] == "GROUP" && f.Length > 2)
                    file.m_groups.Add(groups[f[1]] = new DefinitionGroup(f[2]));
                else if (f[0] == "PARAM" && f.Length > 5)
                {
                    ParameterType type;
                    if (!Enum.TryParse(f[3], true, out type))
                        type = ParameterType.Text;
                    groups[f[5]].m_definitions.Add(new ExternalDefinition(f[2], new Guid(f[1]), type));
                }
            }
            return file;
        }
    }

    public abstract partial class Binding { }

    public abstract partial class ElementBinding : Binding
    {
        protected ElementBinding(CategorySet categories) { Categories = categories; }
        public CategorySet Categories { get; set; }
    }

    public partial class InstanceBinding : ElementBinding { internal InstanceBinding(CategorySet categories) : base(categories) { } }
    public partial class TypeBinding : ElementBinding { internal TypeBinding(CategorySet categories) : base(categories) { } }

    public partial class BindingMap
    {
        private readonly Document m_document;
        internal readonly List<KeyValuePair<Definition, Binding>> m_items = new List<KeyValuePair<Definition, Binding>>();
        internal BindingMap(Document document) { m_document = document; }

        public bool Insert(Definition definition, Binding binding, BuiltInParameterGroup group)
        {
            ExternalDefinition external = definition as ExternalDefinition;
            ElementBinding elementBinding = binding as ElementBinding;
            if (external == null || elementBinding == null || m_items.Any(i => i.Key.Name == definition.Name))
                return false;
            KeyValuePair<Definition, Binding> item = new KeyValuePair<Definition, Binding>(definition, binding);
            m_document.changeFamily(() => m_items.Remove(item));
            m_items.Add(item);
            StorageType storage = external.ParameterType == ParameterType.Text ? StorageType.String
                : external.ParameterType == ParameterType.Material ? StorageType.ElementId
                : external.ParameterType == ParameterType.Integer || external.ParameterType == ParameterType.YesNo ? StorageType.Integer : StorageType.Double;
            foreach (Element element in m_document.elements.Where(e => e.Category != null && (e is ElementType) == (binding is TypeBinding)
                && elementBinding.Categories.Cast<Category>().Any(c => c.Id == e.Category.Id) && e.get_Parameter(external.GUID) == null).ToList())
            {
                Parameter p = element.AddParameter(external.Name, storage, null);
                p.GUID = external.GUID;
                m_document.change(element, () => element.m_parameters.Remove(p));
            }
            return true;
        }

        public bool Remove(Definition definition)
        {
            int index = m_items.FindIndex(i => i.Key.Name == definition.Name);
            if (index < 0)
                return false;
            KeyValuePair<Definition, Binding> item = m_items[index];
            m_document.changeFamily(() => m_items.Insert(index, item));
            m_items.RemoveAt(index);
            foreach (Element element in m_document.elements)
                foreach (Parameter p in element.m_parameters.Where(p => p.Definition.Name == definition.Name).ToList())
                {
                    m_document.change(element, () => element.m_parameters.Add(p));
                    element.m_parameters.Remove(p);
                }
            return true;
        }

        public DefinitionBindingMapIterator ForwardIterator() { return new DefinitionBindingMapIterator(m_items.ToList()); }
    }

    public partial class DefinitionBindingMapIterator
    {
        private readonly List<KeyValuePair<Definition, Binding>> m_items;
        private int m_index = -1;
        internal DefinitionBindingMapIterator(List<KeyValuePair<Definition, Binding>> items) { m_items = items; }
        public bool MoveNext() { return ++m_index < m_items.Count; }
        public Binding Current { get { return m_items[m_index].Value; } }
        public Definition Key { get { return m_items[m_index].Key; } }
    }

    public partial class Document
    {
        private BindingMap m_bindings;
        public BindingMap ParameterBindings { get { return m_bindings ?? (m_bindings = new BindingMap(this)); } }
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        public DB.InstanceBinding NewInstanceBinding(DB.CategorySet categories) { return new DB.InstanceBinding(categories); }
        public DB.TypeBinding NewTypeBinding(DB.CategorySet categories) { return new DB.TypeBinding(categories); }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public string SharedParametersFilename { get; set; }

        /// <summary>The file SharedParametersFilename names, or null when there is none.</summary>
        public DB.DefinitionFile OpenSharedParameterFile()
        {
            return string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename) ? null : DB.DefinitionFile.read(SharedParametersFilename);
        }
    }
}
