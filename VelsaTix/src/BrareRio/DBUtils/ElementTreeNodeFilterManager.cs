using System;
using System.Collections.Generic;

namespace BrareRio.DBUtils
{
	/**
	* A filter manager for ElementTreeNode instances.
	* It accepts IElementTreeNodeFilter instances, checks them against a list
	* of nodes and returns the filtered nodes.
	* 
	* @sa [https://en.wikipedia.org/wiki/Composite_pattern]
	* 
	*/
	public class ElementTreeNodeFilterManager
	{
		/**
		* Standard construcor.
		*/
		public ElementTreeNodeFilterManager()
		{
			// The set ignores a second add of the same filter, so each filter is consulted at most
			// once per node.
			m_filters = new HashSet<IElementTreeNodeFilter>();
			m_flags = FilterFlags.None;
		}

		/**
		* Add a filter to the manager.
		* Due to the use of a HashSet, this method will simply do nothing if the filter
		* is already present in the manager.
		* 
		* @param filter a new filter
		*/
		public void addFilter(IElementTreeNodeFilter filter)
		{
			if(filter != null)
			{
				m_filters.Add(filter);
			}
		}

		/**
		* Remove a filter from the manager.
		* Due to the use of a HashSet, this method will simply do nothing if the filter
		* isn't present in the manager.
		* 
		* @param filter a filter to remove.
		*/
		public void removeFilter(IElementTreeNodeFilter filter)
		{
			m_filters.Remove(filter);
		}

		/**
		* Remove all filters.
		*/
		public void removeAllFilters()
		{
			m_filters.Clear();
		}

		/**
		* Apply all filters to a list of nodes.
		* 
		* @param inputNodes a list of nodes whose filtered equivalent is to be created
		* @return a list of nodes that passed the filtering process
		*/
		public IList<ElementTreeNode> applyFilters(IList<ElementTreeNode> inputNodes)
		{
			// copy the list first
			IList<ElementTreeNode> result = Module1.CloneElementTree(inputNodes);

			// With no filters the copy is returned unfiltered, so the Remove_Unappliable flag has
			// no effect in that case.
			if(m_filters.Count > 0)
			{
				// Iterating backwards keeps the remaining indices valid while nodes are removed
				// from the copy.
				for(int i = result.Count - 1; i >= 0; i--)
				{
					ElementTreeNode node = result[i];
					if(!applyFiltersRecursively(node))
					{
						result.Remove(node);
					}
				}
			}

			return result;
		}

		public void setFlags(FilterFlags flags)
		{
			m_flags = flags;
		}

		/**
		* Recursively apply all filters to a particular node.
		* @param node the node to filter.
		* @return true if the filter service should still hold the node, false if the node should be removed.
		*/
		private bool applyFiltersRecursively(ElementTreeNode node)
		{
			// A node no filter can judge is kept unless Remove_Unappliable is set; it is then
			// still walked for its children.
			bool filterFound = false;
			foreach(IElementTreeNodeFilter filter in m_filters)
			{
				if(filter.canBeAppliedToElement(node))
				{
					filterFound = true;
					break;
				}
			}

			// couldn't find a filter that applied to the node.
			if(!filterFound)
			{
				bool removeUnappliable = (m_flags & FilterFlags.Remove_Unappliable) == FilterFlags.Remove_Unappliable;
				if(removeUnappliable)
				{
					return false;
				}
			}

			// Every applicable filter must match; the first mismatch drops the node and its whole
			// subtree.
			foreach(IElementTreeNodeFilter filter in m_filters)
			{
				if(filter.canBeAppliedToElement(node))
				{
					if(filter.matchesElement(node) == false)
					{
						// the node does not match this filter.
						return false;
					}
				}
			}

			// if this is a family node, visit all children recursively...
			IList<ElementTreeNode> children = node.getChildren();
			if(children.Count > 0)
			{
				// Children are pruned from the cloned node, so the input tree is never changed
				// here.
				for(int i = children.Count - 1; i >= 0; i--)
				{
					ElementTreeNode child = children[i];
					if(!applyFiltersRecursively(child))
					{
						node.removeChild(child);
					}
				}

				// If we're interested in removing all childless nodes, remove this one too (now that
				// all useless child nodes have been removed)
				{
					bool removeChildless = (m_flags & FilterFlags.Remove_Childless) == FilterFlags.Remove_Childless;
					// Only a node that had children before pruning can be dropped as childless; a
					// leaf is always kept.
					if(removeChildless && children.Count <= 0)
					{
						return false;
					}
				}
			}

			return true;
		}

		/**
		* All filters of this service.
		*/
		private readonly HashSet<IElementTreeNodeFilter> m_filters;

		/**
		* Flags which configure the behaviour of the filtering process
		*/
		private FilterFlags m_flags;

		/**
		* Flags that influence the behaviour of the filtering service.
		*/
		public enum FilterFlags
		{
			None = 0,
			/// <summary>
			/// Values are single bits so they can be combined with bitwise or.
			/// </summary>
			Remove_Childless = 1 << 0,

			/**
			* Removes every node that could not be filtered by one of the filters registered in the service
			* via a call to applyFilters
			*/
			Remove_Unappliable = 1 << 1,
		}

	}
}
