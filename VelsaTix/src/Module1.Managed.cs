/*
 * Gathers static helpers for the toolbox: a table of control values, a category check, a map from
 * element categories to tag categories, and packing of tag alignment into one int. Positioning
 * settings live as a Base64 string in an Extensible Storage entity on the current Revit document's
 * project information. Saving writes that entity, and loading reads it back, with null meaning
 * absent or unreadable. Filter definitions built over an element tree cover text and leader
 * parameters, with text size converted between millimetres and feet.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using BrareRio;
using BrareRio.DBUtils;
using VelsaTix.Toolbox.ElementTagger;
using VelsaTix.Toolbox.Positioning;
using VelsaTix.UI;
using Units = BrareRio.Utils.Units;

internal partial class Module1
{
	/// <summary>
	/// Shared by every caller in the process and keyed by control number; it holds only the last
	/// value written for each key.
	/// </summary>
	private static readonly Dictionary<int, int> s_controls = new Dictionary<int, int>();

	/// <summary>
	/// Sets a control value of the toolbox library; control 108 is the language code.
	/// </summary>
	internal static void sof_put_ctrl(int control, int value)
	{
		// Indexer assignment adds a new key or overwrites an earlier value, so repeated calls
		// never throw on duplicates.
		s_controls[control] = value;
	}

	internal static bool IsSupportedCategory(BuiltInCategory cat)
	{
		// Compares the raw integer id, so the listed negative values are the excluded categories.
		switch ((int)cat)
		{
		case -2000110:
		case -2000111:
		case -2000112:
		case -2000196:
		case -2000197:
		case -2000198:
		case -2000201:
		case -2000262:
		case -2000267:
		case -2000269:
		case -2000278:
		case -2000279:
		case -2000302:
		case -2000304:
		case -2000310:
		case -2000341:
		case -2000400:
		case -2000500:
		case -2000501:
		case -2000547:
		case -2000549:
		case -2000570:
		case -2000700:
		case -2000710:
		case -2000924:
		case -2001220:
		case -2001267:
		case -2003000:
		case -2003100:
		case -2003101:
		case -2003331:
		case -2005100:
		case -2006020:
		case -2006040:
		case -2006070:
		case -2008037:
		case -2008040:
		case -2008106:
		case -2008119:
		case -2008120:
		case -2008142:
		case -2008143:
		case -2008145:
		case -2008146:
		case -2008147:
		case -2008148:
		case -2009014:
		case -2009015:
		case -2009609:
		case -2009645:
			return false;
		default:
			// Any category not listed, including ones this switch has never seen, counts as
			// supported.
			return true;
		}
	}

    internal static PositioningSettings LoadPositioningSettings()
    {
        PositioningSettings result;
        try
        {
            Schema schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.PositioningSettings);
            Entity entity = Application.instance().RevitDocument.ProjectInformation.GetEntity(schema);
            // An entity that was never saved reports IsValid() as false, which yields null rather
            // than an exception.
            result = ((!entity.IsValid()) ? null : LabUtils.DeserializeFromBase64<PositioningSettings>(entity.Get<string>("PositioningSettings")));
        }
        catch (Exception nestedException)
        {
            BrareRio.Debug.rvt_assert(false);
            Application.instance().logError("Failed to load Positioning settings from NOD.", nestedException);
            // Callers get null for both missing and failed loads and cannot tell them apart.
            result = null;
        }
        return result;
    }

    internal static void SavePositioningSettings(PositioningSettings settings)
    {
        try
        {
            Schema schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.PositioningSettings);
            // A fresh entity is built each time, so the stored string is replaced by this settings
            // object as a whole.
            Entity entity = new Entity(schema);
            string value = LabUtils.SerializeToBase64(settings);
            entity.Set("PositioningSettings", value);
            Application.instance().RevitDocument.ProjectInformation.SetEntity(entity);
        }
        catch (Exception nestedException)
        {
            BrareRio.Debug.rvt_assert(false);
            // Failures are logged and swallowed, so the caller sees no error and the previous
            // stored value may remain.
            Application.instance().logError("Failed to save Positioning settings to NOD.", nestedException);
        }
    }
	internal static BuiltInCategory MapTagCategory(BuiltInCategory elementCategory)
	{
		switch (elementCategory)
		{
			case BuiltInCategory.OST_GenericModel:
				return BuiltInCategory.OST_GenericModelTags;
			case BuiltInCategory.OST_StructuralColumns:
				return BuiltInCategory.OST_StructuralColumnTags;
			case BuiltInCategory.OST_StructuralFraming:
				return BuiltInCategory.OST_StructuralFramingTags;
			case BuiltInCategory.OST_StructuralFoundation:
				return BuiltInCategory.OST_StructuralFoundationTags;
			case (BuiltInCategory)(-2000175):
				return (BuiltInCategory)(-2000917);
			case BuiltInCategory.OST_Stairs:
				return BuiltInCategory.OST_StairsTags;
			case BuiltInCategory.OST_Floors:
				return BuiltInCategory.OST_FloorTags;
			case BuiltInCategory.OST_Walls:
				return BuiltInCategory.OST_WallTags;
			default:
				// INVALID marks categories with no tag counterpart here, so callers must check for
				// it before using the result.
				return BuiltInCategory.INVALID;
		}
	}

	internal static int PackTagAlignment(HorizontalTagAlignment horizontal, VerticalTagAlignment vertical)
	{
		// Horizontal goes in the bits above 8 and vertical in the low byte: horizontal 2 with
		// vertical 1 gives 2<<8|1 = 513.
		return (int)horizontal << 8 | (int)vertical;
	}

	/// <summary>
	/// Reverses the packing, so 513 gives 513&gt;&gt;8 = 2 and 513&amp;255 = 1; vertical values
	/// outside 0–255 are not recovered.
	/// </summary>
	internal static unsafe void UnpackTagAlignment(int packed, HorizontalTagAlignment* horizontal, VerticalTagAlignment* vertical)
	{
		*horizontal = (HorizontalTagAlignment)(packed >> 8);
		*vertical = (VerticalTagAlignment)(packed & 255);
	}

	internal static IList<ElementTreeNode> CloneElementTree(IList<ElementTreeNode> tree)
	{
		var result = new List<ElementTreeNode>();
		// Each top-level node is copied through its own clone(); an empty input yields an empty
		// list.
		foreach (var node in tree)
		{
			result.Add(node.clone());
		}
		return result;
	}

	internal static IList<IElementFilterDefinition> BuildElementFilterDefinitions(IList<ElementTreeNode> model)
	{
		List<IElementFilterDefinition> list = new List<IElementFilterDefinition>();
		// All definitions built below share the same model list instead of holding separate
		// copies.
		list.Add(new StringParameterFilterDefinition(BuiltInParameter.TEXT_FONT, model));
		DoubleParameterFilterDefinition convertedDefinition = new DoubleParameterFilterDefinition(BuiltInParameter.TEXT_SIZE, model);
		// Text size passes through mm2ft on the way into the parameter and ft2mm on the way out,
		// while the other definitions use values unconverted.
		convertedDefinition.ToParameterUnitConversion = new DoubleParameterFilterDefinition.UnitConversionDelegate(Units.mm2ft);
		convertedDefinition.FromParameterUnitConversion = new DoubleParameterFilterDefinition.UnitConversionDelegate(Units.ft2mm);
		list.Add(convertedDefinition);
		list.Add(new DoubleParameterFilterDefinition(BuiltInParameter.TEXT_WIDTH_SCALE, model));
		list.Add(new BoolParameterFilterDefinition(BuiltInParameter.TEXT_STYLE_BOLD, model));
		list.Add(new BoolParameterFilterDefinition(BuiltInParameter.TEXT_STYLE_ITALIC, model));
		list.Add(new BoolParameterFilterDefinition(BuiltInParameter.TEXT_STYLE_UNDERLINE, model));
		list.Add(new BoolParameterFilterDefinition(BuiltInParameter.LEADER_LINE_STYLE_SHOW, model));
		return list;
	}
}
