/*
 * Reduces the collected edge references to the two outermost ones. While edges are gathered per
 * element, it records two things in two dictionaries: each edge's stable reference string, and its
 * curve transformed by the element's geometry transformation. After the base class has converted
 * all edges, onAllReferencesCollected maps each reference back to its curve. It then asks the
 * helper for the minimum and maximum curve and rebuilds the array from those two. The dictionaries
 * belong to the instance and grow across elements, so references from any element can be resolved
 * at the end.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;

using BrareRio;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.Dimensioning
{
    internal class ExtremsEdgeReferencesCollector : EdgeReferencesCollectorBase
    {
        /// <summary>
        /// Registered in the constructor and pointed at the current element before each collection.
        /// </summary>
        private GeneratingElementFilter m_generatingElementFilter = new GeneratingElementFilter();
        private Dictionary<Curve, string> m_transformedCurve2Edge = new Dictionary<Curve, string>();
        private Dictionary<string, Curve> m_edge2TransformedCurve = new Dictionary<string, Curve>();

        public ExtremsEdgeReferencesCollector(Document doc) : base(doc)
        {
            GeometryCollector.addFilter(m_generatingElementFilter);
        }

        protected override IList<GeometryObject> collectElementEdges(XYZ direction, XYZ normal, Element elem, GeometryElement geomElem)
        {
            m_generatingElementFilter.setGeneratingElement(elem);
            IList<GeometryObject> edges = GeometryCollector.collectGeometryObjects(geomElem);
            foreach (GeometryObject obj in edges)
            {
                Autodesk.Revit.DB.Edge edge = obj as Autodesk.Revit.DB.Edge;
                if (edge == null || edge.Reference == null)
                {
                    Debug.rvt_assert(false);
                    continue;
                }
                Transform trfm = Helper.determineGeometryTransformation(geomElem, false);
                Curve transformedCurve = edge.AsCurve().CreateTransformed(trfm);
                string edgeStableRef = edge.Reference.ConvertToStableRepresentation(m_doc);
                // The first curve stored for a stable string is kept, and a curve already mapped
                // keeps its first string. The assert after the loop checks that both maps stayed
                // the same size.
                if (!m_edge2TransformedCurve.ContainsKey(edgeStableRef))
                {
                    m_edge2TransformedCurve.Add(edgeStableRef, transformedCurve);
                }
                if (!m_transformedCurve2Edge.ContainsKey(transformedCurve))
                {
                    m_transformedCurve2Edge.Add(transformedCurve, edgeStableRef);
                }
            }
            Debug.rvt_assert(m_edge2TransformedCurve.Count == m_transformedCurve2Edge.Count);
            return edges;
        }

        protected override void onAllReferencesCollected(ReferenceArray references)
        {
            try
            {
                Curve minCurve = null;
                Curve maxCurve = null;
                List<Curve> referenceCurves = new List<Curve>();
                foreach (Reference reference in references)
                {
                    if (reference == null)
                    {
                        Debug.rvt_assert(false);
                        Application.instance().logError("ExtremsEdgeReferencesCollector: Found illegal reference.");
                        continue;
                    }
                    // References whose stable string was not recorded during collection are logged
                    // and left out of the search for outer curves.
                    string stableRef = reference.ConvertToStableRepresentation(m_doc);
                    if (!m_edge2TransformedCurve.ContainsKey(stableRef))
                    {
                        Application.instance().logError("ExtremsEdgeReferencesCollector: Found illegal edge.");
                        continue;
                    }
                    referenceCurves.Add(m_edge2TransformedCurve[stableRef]);
                }
                // The returned curves are looked up in m_transformedCurve2Edge below, so they
                // resolve only if they match keys stored there. Otherwise the illegal-curve branch
                // logs and the array stays empty.
                Helper.determineOuterCurves(referenceCurves, out minCurve, out maxCurve);
                // The caller's array is emptied and refilled in place, leaving either the two
                // extreme references or none. The catch block also clears it on any failure.
                references.Clear();
                if (minCurve != null && maxCurve != null)
                {
                    if (m_transformedCurve2Edge.ContainsKey(minCurve) && m_transformedCurve2Edge.ContainsKey(maxCurve))
                    {
                        // Stored stable strings are parsed back into Reference objects for the
                        // minimum and maximum edge.
                        Reference reference1 = Reference.ParseFromStableRepresentation(m_doc, m_transformedCurve2Edge[minCurve]);
                        Reference reference2 = Reference.ParseFromStableRepresentation(m_doc, m_transformedCurve2Edge[maxCurve]);
                        references.Append(reference1);
                        references.Append(reference2);
                    }
                    else
                    {
                        Debug.rvt_assert(false);
                        Application.instance().logError("ExtremsEdgeReferencesCollector: Found illegal curve.");
                    }
                }
                Debug.rvt_assert(references.Size == 0 || references.Size == 2);
            }
            catch (Exception ex)
            {
                references.Clear();
                Debug.rvt_assert(false);
                Application.instance().logError("ExtremsEdgeReferencesCollector: Failed to determine outer edges.", ex);
            }
        }
    }
}
