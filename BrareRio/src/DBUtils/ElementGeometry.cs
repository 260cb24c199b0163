using System;
using System.Collections.Generic;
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

		private readonly XYZ m_center;

		private ElementGeometry(XYZ center)
		{
			m_center = center;
		}

		/// <summary>
		/// The geometry of the element, placed at the centre of its bounding box.
		/// </summary>
		public static ElementGeometry createGeometry(Element element)
		{
			BoundingBoxXYZ box = element.get_BoundingBox(null);
			if (box == null)
				throw new ArgumentException("The element has no geometry.");

			return new ElementGeometry((box.Min + box.Max) * 0.5);
		}

		/// <summary>
		/// The signed distance of the geometry's centre from the plane, along its normal.
		/// </summary>
		public double distanceToPlane(Plane plane)
		{
			return plane.Normal.DotProduct(m_center - plane.Origin);
		}

		/// <summary>
		/// The volume of the element's solids as they stand in the model, in cubic feet.
		/// </summary>
		public static double calculateElementVolume(Element element)
		{
			return calculateVolume(element, false);
		}

		/// <summary>
		/// The volume of the instance's family symbol geometry, before cuts and joins, in cubic feet.
		/// </summary>
		public static double calculateOriginalElementVolume(FamilyInstance instance)
		{
			return calculateVolume(instance, true);
		}

		private static double calculateVolume(Element element, bool symbolGeometry)
		{
			double volume = 0.0;
			GeometryElement geometry = element.get_Geometry(new Options());
			if (geometry == null)
				return volume;

			foreach (GeometryObject obj in geometry)
			{
				GeometryInstance instance = obj as GeometryInstance;
				GeometryElement objects = instance == null ? null : symbolGeometry ? instance.GetSymbolGeometry() : instance.GetInstanceGeometry();
				foreach (GeometryObject part in objects ?? (IEnumerable<GeometryObject>)new[] { obj })
				{
					Solid solid = part as Solid;
					if (solid != null)
						volume += solid.Volume;
				}
			}
			return volume;
		}
	}
}
