/*
 * Finds which of the given elements are wholly hidden behind the others in a view. Each element's
 * contour in the view is extruded along the reversed view direction into a solid, and every solid
 * is then tested against every other one. Where two solids overlap, a ray cast through the overlap
 * decides which element is in front, and when the other element is in front, the overlap is cut
 * away from the tested element's working solid. An element whose working solid shrinks to zero
 * volume is reported. The ray view and its hide and unhide changes happen inside a sub-transaction
 * that is rolled back after a normal run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;
using BrareRio.Utils;

namespace VelsaTix.Toolbox.ElementTagger
{
    internal class ConcealmentAnalyzer1 : IConcealmentAnalyzer
    {
        public virtual IList<ElementId> findEntirelyConcealedElements(IList<Element> elements, View view)
        {
            // Points opposite the view direction, and the extrusions and the foremost test both
            // use this same vector.
            XYZ n_view = -ViewHelper.getViewDirection(view);
            Dictionary<Solid, Element> solid2ElemDictionary = new Dictionary<Solid, Element>();
            foreach (Element elem in elements)
            {

                Face elemSolidFace = SolidHelper.getElementContour(elem, view);

                if (elemSolidFace != null)
                {
                    Solid elemSolid = SolidHelper.createExtrusion(elemSolidFace, n_view, 1.0);

                    // An element with no contour, or whose extrusion is null, empty or invalid,
                    // gets no solid, so it is never tested, never used as a cover and never
                    // reported.
                    if (!(elemSolid == null || SolidHelper.hasZeroVolume(elemSolid) || !SolidHelper.isValidSolid(elemSolid)))
                    {
                        solid2ElemDictionary[elemSolid] = elem;
                    }
                }
            }

            List<ElementId> resultList = new List<ElementId>();
            // The ray view and the visibility changes are edits to the document, so they need an
            // open sub-transaction.
            SubTransaction subtrans = new SubTransaction(view.Document);
            try
            {
                subtrans.Start();

                View3D rayView = VelsaTix.Toolbox.ElementTagger.detail.ConcealmentHelper.getRayView(view.Document, elements);
                IPositionAnaylzer analyzer = new RayPositionAnalyzer(rayView);

                foreach (Solid s in solid2ElemDictionary.Keys)
                { 
                    Element e = solid2ElemDictionary[s];
                    // The working solid starts as the full extrusion and loses each overlap that
                    // another element covers. Intersecting against it rather than against s keeps
                    // an area that was already cut away from being subtracted a second time.
                    Solid workingSolid = s;

                    foreach (Solid s2 in solid2ElemDictionary.Keys)
                    {
                        if (s != s2)
                        {      
                            Element e2 = solid2ElemDictionary[s2];

                            // Elements already found to be concealed are no longer used as covers,
                            // so the outcome can depend on the order in which the dictionary
                            // yields its solids.
                            if (resultList.Contains(e2.Id))
                            {
                                continue;
                            }

                            Solid intersectedSolids = null;
                            try
                            {
                                intersectedSolids = BooleanOperationsUtils.ExecuteBooleanOperation(workingSolid, s2, BooleanOperationsType.Intersect);
                            }
                            catch (System.Exception ex)
                            {
                                BrareRio.Debug.rvt_assert(false);
                                BrareRio.Application.instance().logError("Failed to intersect solids.", ex);
                                continue;
                            }

                            // A null or empty overlap means the two elements do not cover each
                            // other in this view.
                            if (intersectedSolids == null || SolidHelper.hasZeroVolume(intersectedSolids))
                            {

                                continue;
                            }

                            if (!SolidHelper.isValidSolid(intersectedSolids))
                            {
                                BrareRio.Debug.rvt_assert(false);
                                continue;
                            }

                            Element relativelyForemostElement = null;
                            try
                            {
                                // The ray is aimed at the overlap's centroid after it is projected
                                // onto the view's cut plane.
                                XYZ intersectPoint = GeometryHelper.orthoProjectIntoPlane(ViewHelper.getCutPlane(view), intersectedSolids.ComputeCentroid());
                                List<ElementId> temp_ids = new List<ElementId>();
                                temp_ids.Add(e.Id); temp_ids.Add(e2.Id);
                                // Both elements are shown only for this one query and are hidden
                                // again in the finally block, even when the analyzer throws.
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

                            // Only a result where e2 lies in front reduces e's solid, and a tie or
                            // a failed cast (null) leaves the solid unchanged.
                            if (relativelyForemostElement != null
                                && relativelyForemostElement.Id == e2.Id)
                            {
                                try
                                {
                                    workingSolid = BooleanOperationsUtils.ExecuteBooleanOperation(workingSolid, intersectedSolids, BooleanOperationsType.Difference);
                                }
                                catch (System.Exception ex)
                                {
                                    BrareRio.Debug.rvt_assert(false);
                                    BrareRio.Application.instance().logError("Failed to intersect solids.", ex);
                                    continue;
                                }
                                // Example: if two elements in front each cover half of e's
                                // outline, the second difference leaves zero volume, so e is
                                // recorded and its inner loop stops.
                                if (SolidHelper.hasZeroVolume(workingSolid))
                                {
                                    resultList.Add(e.Id);
                                    break;
                                }
                            }
                        }
              
                    } // innere for-schlaufe
                } // äussere for-schlaufe

                // Rolling back discards the ray view and every visibility change made during the
                // analysis.
                subtrans.RollBack();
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
