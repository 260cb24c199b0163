using System;
using System.Collections.Generic;

namespace BrareRio.DBUtils
{
    /// <summary>
    /// Visitor that asks its prototype property to read each node visited by the iterator; the
    /// iterator type decides the traversal order and which nodes are reached.
    /// </summary>
    public class NodePropertyCollector<TProperty, TIterator> : IElementTreeNodeVisitor
        where TProperty : NodePropertyBase, new()
        where TIterator : class, IElementTreeInternalIterator, new()
    {
        // members
        private Dictionary<TProperty, List<ElementTreeNode>> m_param2Nodes;
        private TProperty m_prototype = new TProperty();
        private TIterator m_iterator = new TIterator();

        // constructor
        public NodePropertyCollector()
        {
        }

        // constructor
        public NodePropertyCollector(TProperty prototype)
        {
            m_iterator = new TIterator();
            m_prototype = prototype;
        }

        // override the virtual clone function to ensure that the right instance type is returned
        public virtual IElementTreeNodeVisitor clone()
        {
            // The clone shares the same result dictionary, not a copy, and reads with a copy of this
            // prototype.
            NodePropertyCollector<TProperty, TIterator> c = new NodePropertyCollector<TProperty, TIterator>((TProperty)m_prototype.clone());
            c.m_param2Nodes = m_param2Nodes;

            return c;
        }

        // override the virtual function that is assigned to the visitor class
        public virtual bool subApply(ElementTreeNode actNode)
        {
            // Only reads the node into the single prototype instance, so each visit overwrites the
            // values left by the previous node.
            return m_prototype.readProperty(actNode);
        }

        /// <summary>
        /// Reads the node into a clone of the prototype and files the node under the equal
        /// property; a node whose property cannot be read is left out.
        /// </summary>
        public virtual void visitElementTreeNode(ElementTreeNode node)
        {
            TProperty property = (TProperty)m_prototype.clone();
            if (!property.readProperty(node))
            {
                return;
            }

            List<ElementTreeNode> nodes;
            if (!m_param2Nodes.TryGetValue(property, out nodes))
            {
                nodes = new List<ElementTreeNode>();
                m_param2Nodes[property] = nodes;
            }
            nodes.Add(node);
        }

        // collect the predefined value
        public void collect(ElementTreeNode startNode, Dictionary<TProperty, List<ElementTreeNode>> param2Nodes)
        {
            //find all nodes with given type
            if (startNode != null && param2Nodes != null)
            {
                // The caller's dictionary is stored by reference and cleared, so any earlier
                // contents are lost even if traversal then throws.
                m_param2Nodes = param2Nodes;

                //clear the dictionary
                param2Nodes.Clear();

                //search for the necessary node types
                m_iterator.traverse(startNode, this);
            }
            else
            {
                // Raised when either the start node or the dictionary is null; nothing is cleared
                // or traversed in that case.
                throw new ArgumentNullException();
            }
        }
    }
}
