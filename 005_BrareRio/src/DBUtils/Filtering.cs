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
	}
}
