/*
 * Abstract base for the collectors that turn elements into dimension references. addElements
 * appends to one shared list, so repeated calls accumulate elements. collectReferences checks its
 * arguments, times the subclass's subCollectReferences with a Stopwatch and logs the duration
 * under the concrete type name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB;
using BrareRio;

namespace VelsaTix.Toolbox.Dimensioning
{
   abstract class ReferenceCollector
   {
      protected Document m_doc;
      protected List<Element> m_elements = new List<Element>();

      /// <summary>
      /// Dimension creates subclasses by reflection with a single Document argument, so each
      /// subclass needs a constructor taking one.
      /// </summary>
      protected ReferenceCollector(Document doc)
      {
         if (doc == null)
         {
            throw new System.ArgumentNullException();
         }
         m_doc = doc;
      }
      
      public void addElements(IList<Element> elements)
      {
         if (elements == null)
         {
            throw new System.ArgumentNullException();
         }

         m_elements.AddRange(elements);
      }

      public ReferenceArray collectReferences(XYZ direction, XYZ normal)
      {
         if (direction == null || normal == null)
         {
            throw new System.ArgumentNullException();
         }

         BrareRio.Application.instance().logMessage(string.Format("{0}: Starting collection.", GetType().Name));
         Stopwatch timer = new Stopwatch();
         timer.Start();
         ReferenceArray refs = subCollectReferences(direction, normal);
         timer.Stop();

         string msg = string.Format("{0}: Reference collection took {1} ms.", GetType().Name, timer.ElapsedMilliseconds);
         BrareRio.Application.instance().logMessage(msg);

         return refs;
      }

      protected abstract ReferenceArray subCollectReferences(XYZ direction, XYZ normal);
   }
}
