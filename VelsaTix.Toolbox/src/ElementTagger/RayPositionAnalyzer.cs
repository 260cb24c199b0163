using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using BrareRio.Utils;

namespace VelsaTix.Toolbox.ElementTagger
{
    /// <summary>
    /// A position analyzer that uses ray casting in order to determine the
    /// most foremost element of two elements.  
    /// </summary>
    internal class RayPositionAnalyzer : IPositionAnaylzer
    {
        private View3D m_view;
        /// <summary>
        /// Cached distances are grouped by ray, so a repeated comparison along a nearly identical
        /// ray reuses earlier results instead of casting a new one.
        /// </summary>
        private Dictionary<Ray, Dictionary<ElementId, double>> m_ray2ElementDictionary = new Dictionary<Ray, Dictionary<ElementId, double>>();

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        /// <param name="view">The view that will be used for ray casting.</param>
        /// <exception cref="System.ArgumentNullException">
        /// If view is null.
        /// </exception>
        public RayPositionAnalyzer(View3D view)
        {
            if (view == null)
            {
                throw new ArgumentNullException();
            }

            m_view = view;
        }

        /// <summary>
        /// Determines the most foremost element out of the elements elem1 and elem2.
        /// </summary>
        /// <param name="elem1">The first element.</param>
        /// <param name="elem2">The second element.</param>
        /// <param name="direction">The direction in which the elements are supposed to be tested.</param>
        /// <param name="point">The point in which the elements will be tested.</param>
        /// <returns>The most foremost element that hides the regarded point. Returns null if the method did not succeed.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// If elem1, elem2, direction or point is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// If elem1 and elem2 are the same elements or if direction is the zero vector.
        /// </exception>
        public virtual Element findForemostElement(Element elem1, Element elem2, XYZ direction, XYZ point)
        {
            if (elem1 == null || elem2 == null || direction == null || point == null)
            {
                throw new ArgumentNullException();
            }

            if (elem1.Id == elem2.Id)
            {
                throw new ArgumentException();
            }

            if (direction.IsZeroLength())
            {
                throw new ArgumentException();
            }

            try
            {
                // The origin is moved 1000 units against the direction so that the ray starts in
                // front of both elements.
                XYZ origin = point - 1000 * direction;
                Ray ray = new Ray(origin, direction);

                //If dictionary does not exist, create it
                if (!m_ray2ElementDictionary.ContainsKey(ray))
                {
                    m_ray2ElementDictionary[ray] = new Dictionary<ElementId, double>();
                }

                Dictionary<ElementId, double> elem2DistanceDictionary = m_ray2ElementDictionary[ray];
                //If proximity has been computed before
                if (elem2DistanceDictionary.ContainsKey(elem1.Id) && elem2DistanceDictionary.ContainsKey(elem2.Id))
                {
                    double distance1 = elem2DistanceDictionary[elem1.Id];
                    double distance2 = elem2DistanceDictionary[elem2.Id];

                    if (BrareRio.Utils.Math.isLess(distance1, distance2))
                    {
                        return elem1;
                    }
                    else if (BrareRio.Utils.Math.isLess(distance2, distance1))
                    {
                        return elem2;
                    }
                    else
                    {
                        return null;
                    }
                }

                Document doc = m_view.Document;

                //Unhide elements that are supposed to be used
                IList<ElementId> shownElementIDs = new List<ElementId>();
                CategorySet tempVisibleCategories = new CategorySet();

                //Find out which elements need to be unhidden
                if (elem1.IsHidden(m_view))
                {
                    shownElementIDs.Add(elem1.Id);
                }
                if (elem2.IsHidden(m_view))
                {
                    shownElementIDs.Add(elem2.Id);
                }

                //Find out which settings need to be unhidden
                if (ViewHelper.getVisibility(m_view, elem1.Category)
                    == ViewHelper.Visibility.NOT_SET_HIDDEN)
                {
                    tempVisibleCategories.Insert(elem1.Category);
                }
                if (ViewHelper.getVisibility(m_view, elem2.Category)
                    == ViewHelper.Visibility.NOT_SET_HIDDEN)
                {
                    tempVisibleCategories.Insert(elem2.Category);
                }

                IList<ReferenceWithContext> proximityList = null;
                SubTransaction st = new SubTransaction(doc);
                try
                {
                    st.Start();

                    //Unhide the elements
                    if (shownElementIDs.Count > 0)
                    {
                        m_view.UnhideElements(shownElementIDs);
                    }

                    //Unhide the settings
                    foreach (Category c in tempVisibleCategories)
                    {
                        bool success = ViewHelper.setVisibility(m_view, c, true);
                        BrareRio.Debug.rvt_assert(success);
                    }

                    IList<ElementId> elementIds = new List<ElementId>(2);
                    elementIds.Add(elem1.Id);
                    elementIds.Add(elem2.Id);
                    ReferenceIntersector finder = new ReferenceIntersector(elementIds, FindReferenceTarget.Element, m_view);
                    proximityList = finder.Find(origin, direction.Normalize());
                    BrareRio.Debug.rvt_assert(proximityList != null && proximityList.Count <= 2);
                    // The rollback restores the original visibility whether or not the cast found
                    // anything.
                    st.RollBack();
                }
                finally
                {
                    if (st != null)
                    {
                        st.Dispose();
                    }
                }

                if (proximityList == null)
                {
                    BrareRio.Debug.rvt_assert(false);
                    return null;
                }

                //If there is not at least one element in the list, something went wrong
                if (proximityList.Count == 0)
                {
                    return null;
                }

                //Find the proximity of both elements and compare them
                double d1 = double.PositiveInfinity;
                double d2 = double.PositiveInfinity;
                foreach (ReferenceWithContext rwc in proximityList)
                {
                    Reference reference = rwc.GetReference();
                    // Only whole-element references are used; the distances are also cached for
                    // later calls on the same ray.
                    if (reference.ElementReferenceType == ElementReferenceType.REFERENCE_TYPE_NONE)
                    {
                        ElementId id = reference.ElementId;
                        double distance = rwc.Proximity;
                        // If an element is hit more than once, its nearest hit is kept, also in
                        // the cache.
                        double cached;
                        if (!elem2DistanceDictionary.TryGetValue(id, out cached) || BrareRio.Utils.Math.isLess(distance, cached))
                        {
                            elem2DistanceDictionary[id] = distance;
                        }
                        if (id == elem1.Id)
                        {
                            if (BrareRio.Utils.Math.isLess(distance, d1))
                            {
                                d1 = distance;
                            }
                        }
                        else if (id == elem2.Id)
                        {
                            if (BrareRio.Utils.Math.isLess(distance, d2))
                            {
                                d2 = distance;
                            }
                        }
                    }
                }

                // An element that was not hit keeps an infinite distance, so the element that was
                // hit wins. A tie returns null.
                if (BrareRio.Utils.Math.isLess(d1, d2))
                {
                    return elem1;
                }
                else if (BrareRio.Utils.Math.isLess(d2, d1))
                {
                    return elem2;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                BrareRio.Debug.rvt_assert(false);
                return null;
            }
        }
    }
}
