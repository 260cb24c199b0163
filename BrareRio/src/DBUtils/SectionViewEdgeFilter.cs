using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using BrareRio.Utils;

namespace BrareRio.DBUtils
{
    /// <summary>
    /// Filters edges that are contained within the ViewSection crop box. Edge detection works on a strictly 2D basis. That is, it only takes into account x and z axis of the section.
    /// Edge filter for a section view: an edge passes when its projection into the view plane
    /// overlaps an edge of the current element that already lies in that plane.
    /// </summary>
    public class SectionViewEdgeFilter
       : GeometryObjectFilterBase
    {
        Autodesk.Revit.DB.ViewSection m_view;
        ViewCropFilter m_cropFilter;
        Autodesk.Revit.DB.Plane m_viewPlane;
        List<Curve> m_edgesInViewPlane = new List<Curve>();


        public SectionViewEdgeFilter(Autodesk.Revit.DB.ViewSection view)
            : base()
        {
            if (view == null)
            {
                throw new System.ArgumentNullException();
            }
            m_view = view;
            m_cropFilter = new ViewCropFilter(view);
            // The plane normal is the view direction through the view origin, so projecting into
            // it flattens depth and keeps only the section's 2D extent.
            m_viewPlane = new Plane(view.ViewDirection, view.Origin);
        }

        public void setElement(Autodesk.Revit.DB.Element elem)
        {
            // Cleared first so edges of a previously set element never leak into the test for this
            // one.
            m_edgesInViewPlane.Clear();

            Autodesk.Revit.DB.Options opt = new Options();
            // Passing the view asks for the geometry as shown in this view, which the plane filter
            // below then narrows to edges lying in the view plane.
            opt.View = m_view;
            opt.ComputeReferences = false;

            Autodesk.Revit.DB.GeometryElement geoElement = elem.get_Geometry(opt);

            EdgeCollector collector = new EdgeCollector();
            collector.addFilter(new ViewPlaneFilter(m_view));

            IList<Autodesk.Revit.DB.GeometryObject> geo = collector.collectGeometryObjects(geoElement);

            foreach (Autodesk.Revit.DB.GeometryObject obj in geo)
            {
                Autodesk.Revit.DB.Edge edge = obj as Autodesk.Revit.DB.Edge;
                if (edge != null && edge.AsCurve() != null)
                {
                    Autodesk.Revit.DB.Curve clone = edge.AsCurve().Clone();
                    // Unbound so that an overlap test against a projected edge is not limited to
                    // the segment's original end points.
                    clone.MakeUnbound();

                    m_edgesInViewPlane.Add(clone);
                }
            }
        }

        /// <summary>
        /// Throws on null and on any non-edge object; only edges are ever accepted.
        /// </summary>
        protected override bool subPassesFilter(Autodesk.Revit.DB.GeometryObject geo)
        {
            if (geo == null)
            {
                throw new System.ArgumentNullException();
            }
            Autodesk.Revit.DB.Edge edge = geo as Autodesk.Revit.DB.Edge;
            if (edge == null)
            {
                throw new NotImplementedException("ViewPlaneFilter currently only supports edges.");
            }

            try
            {
                // With no in-plane edges from setElement, every edge goes to the crop filter
                // instead.
                if (m_edgesInViewPlane.Count > 0)
                {
                    Curve projected = null;
                    try
                    {
                        projected = CurveGeometryHelper.orthoProjectIntoPlane(edge.AsCurve(), m_viewPlane);
                    }
                    catch (System.Exception e)
                    {
                        // Catch Autodesk.Revit.Exceptions.ArgumentException.
                        // Curve has zero length.
                        projected = null;
                    }
                    // Zero-length edges end up here as well, through the caught exception above.
                    if (projected == null)
                    {
                        // Edge cannot be projected into view plane.
                        return false;
                    }

                    foreach (Autodesk.Revit.DB.Curve inPlane in m_edgesInViewPlane)
                    {
                        try
                        {
                            Autodesk.Revit.DB.SetComparisonResult ret = inPlane.Intersect(projected);
                            if (ret == Autodesk.Revit.DB.SetComparisonResult.Overlap)
                            {
                                // The first overlapping in-plane edge decides the result; the
                                // remaining edges are not checked.
                                return true;
                            }
                        }
                        catch (System.Exception e)
                        {
                            // Intersect throws an Autodesk.Revit.Exceptions.ArgumentException if curves are e.g. overlapping lines.
                            // We interpret this as not intersecting since the extends of the view are still within the view plane and should be rejected.
                            Debug.rvt_assert(false);
                            // One failed intersect rejects the edge outright, even when later
                            // in-plane edges might have overlapped.
                            return false;
                        }
                    }
                    return false;
                }
                // m_edgesInViewPlane has no edges, fall back to viewCropFilter.
                return m_cropFilter.passesFilter(geo);
            }
            catch (System.Exception e)
            {
                // Any other failure is logged and treated as not passing, so the caller never sees
                // an exception from here.
                Debug.rvt_assert(false);
                Application.instance().logError("SectionViewEdgeFilter failed.", e);
                return false;
            }
        }
    }
}
