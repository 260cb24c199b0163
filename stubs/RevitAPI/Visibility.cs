// Stand-in for the host's API (Revit 2014 era), not the real product: the categories a view hides,
// and the list of a document's categories. A document has every built-in category; a value that
// names none (written by another version of the host) is no category. A view can hide any
// category. In the model file a view lists the categories it hides:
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

    /// <summary>The document's categories: every built-in category, as in a project of the host.</summary>
    public partial class Categories : IEnumerable
    {
        public IEnumerator GetEnumerator()
        {
            return Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>().Select(get_Item).Where(c => c != null).ToList().GetEnumerator();
        }
    }
}
