using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
	public static class Filtering
	{
		/// <summary>
		/// The elements, not element types, that the document's active view shows.
		/// </summary>
		public static ElementSet getElementsInActiveView(Document doc)
		{
			ElementSet elements = new ElementSet();
			foreach (Element element in new FilteredElementCollector(doc, doc.ActiveView.Id).WhereElementIsNotElementType())
				elements.Insert(element);

			return elements;
		}
	}
}
