/*
 * Contract choosing which of two elements lies foremost, given a direction and point.
 */
using Autodesk.Revit.DB;
using VelsaTix.Toolbox.Properties;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.ElementTagger
{
	internal interface IPositionAnaylzer
	{
		Element findForemostElement( Element elem1, Element elem2, XYZ direction, XYZ point );
	}
}
