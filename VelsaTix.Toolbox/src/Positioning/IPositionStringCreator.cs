/*
 * Contract that builds position strings and steps or resets a serial counter.
 */
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.Positioning
{
	internal interface IPositionStringCreator
	{
		string createPositionString( PositionProperty prop, Autodesk.Revit.DB.Element elem );

		void increaseSerial();

		void resetSerial();
	}
}
