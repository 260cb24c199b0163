// c# helpers
using System.Collections.Generic;
using System;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using BrareRio.UI.Qt;
using BrareRio.DBUtils;
using BrareRio.DBUtils.VelsaTix;

namespace VelsaTix.Toolbox.ElementTagger
{
	[Serializable]
	public class CategorySettings
	{
		public CategorySettings()
		{
			// Version is stored with the serialized settings, which lets stored data be told apart
			// from later layouts.
			Version = 1;
			TagsEnabled = true;
			LeaderEnabled = true;
			TagOrientation = TagOrientation.Horizontal;
			TagAlignmentHorizontal = HorizontalTagAlignment.ALIGN_RIGHT;
			TagAlignmentVertical = VerticalTagAlignment.ALIGN_CENTER;
			// Length starts at 1.0 and TagTypeGUID stays null until a tag type is chosen.
			Length = 1.0;
		}

		public int Version;
		
		public bool TagsEnabled;
		public bool LeaderEnabled;
		public TagOrientation TagOrientation;
		public HorizontalTagAlignment TagAlignmentHorizontal;
		public VerticalTagAlignment TagAlignmentVertical;
		public double Length;
		public string TagTypeGUID;
	}

	[Serializable]
	public class DialogData
	{
		public DialogData()
		{
			Version = 1;
			SelectedElementsOnly = false;
			IgnoreConcealedElements = true;
		}

		public int Version;
		public bool SelectedElementsOnly;
		public bool IgnoreConcealedElements;

		/// <summary>
		/// CategorySettings and ViewGUIDs are left null by the constructor; readers must handle a
		/// missing map or list.
		/// </summary>
		public Dictionary<BuiltInCategory, CategorySettings> CategorySettings;
		public List<string> ViewGUIDs;
	}
}
