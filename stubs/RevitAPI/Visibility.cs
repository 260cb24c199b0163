// Stand-in for the host's API (Revit 2014 era), not the real product: the categories of a
// document, the categories a view hides, and the removal of a parameter binding. The document's
// categories are those of the elements it has held; a view can hide any of them. In the model
// file a view lists the categories it hides:
//   <element id="5" class="ViewPlan" category="OST_Views" name="Level 1"><hiddenCategories>OST_Grids OST_Levels</hiddenCategories></element>
// View templates, filters and hiding in view-specific overrides of subcategories are not modelled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class View
    {
        private readonly HashSet<ElementId> m_hiddenCategories = new HashSet<ElementId>();

        public bool CanCategoryBeHidden(ElementId categoryId)
        {
            return Document.Settings.Categories.get_Item((BuiltInCategory)categoryId.IntegerValue) != null;
        }

        public bool GetVisibility(Category category)
        {
            return !m_hiddenCategories.Contains(category.Id);
        }

        public void SetVisibility(Category category, bool visible)
        {
            if (!CanCategoryBeHidden(category.Id))
                throw new Exceptions.ArgumentException("The category " + category.Name + " cannot be hidden in the view.");
            if (GetVisibility(category) == visible)
                return;
            Document.change(this, () => setHidden(category.Id, visible));
            setHidden(category.Id, !visible);
        }

        private void setHidden(ElementId categoryId, bool hidden)
        {
            if (hidden)
                m_hiddenCategories.Add(categoryId);
            else
                m_hiddenCategories.Remove(categoryId);
        }

        private void readHiddenCategories(XElement xml)
        {
            foreach (string name in ((string)xml.Element("hiddenCategories") ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                m_hiddenCategories.Add(Document.getCategory((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), name)).Id);
        }

        private void writeHiddenCategories(XElement xml)
        {
            if (m_hiddenCategories.Count > 0)
                xml.Add(new XElement("hiddenCategories", string.Join(" ", m_hiddenCategories.Select(id => (BuiltInCategory)id.IntegerValue))));
        }
    }

    public partial class Document
    {
        public Settings Settings { get { return new Settings(this); } }

        public BindingMap ParameterBindings { get { return new BindingMap(this); } }

        internal bool hasCategory(BuiltInCategory category) { return m_categories.ContainsKey(category); }

        internal IEnumerable<Category> categories { get { return m_categories.Values; } }
    }

    public partial class Settings
    {
        private readonly Document m_document;
        internal Settings(Document document) { m_document = document; }
        public Categories Categories { get { return new Categories(m_document); } }
    }

    /// <summary>The document's categories.</summary>
    public partial class Categories : IEnumerable
    {
        private readonly Document m_document;
        internal Categories(Document document) { m_document = document; }

        /// <summary>The category, or null when the document has none such.</summary>
        public Category get_Item(BuiltInCategory category)
        {
            return m_document.hasCategory(category) ? m_document.getCategory(category) : null;
        }

        public IEnumerator GetEnumerator() { return m_document.categories.ToList().GetEnumerator(); }
    }

    /// <summary>The parameters bound to the document's elements.</summary>
    public partial class BindingMap
    {
        private readonly Document m_document;
        internal BindingMap(Document document) { m_document = document; }

        /// <summary>Removes the parameter of the definition from every element; false when no element has it.</summary>
        public bool Remove(Definition definition)
        {
            bool removed = false;
            foreach (Element element in m_document.elements)
            {
                List<Parameter> old = element.m_parameters.ToList();
                if (!old.Any(p => p.Definition.Name == definition.Name))
                    continue;
                m_document.change(element, () => { element.m_parameters.Clear(); element.m_parameters.AddRange(old); });
                element.m_parameters.RemoveAll(p => p.Definition.Name == definition.Name);
                removed = true;
            }
            return removed;
        }
    }
}
