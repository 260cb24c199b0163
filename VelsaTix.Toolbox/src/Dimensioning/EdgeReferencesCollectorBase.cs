/*
 * Shared skeleton for collectors that turn element edges into Revit references for dimensioning.
 * The constructor fixes the geometry options once. subCollectReferences then registers filters on
 * one shared geometry collector and reads each element's geometry. It lets the subclass's
 * collectElementEdges pick the edges and converts them to references through an
 * EdgeReferencesHelper. Finally it hands the array to onAllReferencesCollected, where a subclass
 * may rewrite it. The Helper property is only set once subCollectReferences has started.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

using BrareRio;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.Dimensioning
{
    internal abstract class EdgeReferencesCollectorBase : ReferenceCollector
    {
        /// <summary>
        /// References must be computed, or the edges carry no Reference that a dimension could
        /// attach to.
        /// </summary>
        private Options m_geometryOptions = new Options();
        private EdgeReferencesHelper m_helper;

        /// <summary>
        /// Base and subclasses share this one instance, so filters added in subclass constructors
        /// act together with those added during collection.
        /// </summary>
        private GeometryObjectCollector m_geometryCollector = new EdgeCollector();

        protected GeometryObjectCollector GeometryCollector { get { return m_geometryCollector; } }

        protected EdgeReferencesHelper Helper { get { return m_helper; } }

        protected abstract IList<GeometryObject> collectElementEdges(XYZ direction, XYZ normal, Element elem, GeometryElement geomElem);

        protected EdgeReferencesCollectorBase(Document doc)
            : base(doc)
        {
            m_geometryOptions.ComputeReferences = true;
            m_geometryOptions.DetailLevel = ViewDetailLevel.Fine;
            int detailLevel = 0;
            // Detail level starts at Fine. It follows the active view's VIEW_DETAIL_LEVEL only
            // when that parameter can be read and isn't Undefined, so Fine is kept when there is
            // no active view.
            if (doc.ActiveView != null && Parameters.readParameter(doc.ActiveView, BuiltInParameter.VIEW_DETAIL_LEVEL, out detailLevel))
            {
                ViewDetailLevel newDetailLevel = (ViewDetailLevel)detailLevel;
                if (newDetailLevel != ViewDetailLevel.Undefined)
                {
                    m_geometryOptions.DetailLevel = newDetailLevel;
                }
            }
            m_geometryOptions.IncludeNonVisibleObjects = false;
        }

        protected sealed override ReferenceArray subCollectReferences(XYZ direction, XYZ normal)
        {
            m_geometryCollector.addFilter(new ValidReferenceFilter());
            EdgeOrthogonalityFilter orthogonalityFilter = new EdgeOrthogonalityFilter(direction, normal);
            m_geometryCollector.addFilter(orthogonalityFilter);

            SectionViewEdgeFilter sectionViewEdgeFilter = null;
            if (m_doc.ActiveView is ViewSection)
            {
                sectionViewEdgeFilter = new SectionViewEdgeFilter(m_doc.ActiveView as ViewSection);
                m_geometryCollector.addFilter(sectionViewEdgeFilter);
            }
            else
            {                
                m_geometryCollector.addFilter(new ViewCropFilter(m_doc.ActiveView));
            }

            m_helper = new EdgeReferencesHelper(direction, normal);
            List<GeometryObject> foundEdges = new List<GeometryObject>();
            foreach (Element elem in m_elements)
            {
                GeometryElement geomElem = elem.get_Geometry(m_geometryOptions);
                // The orthogonality filter gets this geometry's transformation, and the section
                // filter gets the element, before the subclass runs the collector, so both judge
                // edges against the current element.
                orthogonalityFilter.GeometryTransformation = m_helper.determineGeometryTransformation(geomElem, true);
                if (sectionViewEdgeFilter != null)
                {
                    sectionViewEdgeFilter.setElement(elem);
                }
                IList<GeometryObject> edges = collectElementEdges(direction, normal, elem, geomElem);
                foundEdges.AddRange(edges);
            }
            // Edges from all elements are gathered before any is converted, so
            // onAllReferencesCollected sees the complete set at once.
            ReferenceArray references = new ReferenceArray();
            foreach (GeometryObject edge in foundEdges)
            {
                m_helper.addReferencesFromGeometryObject(edge, references);
            }
            onAllReferencesCollected(references);
            return references;
        }

        protected virtual void onAllReferencesCollected(ReferenceArray references)
        {
        }

        /// <summary>
        /// True when Intersect reports Equal for any curve in curveList. A null curve, an empty
        /// list or an exception gives false, and the exception is also logged.
        /// </summary>
        protected bool containsCurve(IList<Curve> curveList, Curve curve)
        {
            if (curve == null)
            {
                return false;
            }
            try
            {
                foreach (Curve other in curveList)
                {
                    if (other.Intersect(curve) == SetComparisonResult.Equal)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("", e);
                return false;
            }
        }
    }
}
