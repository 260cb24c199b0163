namespace BrareRio.DBUtils
{
	/// <summary>
	/// Walks a tree from the node on and hands each node it reaches to the visitor.
	/// </summary>
	public interface IElementTreeInternalIterator
	{
		void traverse(ElementTreeNode node, IElementTreeNodeVisitor visitor);
	}
}
