using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
	public static class Filtering
	{
		/// <summary>
		/// The elements of the category that are no element types; of the class as well when
		/// filterByClass is set (a class such as Element that the host cannot filter by is passed
		/// with false).
		/// </summary>
		public static IList<Element> getElementsOfClassAndCategory(Type type, BuiltInCategory category, Document doc, bool filterByClass)
		{
			FilteredElementCollector collector = new FilteredElementCollector(doc).OfCategory(category).WhereElementIsNotElementType();
			if (filterByClass)
				collector.OfClass(type);

			return collector.ToElements();
		}
	}
}
