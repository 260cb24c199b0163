/*
 * A visitor that is handed tree nodes and can copy itself.
 */
namespace BrareRio.DBUtils
{
	public interface IElementTreeNodeVisitor
	{
		IElementTreeNodeVisitor clone();

		void visitElementTreeNode(ElementTreeNode node);
	}
}
