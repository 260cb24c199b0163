/*
 * Walks trees of element nodes with visitors and writes properties onto the nodes' elements.
 * Afterwards it reloads into the project document each external family document that a write
 * changed. The default iterator visits a node and then its subtrees depth-first with a single
 * visitor, so state builds up across the whole walk. The top-down iterator hands each child
 * subtree a clone of the visitor, so a value set at a node reaches only that node's descendants.
 * PropertyWriter writes onto the start nodes alone, TreePropertyWriter onto every node below them,
 * and TopDownPropertyWriter lets a node's own valid property replace the inherited one for its
 * subtree.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
	public class ElementTreeDefaultIterator : IElementTreeInternalIterator
	{
		public ElementTreeDefaultIterator() { }
		
		public virtual void traverse(ElementTreeNode node, IElementTreeNodeVisitor visitor)
		{
			// Pre-order: the parent is visited before any of its children, and this same visitor
			// instance sees every node in the tree.
			visitor.visitElementTreeNode(node);
			foreach (ElementTreeNode child in node.getChildren())
			{
				this.traverse(child, visitor);
			}
		}
	}
	
	public class TopDownIterator : IElementTreeInternalIterator
	{
		public TopDownIterator() { }
		
		public virtual void traverse(ElementTreeNode node, IElementTreeNodeVisitor visitor)
		{
			visitor.visitElementTreeNode(node);
			foreach (ElementTreeNode child in node.getChildren())
			{
				// Each child gets its own clone, taken after the parent's visit, so a child
				// subtree's changes to its visitor never reach its siblings. For a root with
				// children A and B, B's visitor copies the state the root left, not the state A
				// left.
				this.traverse(child, visitor.clone());
			}
		}
	}
	
	public class PropertyWriter
	{
		private Document m_projectDoc;
		/// <summary>
		/// A set, so a family document edited through several nodes is reloaded only once; it is
		/// emptied after each reload.
		/// </summary>
		private HashSet<Document> m_modifiedExternalDocuments;
		
		public PropertyWriter(Document projectDoc)
		{
			this.m_projectDoc = projectDoc;
			this.m_modifiedExternalDocuments = new HashSet<Document>();
			if (this.m_projectDoc == null)
			{
				throw new ArgumentNullException();
			}
		}
		
		public void write(IList<ElementTreeNode> startNodes, IElementProperty prop)
		{
			if (startNodes != null && prop != null)
			{
				foreach (ElementTreeNode startNode in startNodes)
				{
					this.write_(startNode, prop);
				}
				// The reload runs after all start nodes are written, so each changed family is
				// loaded into the project once per call.
				this.reloadExternalFamilies();
				return;
			}
			throw new ArgumentNullException();
		}
		
		public void write(ElementTreeNode startNode, IElementProperty prop)
		{
			if (startNode != null && prop != null)
			{
				this.write_(startNode, prop);
				this.reloadExternalFamilies();
				return;
			}
			throw new ArgumentNullException();
		}
		
		/// <summary>
		/// Writes only the given node, not its children; a document is marked for reload only after
		/// a successful write on an external element.
		/// </summary>
		private void write_(ElementTreeNode startNode, IElementProperty prop)
		{
			if (prop.writeProperty(startNode) && startNode.IsExternalElement)
			{
				this.m_modifiedExternalDocuments.Add(startNode.getElement().Document);
			}
		}
		
		private void reloadExternalFamilies()
		{
			FamilyDocumentManager familyDocumentManager = new FamilyDocumentManager();
			foreach (Document current in this.m_modifiedExternalDocuments)
			{
				familyDocumentManager.loadFamily(this.m_projectDoc, current);
			}
			// Clearing keeps the documents from one write call from being reloaded again by the
			// next call.
			this.m_modifiedExternalDocuments.Clear();
		}
	}
	
	public class TreePropertyWriter : IElementTreeNodeVisitor
	{
		private IElementProperty m_prop;
		private Document m_projectDoc;
		private readonly ElementTreeDefaultIterator m_iterator;
		private HashSet<Document> m_modifiedExternalDocuments;
		
		public TreePropertyWriter(Document projectDoc)
		{
			this.m_projectDoc = projectDoc;
			this.m_iterator = new ElementTreeDefaultIterator();
			this.m_modifiedExternalDocuments = new HashSet<Document>();
			if (this.m_projectDoc == null)
			{
				throw new ArgumentNullException();
			}
		}
		
		public virtual IElementTreeNodeVisitor clone()
		{
			// The clone shares the same document set, so writes made through a clone still get
			// their families reloaded by the original.
			return new TreePropertyWriter(this.m_projectDoc)
			{
				m_modifiedExternalDocuments = this.m_modifiedExternalDocuments
			};
		}
		
		public virtual void visitElementTreeNode(ElementTreeNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException();
			}
			if (this.m_prop.writeProperty(node) && node.IsExternalElement)
			{
				this.m_modifiedExternalDocuments.Add(node.getElement().Document);
			}
		}
		
		public void write(IList<ElementTreeNode> startNodes, IElementProperty prop)
		{
			if (startNodes != null && prop != null)
			{
				// Stored before traversal because visitElementTreeNode reads the property from
				// this field.
				this.m_prop = prop;
				foreach (ElementTreeNode startNode in startNodes)
				{
					this.write_(startNode);
				}
				this.reloadExternalFamilies();
				return;
			}
			throw new ArgumentNullException();
		}
		
		public void write(ElementTreeNode startNode, IElementProperty prop)
		{
			if (startNode != null && prop != null)
			{
				this.m_prop = prop;
				this.m_iterator.traverse(startNode, this);
				this.reloadExternalFamilies();
				return;
			}
			throw new ArgumentNullException();
		}
		
		private void write_(ElementTreeNode startNode)
		{
			this.m_iterator.traverse(startNode, this);
		}
		
		private void reloadExternalFamilies()
		{
			FamilyDocumentManager familyDocumentManager = new FamilyDocumentManager();
			foreach (Document current in this.m_modifiedExternalDocuments)
			{
				familyDocumentManager.loadFamily(this.m_projectDoc, current);
			}
			this.m_modifiedExternalDocuments.Clear();
		}
	}
	
	public class TopDownPropertyWriter<TProperty> : IElementTreeNodeVisitor where TProperty : class, IElementProperty
	{
		private Document m_projectDoc;
		/// <summary>
		/// The property in force for the node being visited: the nearest valid one found on the
		/// node or an ancestor, or null above the first such node.
		/// </summary>
		private TProperty m_effectiveProperty;
		private readonly TopDownIterator m_iterator;
		private HashSet<Document> m_modifiedExternalDocuments;
		
		public TopDownPropertyWriter(Document projectDoc)
		{
			this.m_projectDoc = projectDoc;
			this.m_effectiveProperty = default(TProperty);
			this.m_iterator = new TopDownIterator();
			this.m_modifiedExternalDocuments = new HashSet<Document>();
			if (this.m_projectDoc == null)
			{
				throw new ArgumentNullException();
			}
		}
		
		public virtual IElementTreeNodeVisitor clone()
		{
			// The effective property is cloned, so a subtree that overrides it cannot change the
			// copy held by its parent or siblings, while the document set stays shared.
			return new TopDownPropertyWriter<TProperty>(this.m_projectDoc)
			{
				m_effectiveProperty = ((this.m_effectiveProperty != null) ? (TProperty)this.m_effectiveProperty.clone() : default(TProperty)),
				m_modifiedExternalDocuments = this.m_modifiedExternalDocuments
			};
		}
		
		public virtual void visitElementTreeNode(ElementTreeNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException();
			}
			IElementProperty property = node.getPropertyHolder().getProperty(typeof(TProperty));
			if (property != null && property.isPropertyValid())
			{
				// A valid property on this node replaces the inherited one for this node and,
				// through cloning, for its descendants; a missing or invalid one keeps the
				// inherited value.
				this.m_effectiveProperty = (TProperty)property.clone();
			}
			if (this.m_effectiveProperty != null && this.m_effectiveProperty.writeProperty(node) && node.IsExternalElement)
			{
				this.m_modifiedExternalDocuments.Add(node.getElement().Document);
			}
		}
		
		public void write(ElementTreeNode startNode)
		{
			FamilyDocumentManager familyDocumentManager = new FamilyDocumentManager();
			// Reset so that a property left by a previous call does not carry into the new tree.
			this.m_effectiveProperty = default(TProperty);
			this.m_iterator.traverse(startNode, this);
			foreach (Document current in this.m_modifiedExternalDocuments)
			{
				familyDocumentManager.loadFamily(this.m_projectDoc, current);
			}
			this.m_modifiedExternalDocuments.Clear();
		}
	}
	
	public sealed class ElementTreeNodeParameterFilter : IElementTreeNodeFilter
	{
		private ElementParameterFilter m_revitFilter;
		private BuiltInParameter m_revitParam;
		
		public ElementTreeNodeParameterFilter(ElementParameterFilter revitFilter, BuiltInParameter param)
		{
			this.m_revitFilter = revitFilter;
			this.m_revitParam = param;
		}
		
		public bool canBeAppliedToElement(ElementTreeNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException();
			}
			if (node.getElement() == null)
			{
				return false;
			}
			// A node without an element, or whose element lacks the parameter, is outside the
			// filter's scope.
			return Parameters.hasParameter(node.getElement(), this.m_revitParam);
		}
		
		public bool matchesElement(ElementTreeNode node)
		{
			// Nodes the filter cannot apply to count as non-matching instead of being passed to
			// Revit.
			if (!this.canBeAppliedToElement(node))
			{
				return false;
			}
			this.m_revitFilter.GetRules();
			return this.m_revitFilter.PassesFilter(node.getElement());
		}
	}
}
