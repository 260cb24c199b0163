using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
	/**
	* A NodeProperty represents a user-modifiable property of a given ElementTreeNode instance.
	* Sub-classes need to implement <code>subClone</code> and <code>subEquals</code> methods.
	* (side note: Sub-classes also need to make sure explictly derive from IEquatable<T> if they want to provide type-safe equals methods!).
	* This class is meant to be used in conjunction with <code>NodePropertyCollector</code> in order to obtain fast
	* property lookups in an ElementTreeNode hierarchy.
	* @sa NodePropertyCollector
	*/
	[Serializable]
	public abstract class NodePropertyBase : IElementProperty, IEquatable<NodePropertyBase>
	{
		/**
		* Standard construcor.
		*/
		protected NodePropertyBase() { }

		/// <summary>
		/// Derived types must return a copy of their own type, since clone passes it on unchanged.
		/// </summary>
		protected abstract IElementProperty subClone();

		protected abstract bool subEquals(NodePropertyBase other);

		/**
		* Read node property values from the node instance into
		* this instance.
		*/
		protected virtual bool subReadProperty(ElementTreeNode node)
		{
			// Defaults report failure so a subclass that overrides nothing never claims a read,
			// write or valid value.
			return false;
		}

		/**
		* Write the user-modified property values stored in this instance
		* into the ElementTreeNode instance.
		* 
		* @param node the node whose element properties will be modified.
		*/
		protected virtual bool subWriteProperty(ElementTreeNode node)
		{
			return false;
		}

		protected virtual bool subIsPropertyValid()
		{
			return false;
		}

		// Implementation of IElementProperty
		public IElementProperty clone()
		{
			return this.subClone();
		}

		public bool readProperty(ElementTreeNode node)
		{
			return this.subReadProperty(node);
		}

		public bool writeProperty(ElementTreeNode node)
		{
			return this.subWriteProperty(node);
		}

		public bool isPropertyValid()
		{
			return this.subIsPropertyValid();
		}

		// Implementation of IEquatable
		public bool Equals(NodePropertyBase other)
		{
			// Equality goes only through subEquals; properties used as dictionary keys also need a
			// matching GetHashCode.
			return this.subEquals(other);
		}
	}

	/**
	* Collect all properties of the visited nodes in a map.
	* @sa PropertyCollector
	*/
	public class NodePropertyCollector<TProperty, TIterator> : IElementTreeNodeVisitor where TProperty : NodePropertyBase, new()
		where TIterator : class, IElementTreeInternalIterator, new()
	{
		/**
		* The resulting map, mapping properties with nodes.
		* Note that this set is not cleared, once the traversal is over.
		* This means either user has to call clear() or set the data once
		* again while performing multiple traversals.
		*/
		private Dictionary<TProperty, List<ElementTreeNode>> m_param2Nodes;

		/// <summary>
		/// The parameterless constructor keeps a fresh prototype, while the other replaces it with
		/// the one passed in.
		/// </summary>
		private TProperty m_prototype = new TProperty();

		/**
		* Standard c'tor.
		*/
		public NodePropertyCollector()
		{
		}

		/**
		* Constructor, takes a <code>BiMPropertySet</code> as prototype.
		*/
		public NodePropertyCollector(TProperty prototype)
		{
			m_iterator = new TIterator();
			m_prototype = prototype;
		}

		/**
		* Clone this node collector instance. The clone function is actually virtual for the reason that 
		* we might want to chose a specific clone function according to the specific node visitor instance at hand.
		*/
		public virtual IElementTreeNodeVisitor clone()
		{
			// The clone shares the same result map, so all clones add to one dictionary.
			NodePropertyCollector<TProperty, TIterator> instance = new NodePropertyCollector<TProperty, TIterator>();

			instance.m_param2Nodes = this.m_param2Nodes;
			return instance;
		}

		/**
		* Collect all properties
		*/
		public void collect(ElementTreeNode startNode, Dictionary<TProperty, List<ElementTreeNode>> param2Nodes)
		{
			// Passing null for either argument throws ArgumentNullException without touching the
			// map.
			if(startNode != null && param2Nodes != null)
			{
				m_param2Nodes = param2Nodes;

				// Make sure the input set is empty...
				param2Nodes.Clear();
				m_iterator.traverse(startNode, this);
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		private TIterator m_iterator = new TIterator();
	}
}
