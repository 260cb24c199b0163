namespace BrareRio.DBUtils
{
	/// <summary>
	/// A property of a tree node's element, read from and written to the element.
	/// </summary>
	public interface IElementProperty
	{
		IElementProperty clone();

		bool readProperty(ElementTreeNode node);

		bool writeProperty(ElementTreeNode node);

		bool isPropertyValid();
	}
}
