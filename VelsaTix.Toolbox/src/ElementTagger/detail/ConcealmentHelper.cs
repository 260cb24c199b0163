/*
 * Creates a new isometric 3D view in which the given elements are hidden. It returns null when the
 * document has no 3D view whose type can be reused. Because it creates an element, getRayView must
 * run inside an open transaction.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;

using BrareRio;
using BrareRio.Utils;

namespace VelsaTix.Toolbox.ElementTagger.detail
{
    internal static class ConcealmentHelper
    {
        public static View3D getRayView(Document doc, System.Collections.IEnumerable elements)
        {            
            ElementId viewTypeId = getViewTypeId(doc);
            if (viewTypeId == ElementId.InvalidElementId)
            {
                return null;
            }
            View3D view = View3D.CreateIsometric(doc, viewTypeId);
            // hide all given elements in the new view
            List<ElementId> toHide = new List<ElementId>();
            // Elements that cannot be hidden or are already hidden are skipped. Errors for single
            // elements are ignored, so one bad element doesn't stop the rest.
            foreach (Element elem in elements)
            {
                try
                {
                    if (elem.CanBeHidden(view))
                    {
                        if (!elem.IsHidden(view))
                        {
                            toHide.Add(elem.Id);
                        }
                    }
                }
                catch
                {
                }
            }
            try
            {
                if (toHide.Count > 0)
                {
                    view.HideElements(toHide);
                }
            }
            catch
            {
                Debug.rvt_assert(false);
            }
            return view;
        }

        private static ElementId getViewTypeId(Document doc)
        {
            View3D view = ViewHelper.getFirstView<View3D>(doc);
            if (view == null)
            {
                return ElementId.InvalidElementId;
            }
            return view.GetTypeId();
        }
    }
}
