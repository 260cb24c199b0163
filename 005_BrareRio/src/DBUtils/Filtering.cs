using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
	public static class Filtering
	{
		/// <summary>
		/// The elements of the category, and of the class when filterByClass is set (the host
		/// filters by no class as general as Element).
		/// </summary>
		public static IList<Element> getElementsOfClassAndCategory(Type type, BuiltInCategory category, Document doc, bool filterByClass)
		{
			FilteredElementCollector collector = new FilteredElementCollector(doc).OfCategory(category);
			if (filterByClass)
				collector.OfClass(type);

			return collector.ToElements();
		}
	}
}
