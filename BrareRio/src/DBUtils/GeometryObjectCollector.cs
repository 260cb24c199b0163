/*
 * Gathers edges, faces or solids from a Revit GeometryElement and keeps only the objects that pass
 * every registered filter. The public collectGeometryObjects asks the subclass's
 * subCollectGeometryObjects for raw candidates and then runs each one through the filters in the
 * order they were added. Each subclass first takes solids lying directly in the element. Only when
 * that finds nothing and the standalone flag is set does it go one level into GeometryInstance
 * objects and read their symbol geometry, either in symbol coordinates or transformed by the
 * instance. Both flags are read during collection, so they must be set before
 * collectGeometryObjects is called.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BrareRio.Utils;

namespace BrareRio.DBUtils
{
	public abstract class GeometryObjectCollector
	{
		/// <summary>
		/// Filters are evaluated in insertion order. Adding the same filter twice is allowed, and
		/// it is then evaluated twice.
		/// </summary>
		private List<IGeometryObjectFilter> m_filters = new List<IGeometryObjectFilter>();
		/// <summary>
		/// When true, symbol geometry is read with the instance's Transform applied. When false
		/// (the default), it stays in the symbol's own coordinates.
		/// </summary>
		private bool m_convertFromSymbolToInstanceCoordinates = false;
		/// <summary>
		/// When true (the default), the subclasses may fall back to the symbol geometry of
		/// GeometryInstance objects if the element itself yields nothing.
		/// </summary>
		private bool m_collectSymbolGeometryIfStandalone = true;

		protected GeometryObjectCollector()
		{
		}

		public void addFilter(IGeometryObjectFilter filter)
		{
			m_filters.Add(filter);
		}

		/// <summary>
		/// Returns a reference to the first filter of type T found, or
		/// null if no filter of that type was added.
		/// </summary>
		public T getFilter<T>() where T : IGeometryObjectFilter
		{
			foreach (IGeometryObjectFilter filter in m_filters)
			{
				// This is an exact type match, so a filter of a class derived from T is not
				// returned. Among filters of exactly type T, the first one added wins.
				if (filter.GetType() == typeof(T))
					return (T)filter;
			}

			return default(T);
		}


		public void setConvertFromSymbolToInstanceCoordinates(bool convert)
		{
			m_convertFromSymbolToInstanceCoordinates = convert;
		}

		public bool getConvertFromSymbolToInstanceCoordinates()
		{
			return m_convertFromSymbolToInstanceCoordinates;
		}

		public void setCollectSymbolGeometryIfStandalone(bool collect)
		{
			m_collectSymbolGeometryIfStandalone = collect;
		}

		public bool getCollectSymbolGeometryIfStandalone()
		{
			return m_collectSymbolGeometryIfStandalone;
		}

		public IList<GeometryObject> collectGeometryObjects(
			GeometryElement geometryElement)
		{
			if (geometryElement == null)
				throw new ArgumentNullException();

			// The subclass only gathers candidates, and filtering is done once here for all of
			// them.
			IList<GeometryObject> objects = subCollectGeometryObjects(
				geometryElement);

			List<GeometryObject> objectsPassingFilters = new List<GeometryObject>();

			bool passesAllFilters;
			foreach (GeometryObject o in objects)
			{
				passesAllFilters = true;
				// An object is kept only if every filter returns true, so with no filters every
				// collected object is kept. Checking stops at the first filter that rejects.
				foreach (IGeometryObjectFilter filter in m_filters)
				{
					try
					{
						if (filter.passesFilter(o) == false)
						{
							passesAllFilters = false;
							break;
						}
					}
					catch (Exception exception)
					{
						// A filter that throws counts as a rejection of this object only. The
						// error is logged and the outer loop continues with the next object.
						Application.instance().logError(
							"Filtering failed.", exception);

						passesAllFilters = false;
						break;
					}
				}

				if (passesAllFilters)
					objectsPassingFilters.Add(o);
			}

			return objectsPassingFilters;
		}

		/// <summary>
		/// Implementations must return a list that is not null, because the base class enumerates
		/// it directly.
		/// </summary>
		protected abstract IList<GeometryObject> subCollectGeometryObjects(
			GeometryElement geometryElement);
	} // end public abstract class GeometryObjectCollector


	/// <summary>
	/// Collects all Edges within a GeometryElement and all its child elements.
	/// </summary>
	public class EdgeCollector : GeometryObjectCollector
	{
		public EdgeCollector()
		{}

		/// <summary>
		/// For example, an element whose geometry holds a Solid returns that solid's edges and
		/// skips the instance branch. An element holding only a GeometryInstance returns the edges
		/// of the solids in its symbol geometry.
		/// </summary>
		protected override IList<GeometryObject> subCollectGeometryObjects(
			Autodesk.Revit.DB.GeometryElement geometryElement)
		{
			IList<GeometryObject> edges = collectEdges(geometryElement);

			// The fallback runs only when no top-level edges were found. An element that mixes
			// solids and instances therefore returns only the top-level edges.
			if (edges.Count == 0 && getCollectSymbolGeometryIfStandalone())
			{
				foreach (GeometryObject obj in geometryElement)
				{
					GeometryInstance instance = obj as GeometryInstance;
					if (instance == null)
						continue;
					
					GeometryElement geoElem = null;

					if (getConvertFromSymbolToInstanceCoordinates())
						geoElem = instance.GetSymbolGeometry(instance.Transform);
					else
						geoElem = instance.GetSymbolGeometry();

					// Appending works because collectEdges returns a writable List.
					foreach (GeometryObject edge in collectEdges(geoElem))
						edges.Add(edge);
				}
			}

			return edges;
		}

		private IList<GeometryObject> collectEdges(Autodesk.Revit.DB.GeometryElement geoElem)
		{
			List<GeometryObject> result = new List<GeometryObject>();

			// Only Solid objects contribute. Other objects, including nested GeometryInstance
			// objects, are skipped and not searched further.
			foreach (GeometryObject obj in geoElem)
			{
				Solid solid = obj as Solid;
				if (solid == null)
					continue;
				
				foreach (Edge edge in solid.Edges)
					result.Add(edge);
			}

			return result;
		}
	} // end public class EdgeCollector




	/// <summary>
	/// Collects all Faces within a GeometryElement and all its child elements.
	/// </summary>
	public class FaceCollector : GeometryObjectCollector
	{
		public FaceCollector()
		{}

		/// <summary>
		/// Works like EdgeCollector's method, but gathers Solid.Faces instead of edges.
		/// </summary>
		protected override IList<GeometryObject> subCollectGeometryObjects(
			Autodesk.Revit.DB.GeometryElement geometryElement)
		{
			IList<GeometryObject> faces = collectFaces(geometryElement);

			if (faces.Count == 0 && getCollectSymbolGeometryIfStandalone())
			{
				foreach (GeometryObject obj in geometryElement)
				{
					GeometryInstance instance = obj as GeometryInstance;
					if (instance == null)
						continue;
					
					GeometryElement geoElem = null;

					if (getConvertFromSymbolToInstanceCoordinates())
						geoElem = instance.GetSymbolGeometry(instance.Transform);
					else
						geoElem = instance.GetSymbolGeometry();

					// The symbol's faces are appended to the same list, one instance after
					// another.
					foreach (GeometryObject face in collectFaces(geoElem))
						faces.Add(face);
				}
			}

			return faces;
		}

		private IList<GeometryObject> collectFaces(Autodesk.Revit.DB.GeometryElement geoElem)
		{
			List<GeometryObject> result = new List<GeometryObject>();

			foreach (GeometryObject obj in geoElem)
			{
				Solid solid = obj as Solid;
				if (solid == null)
					continue;
				
				foreach (Face face in solid.Faces)
					result.Add(face);
			}

			return result;
		}
	} // end public class FaceCollector



	/// <summary>
	/// Collects all Solids within a GeometryElement and all its child elements.
	/// </summary>
	public class SolidCollector : GeometryObjectCollector
	{
		public SolidCollector()
		{}

		/// <summary>
		/// Works like EdgeCollector's method, but keeps whole solids that pass isValidSolid.
		/// </summary>
		protected override IList<GeometryObject> subCollectGeometryObjects(
			Autodesk.Revit.DB.GeometryElement geometryElement)
		{
			IList<GeometryObject> solids = collectSolids(geometryElement);

			if (solids.Count == 0 && getCollectSymbolGeometryIfStandalone())
			{
				foreach (GeometryObject obj in geometryElement)
				{
					GeometryInstance instance = obj as GeometryInstance;
					if (instance == null)
						continue;
					
					GeometryElement geoElem = null;

					if (getConvertFromSymbolToInstanceCoordinates())
						geoElem = instance.GetSymbolGeometry(instance.Transform);
					else
						geoElem = instance.GetSymbolGeometry();

					foreach (GeometryObject solid in collectSolids(geoElem))
						solids.Add(solid);
				}
			}

			return solids;
		}

		private IList<GeometryObject> collectSolids(Autodesk.Revit.DB.GeometryElement geoElem)
		{
			List<GeometryObject> result = new List<GeometryObject>();

			foreach (GeometryObject obj in geoElem)
			{
				Solid solid = obj as Solid;
				// Degenerate solids are dropped here, so empty solids never reach the filters.
				if (!isValidSolid(solid))
					continue;
				
				result.Add(solid);
			}

			return result;
		}

		/// <summary>
		/// A solid is accepted only if it is not null, its volume and surface area are not zero
		/// according to BrareRio.Utils.Math.isZero, it has more than two faces and it has at least
		/// one edge. For example, a solid with volume 0 is rejected by the first test.
		/// </summary>
		private static bool isValidSolid(Solid solid)
		{
			if (solid == null
				|| BrareRio.Utils.Math.isZero(solid.Volume)
				|| BrareRio.Utils.Math.isZero(solid.SurfaceArea))
			{
				return false;
			}

			if (solid.Faces.Size <= 2
				|| solid.Edges.IsEmpty)
			{
				return false;
			}

			return true;
		}
	} // end public class SolidCollector
} // end namespace BrareRio.DBUtils
