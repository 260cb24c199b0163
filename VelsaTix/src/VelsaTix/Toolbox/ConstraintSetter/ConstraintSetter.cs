/*
 * Carries the document and elements for a dialog, and provides a selection filter that accepts
 * only beams, braces and columns.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;

using BrareRio;

namespace VelsaTix
{
  namespace Toolbox
  {
    namespace ConstraintSetter
    {
      public struct MainDialogData
      {
        private Autodesk.Revit.DB.Document doc;
        public Autodesk.Revit.DB.Document Doc
        {
          get { return doc; }
          set { doc = value; }
        }

        private IList<Autodesk.Revit.DB.Element> elements;
        public IList<Autodesk.Revit.DB.Element> Elements
        {
          get { return elements; }
          set { elements = value; }
        }
      }

      internal class SelectionFilter : ISelectionFilter
      {
        public bool AllowElement(Autodesk.Revit.DB.Element element)
        {
          // Only family instances are tested; any other element kind, such as a wall, reaches the
          // final false.
          if (element is FamilyInstance structuralElement)
          {
            switch (structuralElement.StructuralType)
            {
              case StructuralType.Beam:
              case StructuralType.Brace:
              case StructuralType.Column:
                return true;
            }
          }

          return false;
        }

        /// <summary>
        /// Returning false rejects every reference, so picking can only succeed on whole elements.
        /// </summary>
        public bool AllowReference(Autodesk.Revit.DB.Reference refer, Autodesk.Revit.DB.XYZ point)
        {
          return false;
        }
      }
    }
  }
}
