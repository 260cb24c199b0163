using System;
using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
	public class ElementGeometry
	{
		/// <summary>
		/// The transformation from the symbol's coordinates into the instance's: that of the first
		/// GeometryInstance in the geometry, or the identity when there is none.
		/// </summary>
		public static Transform getSymbolToInstanceTransformation(GeometryElement geometry)
		{
			if (geometry == null)
				throw new ArgumentNullException();

			foreach (GeometryObject obj in geometry)
			{
				GeometryInstance instance = obj as GeometryInstance;
				if (instance != null)
					return instance.Transform;
			}

			return Transform.Identity;
		}
	}
}
