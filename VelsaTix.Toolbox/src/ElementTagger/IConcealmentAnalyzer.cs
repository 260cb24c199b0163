/*
 * Contract for finding which of the given elements are entirely concealed in a view, returned as
 * ids.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.ElementTagger
{
	internal interface IConcealmentAnalyzer
	{
		IList<ElementId> findEntirelyConcealedElements( IList<Element> elements, View view );
	}
}
