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

		/// <summary>
		/// The direction from the view's scene towards the viewer.
		/// </summary>
		public static XYZ getViewDirection(View view)
		{
			return view.ViewDirection;
		}

		/// <summary>
		/// The plane through the view's origin, normal to its view direction.
		/// </summary>
		public static Plane getCutPlane(View view)
		{
			return new Plane(view.ViewDirection, view.Origin);
		}

		public enum Visibility
		{
			VISIBLE,
			NOT_SET_HIDDEN
		}

		public static Visibility getVisibility(this View view, Category category)
		{
			return view.GetVisibility(category) ? Visibility.VISIBLE : Visibility.NOT_SET_HIDDEN;
		}

		/// <summary>
		/// Shows or hides the category in the view; false when the view does not let it be set.
		/// </summary>
		public static bool setVisibility(this View view, Category category, bool visible)
		{
			try
			{
				view.SetVisibility(category, visible);
				return true;
			}
			catch (Autodesk.Revit.Exceptions.ApplicationException)
			{
				return false;
			}
		}
	}
}
