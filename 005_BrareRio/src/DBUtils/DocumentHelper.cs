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
		/// The project information element of the document.
		/// </summary>
		public static Element getProjectInfoElement(Document doc)
		{
			return doc.ProjectInformation;
		}
	}
}
