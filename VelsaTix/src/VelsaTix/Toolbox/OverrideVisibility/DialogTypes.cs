/*
 * Declares data carriers, integer-backed enumerations and a section dialog contract for the
 * visibility, tagging and family-generation tools.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace VelsaTix.Toolbox.OverrideVisibility
{
	public struct DialogData
	{
		public List<BuiltInCategory> categories;
	}
}

namespace VelsaTix.Toolbox.ElementTagger
{
	/// <summary>
	/// Explicit values keep int casts stable: ALIGN_LEFT casts to 1, ALIGN_CENTER to 2 and
	/// ALIGN_RIGHT to 3, and the vertical enum runs bottom to top the same way.
	/// </summary>
	public enum HorizontalTagAlignment : int
	{
		ALIGN_RIGHT = 3,
		ALIGN_CENTER = 2,
		ALIGN_LEFT = 1,
	}
}

namespace VelsaTix.Toolbox.ElementTagger
{
	public enum VerticalTagAlignment : int
	{
		ALIGN_TOP = 3,
		ALIGN_CENTER = 2,
		ALIGN_BOTTOM = 1,
	}
}

namespace VelsaTix.Toolbox.ElementTagger
{
	public struct ViewSelectionDialogData
	{
		public List<string> ViewGUIDs;
	}
}

namespace VelsaTix.Toolbox.FamilyGenerator
{
	public enum SectionDialogFlags : int
	{
		/// <summary>
		/// SDF_None is 0, so a default SectionDialogFlags holds it.
		/// </summary>
		SDF_Half = 1,
		SDF_None = 0,
	}
}

namespace VelsaTix.Toolbox.FamilyGenerator
{
	public enum CategoryScope : int
	{
		CS_Profile = 3,
		CS_Detail = 2,
		CS_Column = 1,
		CS_Beam = 0,
	}
}

namespace VelsaTix.Toolbox.FamilyGenerator
{
	internal interface ISectionDialog
	{
		BrareRio.UI.Qt.Result exec();
		string getType();
		string getTitle();
		Dictionary<string, double> getUserDimensionsMap();
		UV getReferencePointOffset();
		int getFlags();
		string getAquaString();
	}
}
