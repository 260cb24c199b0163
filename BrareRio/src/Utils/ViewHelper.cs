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

		/// <summary>
		/// Whether the view shows a category, or hides it by its own setting.
		/// </summary>
		public enum Visibility
		{
			VISIBLE,
			NOT_SET_HIDDEN
		}

		public static bool canVisibilityBeSet(this View view, BuiltInCategory category)
		{
			return view.CanCategoryBeHidden(new ElementId(category));
		}

		public static Visibility getVisibility(this View view, Category category)
		{
			return view.GetVisibility(category) ? Visibility.VISIBLE : Visibility.NOT_SET_HIDDEN;
		}

		/// <summary>
		/// Shows or hides the category in the view; false when the view cannot hide it.
		/// </summary>
		public static bool setVisibility(this View view, Category category, bool visible)
		{
			if (!view.CanCategoryBeHidden(category.Id))
				return false;

			view.SetVisibility(category, visible);
			return true;
		}
	}
}
