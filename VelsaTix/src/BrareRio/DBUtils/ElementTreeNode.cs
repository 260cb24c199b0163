/*
 * Builds trees of nodes that wrap Revit elements, dimensions, built-in categories or plain labels.
 * Each node owns a list of child nodes, a holder of typed properties and two hide flags. The
 * public clone calls the subclass's subClone, which makes a node of the same kind around the same
 * element and hands it to cloneBase. cloneBase then clones the children recursively and copies the
 * flags and the property holder. Visitors enter through accept.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace BrareRio
{
  namespace DBUtils
  {
    /// <summary>
    /// Stores at most one property per System.Type key and serves as the property store each tree
    /// node exposes through getPropertyHolder.
    /// </summary>
    public sealed class PropertyHolder
    {
      private Dictionary<Type, IElementProperty> m_properties = new Dictionary<Type, IElementProperty>();

      public PropertyHolder()
      {
      }

      public PropertyHolder assign(PropertyHolder other)
      {
        // The dictionary reference is taken, not copied, so after assign a later add or remove
        // through either holder is seen by both.
        this.m_properties = other.m_properties;
        return this;
      }

      public void addProperty(IElementProperty property)
      {
        // The key is the argument's runtime type, so adding a second property of the same type
        // throws ArgumentException from Dictionary.Add; removeProperty looks up the same key.
        m_properties.Add(property.GetType(), property);
      }

      public void removeProperty(IElementProperty property)
      {
        m_properties.Remove(property.GetType());
      }

      public IElementProperty getProperty(Type propertyId)
      {
        IElementProperty property = null;
        // TryGetValue leaves property null when the type is absent, so callers get null rather
        // than an exception.
        m_properties.TryGetValue(propertyId, out property);
        return property;
      }

      public IElementProperty getOrCreateProperty(Type propertyId)
      {
        IElementProperty property = null;
        if (!m_properties.TryGetValue(propertyId, out property))
        {
          // propertyId must name a type with a public parameterless constructor; the instance is
          // stored under propertyId, so a later call with the same type returns this same object.
          property = Activator.CreateInstance(propertyId) as IElementProperty;
          m_properties.Add(propertyId, property);
        }
        return property;
      }
    }

    /// <summary>
    /// Two per-node flags, both false on construction; assign copies them by value, unlike
    /// PropertyHolder.assign.
    /// </summary>
    public sealed class NodeVisualizationSettings
    {
      private bool hide;
      private bool hideChildren;

      public NodeVisualizationSettings()
      {
        this.hide = false;
        this.hideChildren = false;
      }

      public NodeVisualizationSettings assign(NodeVisualizationSettings other)
      {
        this.hide = other.hide;
        this.hideChildren = other.hideChildren;
        return this;
      }

      public bool Hide
      {
        get { return this.hide; }
        set { this.hide = value; }
      }

      public bool HideChildren
      {
        get { return this.hideChildren; }
        set { this.hideChildren = value; }
      }
    }

    public abstract class ElementTreeNode : IDisposable
    {
      private bool isExternalElement;

      protected List<ElementTreeNode> m_children = new List<ElementTreeNode>();
      protected readonly PropertyHolder m_propertyHolder = new PropertyHolder();
      protected readonly NodeVisualizationSettings m_visSettings = new NodeVisualizationSettings();

      protected ElementTreeNode()
      {
        this.isExternalElement = false;
      }

      public abstract Element getElement();

      public abstract string getText();

      protected abstract ElementTreeNode subClone();

      public void addChild(ElementTreeNode child)
      {
        m_children.Add(child);
      }

      public void removeChild(ElementTreeNode child)
      {
        m_children.Remove(child);
      }

      public IList<ElementTreeNode> getChildren()
      {
        // Returns the list itself, not a copy, so a caller that adds or removes items changes this
        // node's children.
        return m_children;
      }

      public ElementTreeNode getFirstChild(string text)
      {
        foreach (ElementTreeNode child in m_children)
        {
          // string.CompareTo compares using the current culture; the first child in insertion
          // order whose text matches is returned, and null when none does.
          if (text.CompareTo(child.getText()) == 0)
            return child;
        }
        return null;
      }

      public ElementTreeNode clone()
      {
        // The new node wraps the same element, dimension or document reference as the source, so
        // those Revit objects are shared between source and clone.
        return subClone();
      }

      public PropertyHolder getPropertyHolder()
      {
        return m_propertyHolder;
      }

      public NodeVisualizationSettings getVisualizationSettings()
      {
        return m_visSettings;
      }

      public void accept(IElementTreeNodeVisitor visitor)
      {
        // Always calls visitElementTreeNode with the node typed as the base class, whatever its
        // concrete class.
        visitor.visitElementTreeNode(this);
      }

      public bool IsExternalElement
      {
        get { return this.isExternalElement; }
        set { this.isExternalElement = value; }
      }

      /// <summary>
      /// Children are cloned deeply, but the property dictionary is shared with the source through
      /// assign while the visibility flags are copied.
      /// </summary>
      protected void cloneBase(ElementTreeNode clone)
      {
        foreach (ElementTreeNode child in m_children)
        {
          // subClone on each child runs cloneBase again, so this recurses down the whole subtree
          // and gives the clone new child nodes.
          clone.m_children.Add(child.subClone());
        }

        clone.isExternalElement = this.isExternalElement;
        clone.m_propertyHolder.assign(m_propertyHolder);
        clone.m_visSettings.assign(m_visSettings);
      }

      protected virtual void Dispose(bool disposing)
      {
      }

      public void Dispose()
      {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
    }

    /// <summary>
    /// A node that carries only a label and returns no Revit element.
    /// </summary>
    public sealed class NullNode : ElementTreeNode
    {
      private string m_text;

      public NullNode(string text)
      {
        m_text = text;
      }

      public override Element getElement()
      {
        return null;
      }

      public override string getText()
      {
        return m_text;
      }

      protected override ElementTreeNode subClone()
      {
        NullNode node = new NullNode(m_text);
        cloneBase(node);
        return node;
      }
    }

    public sealed class CategoryNode : ElementTreeNode
    {
      private Document m_doc;
      private string m_text;
      private BuiltInCategory m_category;

      public CategoryNode(BuiltInCategory category, Document doc)
      {
        m_doc = doc;
        m_category = category;
        // The check runs after the fields are set; a null document throws ArgumentNullException,
        // so getText can use m_doc without a check.
        if (m_doc == null)
          throw new ArgumentNullException();
      }

      public override Element getElement()
      {
        return null;
      }

      public override string getText()
      {
        // Prefers the category's name in the document; if the document has no such category it
        // falls back to the enum name, such as OST_Walls.
        Category category = m_doc.Settings.Categories.get_Item(m_category);
        if (category != null)
          return category.Name;

        return m_category.ToString();
      }

      protected override ElementTreeNode subClone()
      {
        CategoryNode node = new CategoryNode(m_category, m_doc);
        cloneBase(node);
        return node;
      }

      public BuiltInCategory getCategory()
      {
        return m_category;
      }
    }

    public sealed class ElementNode : ElementTreeNode
    {
      private Element m_revitElement;

      public ElementNode(Element element)
      {
        m_revitElement = element;
      }

      public override Element getElement()
      {
        return m_revitElement;
      }

      public override string getText()
      {
        return m_revitElement.Name;
      }

      protected override ElementTreeNode subClone()
      {
        ElementNode node = new ElementNode(m_revitElement);
        cloneBase(node);
        return node;
      }
    }

    public sealed class DimensionNode : ElementTreeNode
    {
      private Dimension m_dimensionElement;

      public DimensionNode(Dimension dimensionElement)
      {
        m_dimensionElement = dimensionElement;
      }

      public override Element getElement()
      {
        return m_dimensionElement;
      }

      public override string getText()
      {
        return m_dimensionElement.Name;
      }

      protected override ElementTreeNode subClone()
      {
        DimensionNode node = new DimensionNode(m_dimensionElement);
        cloneBase(node);
        return node;
      }
    }
  }
}
