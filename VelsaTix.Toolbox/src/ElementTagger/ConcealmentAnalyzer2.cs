/*
 * Finds which of the requested elements are wholly hidden, using every element in the view as a
 * possible cover. Each element's contour is extruded against the view direction into a solid, and
 * the solids go through a queue. Each pass takes the first solid and compares it with all the
 * rest, and wherever two overlap, a ray cast decides which one is in front and the overlap is cut
 * from the one behind. Solids reduced to zero volume are dropped and are reported when they were
 * requested. The first solid of a pass is not put back, so the queue shrinks each pass until fewer
 * than two solids are left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;
using BrareRio.Utils;

namespace VelsaTix.Toolbox.ElementTagger
{
    internal class ConcealmentAnalyzer2 : IConcealmentAnalyzer
    {
        public virtual IList<ElementId> findEntirelyConcealedElements(IList<Element> elements, View view)
        {
            if (elements == null || view == null)
            {
                // Both the element list and the view are required.
                throw new ArgumentNullException();
            }

            // IList.Remove drops only the first null entry, and it does so in the caller's own
            // list. An empty list then returns without touching the document.
            elements.Remove(null);
            if (elements.Count == 0)
            {
                return new List<ElementId>();
            }

            ElementSet elementsInView = new ElementSet();
            // The covers come from all elements in the view, not only from the requested ones, and
            // elementIds below marks which elements may be reported.
            Filtering.getElementsInView(view.Document, view, ref elementsInView);

            XYZ n_view = -ViewHelper.getViewDirection(view);

            //Convert elements into element ids
            IList<ElementId> elementIds = new List<ElementId>();
            foreach (Element elem in elements)
            {
                elementIds.Add(elem.Id);
            }

            Dictionary<Solid, Element> solid2ElemDictionary = new Dictionary<Solid, Element>();
            foreach (Element elem in elementsInView)
            {

                Face elemSolidFace = SolidHelper.getElementContour(elem, view);

                if (elemSolidFace != null)
                {
                    Solid elemSolid = SolidHelper.createExtrusion(elemSolidFace, n_view, 1.0);

                    // An element whose extrusion fails or is empty is logged and left out
                    // entirely, so it neither covers others nor is reported.
                    if (elemSolid == null || SolidHelper.hasZeroVolume(elemSolid))
                    {
                        BrareRio.Debug.rvt_assert(false);
                        BrareRio.Application.instance().logError("Failed to create extrusion.", elem);
                        continue;
                    }

                    solid2ElemDictionary[elemSolid] = elem;
                }
            }
            List<ElementId> resultList = new List<ElementId>();
            // The queue holds the current solid of each element still in play, which may already
            // be trimmed.
            Queue<Solid> solidQueue = new Queue<Solid>(solid2ElemDictionary.Keys);
            SubTransaction subtrans = new SubTransaction(view.Document);
            try
            {
                subtrans.Start();

                View3D rayView = VelsaTix.Toolbox.ElementTagger.detail.ConcealmentHelper.getRayView(view.Document, elementsInView);
                IPositionAnaylzer analyzer = new RayPositionAnalyzer(rayView);

                // A single remaining solid has nothing left to be compared with, so the loop ends.
                while (solidQueue.Count >= 2)
                {
                    Solid s = solidQueue.Dequeue();
                    Element e = solid2ElemDictionary[s];

                    // tempQueue collects the solids that survive this pass and becomes the queue
                    // of the next pass. s itself is never put back, because by then it has been
                    // compared with every other queued solid.
                    Queue<Solid> tempQueue = new Queue<Solid>();
                    while (solidQueue.Count > 0)
                    {
                        Solid s2 = solidQueue.Dequeue();
                        Element e2 = solid2ElemDictionary[s2];

                        // workaround to prevent ignoring of elements
                        if (!elementIds.Contains(e.Id)
                            && !elementIds.Contains(e2.Id))
                        {
                            // A pair in which neither element was requested is not intersected,
                            // and s2 is carried over unchanged.
                            tempQueue.Enqueue(s2);
                            continue;
                        }

                        // Every continue inside this try still runs the finally block below. As a
                        // result, s2 is always either re-queued or dropped, and s is always
                        // checked, even after a failed intersection, a failed ray cast or an empty
                        // overlap.
                        try
                        {
                            Solid intersectedSolids = null;
                            try
                            {
                                intersectedSolids = BooleanOperationsUtils.ExecuteBooleanOperation(s, s2, BooleanOperationsType.Intersect);
                            }
                            catch (System.Exception ex)
                            {
                                BrareRio.Debug.rvt_assert(false);
                                BrareRio.Application.instance().logError("Failed to intersect solids.", ex);
                                continue;
                            }

                            // A null or empty overlap means the two solids do not cover each
                            // other.
                            if (intersectedSolids == null || SolidHelper.hasZeroVolume(intersectedSolids))
                            {
                                continue;
                            }

                            Element relativelyForemostElement = null;
                            try
                            {
                                XYZ intersectPoint = GeometryHelper.orthoProjectIntoPlane(ViewHelper.getCutPlane(view), intersectedSolids.ComputeCentroid());
                                List<ElementId> temp_ids = new List<ElementId>();
                                temp_ids.Add(e.Id); temp_ids.Add(e2.Id);
                                rayView.UnhideElements(temp_ids);
                                try
                                {
                                    relativelyForemostElement = analyzer.findForemostElement(e, e2, n_view, intersectPoint);
                                }
                                finally
                                {
                                    rayView.HideElements(temp_ids);
                                }
                            }
                            catch (System.Exception ex)
                            {
                                BrareRio.Debug.rvt_assert(false);
                                BrareRio.Application.instance().logError("Failed to analyze positions.", ex);
                                continue;
                            }

                            // A tie or a failed ray cast leaves both solids as they are.
                            if (relativelyForemostElement == null)
                            {
                                continue;
                            }

                            // Example: if e2 is in front, s loses the overlap, and later pairs in
                            // this pass test against the smaller s. Otherwise s2 loses the overlap
                            // and is re-queued in its trimmed form.
                            if (relativelyForemostElement.Id == e2.Id)
                            {
                                try
                                {
                                    s = BooleanOperationsUtils.ExecuteBooleanOperation(s, intersectedSolids, BooleanOperationsType.Difference);
                                }
                                catch (System.Exception ex)
                                {
                                    BrareRio.Debug.rvt_assert(false);
                                    BrareRio.Application.instance().logError("Failed to intersect solids.", ex);
                                    continue;
                                }
                            }
                            else
                            {
                                try
                                {
                                    s2 = BooleanOperationsUtils.ExecuteBooleanOperation(s2, intersectedSolids, BooleanOperationsType.Difference);
                                }
                                catch (System.Exception ex)
                                {
                                    BrareRio.Debug.rvt_assert(false);
                                    BrareRio.Application.instance().logError("Failed to intersect solids.", ex);
                                    continue;
                                }
                            }
                        }
                        finally
                        {
                            // A fully covered s2 is dropped from all later passes, and reported
                            // when it was requested. The same element can be added more than once
                            // if it is found concealed again.
                            if (SolidHelper.hasZeroVolume(s2))
                            {
                                if (elementIds.Contains(e2.Id))
                                {
                                    resultList.Add(e2.Id);
                                }
                            }
                            else
                            {
                                tempQueue.Enqueue(s2);
                            }

                            // Once s is used up, nothing more can be cut from it. Moving the rest
                            // of the queue below empties solidQueue, which ends the inner loop for
                            // this s.
                            if (SolidHelper.hasZeroVolume(s))
                            {
                                if (elementIds.Contains(e.Id))
                                {
                                    resultList.Add(e.Id);
                                }
                                // Add the remaining elements to the queue so that their 
                                // intersection can be calculated in the next iteration.
                                while (solidQueue.Count > 0)
                                {
                                    tempQueue.Enqueue(solidQueue.Dequeue());
                                }
                            }

                            // A difference returns a new Solid object, so a trimmed s2 must be
                            // entered as a key, or looking up its element in a later pass would
                            // fail. An unchanged s2 just overwrites its own entry.
                            solid2ElemDictionary[s2] = e2;
                        }
                    }

                    // The survivors of this pass, in their current shapes, become the queue for
                    // the next pass.
                    solidQueue = new Queue<Solid>(tempQueue);
                }
            }
            finally
            {
                if (subtrans != null)
                {
                    subtrans.Dispose();
                }
            }

            return resultList;
        }
    }
}
