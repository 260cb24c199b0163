using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
	public static class DocumentHelper
	{
		/// <summary>
		/// The element with the id, or null when the id is null or names no element.
		/// </summary>
		public static Element getElement(this Document doc, ElementId id)
		{
			if (doc == null || id == null)
				return null;

			return doc.GetElement(id);
		}

		/// <summary>
		/// The element with the unique id, or null when it names no element of that type.
		/// </summary>
		public static T getElement<T>(this Document doc, string uniqueId) where T : Element
		{
			if (doc == null || uniqueId == null)
				return null;

			return doc.GetElement(uniqueId) as T;
		}

		public static Element getProjectInfoElement(Document doc)
		{
			return doc.ProjectInformation;
		}

		/// <summary>
		/// The element with the id when it is a T, else null.
		/// </summary>
		public static T getElement<T>(this Document doc, ElementId id) where T : Element
		{
			return getElement(doc, id) as T;
		}

		/// <summary>
		/// The document's category of the built-in category.
		/// </summary>
		public static Category getCategoryForBuiltIn(this Document doc, BuiltInCategory cat)
		{
			return Category.GetCategory(doc, cat);
		}
	}
}
