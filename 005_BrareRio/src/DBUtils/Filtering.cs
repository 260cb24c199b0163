using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
	public static class Filtering
	{
		/// <summary>
		/// Adds the elements that the view shows, element types left out, to the set.
		/// </summary>
		public static void getElementsInView(Document doc, View view, ref ElementSet elements)
		{
			foreach (Element elem in new FilteredElementCollector(doc, view.Id).WhereElementIsNotElementType())
			{
				elements.Insert(elem);
			}
		}
	}
}
