/*
 * Base class for node properties that routes each public operation to a protected hook, so
 * subclasses override only the hooks. The read, write and validity hooks return false unless they
 * are overridden. A property that does not override them is therefore always invalid, and its
 * writes report no change.
 */
using System;

namespace BrareRio.DBUtils
{
	[Serializable]
	public abstract class NodePropertyBase : IElementProperty, IEquatable<NodePropertyBase>
	{
		protected NodePropertyBase() { }
		
		protected abstract IElementProperty subClone();
		
		protected abstract bool subEquals(NodePropertyBase other);
		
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
		
		public bool Equals(NodePropertyBase other)
		{
			return this.subEquals(other);
		}
		
		protected virtual bool subReadProperty(ElementTreeNode node)
		{
			return false;
		}
		
		protected virtual bool subWriteProperty(ElementTreeNode node)
		{
			return false;
		}
		
		protected virtual bool subIsPropertyValid()
		{
			return false;
		}
	}
}
