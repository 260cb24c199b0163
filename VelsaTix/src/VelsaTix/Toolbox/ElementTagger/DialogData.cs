/*
 * Serializable settings for the element tagger: global options, tag settings for each category and
 * the chosen view IDs, with each class stamped as version 1.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace VelsaTix.Toolbox.ElementTagger
{
	[Serializable]
	public class DialogData
	{
		public int Version;
		public bool SelectedElementsOnly;
		public bool IgnoreConcealedElements;
		/// <summary>
		/// Left null by the constructor, as is ViewGUIDs, so code that reads these fields must
		/// handle null.
		/// </summary>
		public Dictionary<BuiltInCategory, CategorySettings> CategorySettings;
		public List<string> ViewGUIDs;
		
		public DialogData()
		{
			this.Version = 1;
			this.SelectedElementsOnly = false;
			this.IgnoreConcealedElements = true;
		}
	}
	
	
	[Serializable]
	public class CategorySettings
	{
		public int Version;
		public bool TagsEnabled;
		public bool LeaderEnabled;
		public TagOrientation TagOrientation;
		public HorizontalTagAlignment TagAlignmentHorizontal;
		public VerticalTagAlignment TagAlignmentVertical;
		public double Length;
		public string TagTypeGUID;
		
		public CategorySettings()
		{
			this.Version = 1;
			this.TagsEnabled = true;
			this.LeaderEnabled = true;
			this.TagOrientation = TagOrientation.Horizontal;
			this.TagAlignmentHorizontal = HorizontalTagAlignment.ALIGN_RIGHT;
			this.TagAlignmentVertical = VerticalTagAlignment.ALIGN_CENTER;
			this.Length = 1.0;
		}
	}
}
