namespace BrareRio.DBUtils
{
	public interface IElementTreeNodeFilter
	{
		/// <summary>
		/// Whether the filter can judge the node at all.
		/// </summary>
		bool canBeAppliedToElement(ElementTreeNode node);

		bool matchesElement(ElementTreeNode node);
	}
}
