/*
 * Contract giving, per view and element, a tag's insertion point and leader direction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.ElementTagger
{
	internal interface ITagPositioner
	{
		XYZ getInsertionPoint( View view, Element element );
		XYZ getLeaderDirection( View view, Element element);
	}
}
