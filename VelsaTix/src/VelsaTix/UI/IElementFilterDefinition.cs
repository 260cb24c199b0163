using System.Collections.Generic;
using BrareRio.DBUtils;
using NumericComparisonType = BrareRio.DBUtils.Filtering.NumericComparisonType;

namespace VelsaTix.UI
{
	/// <summary>
	/// A filter the user can set up: its label, the values found in the model and the comparisons
	/// it offers, and the tree filter made from a choice.
	/// </summary>
	internal interface IElementFilterDefinition
	{
		string getText();

		IList<string> getSupportedValues();

		HashSet<NumericComparisonType> getSupportedComparisonTypes();

		IElementTreeNodeFilter createFilter(NumericComparisonType compType, string valueStr);

		void setSupportedValuesFromModel(IList<ElementTreeNode> model);
	}
}
