using System;
using System.Collections.Generic;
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
			getElementsInView(doc, doc.ActiveView, ref elements);
			return elements;
		}

		/// <summary>
		/// Adds the elements that the view shows, element types left out, to the set.
		/// </summary>
		public static void getElementsInView(Document doc, View view, ref ElementSet elements)
		{
			foreach (Element elem in new FilteredElementCollector(doc, view.Id).WhereElementIsNotElementType())
				elements.Insert(elem);
		}

		public enum NumericComparisonType
		{
			Equals
		}

		/// <summary>
		/// A filter passing the elements whose parameter equals the text; Equals is the only
		/// comparison.
		/// </summary>
		public static ElementParameterFilter createParameterFilter(BuiltInParameter parameterId, NumericComparisonType comparison, string value)
		{
			return new ElementParameterFilter(ParameterFilterRuleFactory.CreateEqualsRule(new ElementId(parameterId), value, true));
		}

		/// <summary>
		/// A filter passing the elements whose parameter equals the number, in internal units, up
		/// to rounding.
		/// </summary>
		public static ElementParameterFilter createParameterFilter(BuiltInParameter parameterId, NumericComparisonType comparison, double value)
		{
			return new ElementParameterFilter(ParameterFilterRuleFactory.CreateEqualsRule(new ElementId(parameterId), value, 1e-9));
		}

		public static ElementParameterFilter createParameterFilter(BuiltInParameter parameterId, NumericComparisonType comparison, int value)
		{
			return new ElementParameterFilter(ParameterFilterRuleFactory.CreateEqualsRule(new ElementId(parameterId), value));
		}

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
