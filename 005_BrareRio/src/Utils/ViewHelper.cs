using System.Linq;
using Autodesk.Revit.DB;

namespace BrareRio.Utils
{
	public static class ViewHelper
	{
		/// <summary>
		/// The first view of the type that is not a template, or null.
		/// </summary>
		public static T getFirstView<T>(Document doc) where T : View
		{
			return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().FirstOrDefault(v => !v.IsTemplate);
		}
	}
}
