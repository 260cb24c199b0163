using System.Collections.Generic;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;
using VelsaTix.UI;
using Units = BrareRio.Utils.Units;

internal partial class Module1
{
	private static readonly Dictionary<int, int> s_controls = new Dictionary<int, int>();

	/// <summary>
	/// Sets a control value of the toolbox library; control 108 is the language code.
	/// </summary>
	internal static void sof_put_ctrl(int control, int value)
	{
		s_controls[control] = value;
	}

	/// <summary>
	/// Returns false only for the listed values; every other value, including any not named in
	/// BuiltInCategory, falls to the default and is accepted.
	/// </summary>
	internal static bool IsSupportedCategory(BuiltInCategory cat)
	{
		// Matches the raw integer, so each case must equal the exact enum value to reject.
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
			return true;
		}
	}

	/// <summary>
	/// Builds a new list and clones each node into it, so changes to the result's nodes do not
	/// reach the source list's nodes. An empty input gives an empty list.
	/// </summary>
	internal static System.Collections.Generic.IList<global::BrareRio.DBUtils.ElementTreeNode> CloneElementTree(System.Collections.Generic.IList<global::BrareRio.DBUtils.ElementTreeNode> tree)
	{
		var result = new System.Collections.Generic.List<global::BrareRio.DBUtils.ElementTreeNode>();
		foreach (var leaf in tree)
		{
			result.Add(leaf.clone());
		}
		return result;
	}

	internal static IList<IElementFilterDefinition> BuildElementFilterDefinitions(IList<ElementTreeNode> model)
	{
		List<IElementFilterDefinition> list;
		StringParameterFilterDefinition stringDefinition;
		DoubleParameterFilterDefinition convertedDefinition;
		DoubleParameterFilterDefinition doubleDefinition;
		BoolParameterFilterDefinition firstBoolDefinition;
		BoolParameterFilterDefinition secondBoolDefinition;
		BoolParameterFilterDefinition thirdBoolDefinition;
		BoolParameterFilterDefinition fourthBoolDefinition;
		list = new List<IElementFilterDefinition>();
		// The order of the definitions here is the order in which the filters are offered.
		stringDefinition = new StringParameterFilterDefinition((BuiltInParameter)(-1006300), model);
		list.Add(stringDefinition);
		convertedDefinition = new DoubleParameterFilterDefinition((BuiltInParameter)(-1006301), model);
		// Values entered in millimetres are converted to feet for the parameter, and read back
		// from feet into millimetres, so 304.8 mm maps to 1 ft.
		convertedDefinition.ToParameterUnitConversion = new DoubleParameterFilterDefinition.UnitConversionDelegate(Units.mm2ft);
		convertedDefinition.FromParameterUnitConversion = new DoubleParameterFilterDefinition.UnitConversionDelegate(Units.ft2mm);
		list.Add(convertedDefinition);
		// This double filter has no unit conversion, so its values pass through unchanged.
		doubleDefinition = new DoubleParameterFilterDefinition((BuiltInParameter)(-1006327), model);
		list.Add(doubleDefinition);
		firstBoolDefinition = new BoolParameterFilterDefinition((BuiltInParameter)(-1006311), model);
		list.Add(firstBoolDefinition);
		secondBoolDefinition = new BoolParameterFilterDefinition((BuiltInParameter)(-1006312), model);
		list.Add(secondBoolDefinition);
		thirdBoolDefinition = new BoolParameterFilterDefinition((BuiltInParameter)(-1006313), model);
		list.Add(thirdBoolDefinition);
		fourthBoolDefinition = new BoolParameterFilterDefinition((BuiltInParameter)(-1150213), model);
		list.Add(fourthBoolDefinition);
		return list;
	}
}
