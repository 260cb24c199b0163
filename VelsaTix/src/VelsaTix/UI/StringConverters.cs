/*
 * Small string converters: BooleanConverter accepts only the exact, case-sensitive "True",
 * StringConverter passes strings through unchanged, and DefaultConverter has no members.
 */
using VelsaTix.UI;

namespace VelsaTix.UI
{
	class BooleanConverter
	{
		public BooleanConverter()
		{
		}

		public bool stringToValue(string str)
		{
			return str == "True";
		}
	}

	class DefaultConverter
	{
		public DefaultConverter()
		{
		}
	}

	class StringConverter
	{
		public StringConverter()
		{
		}

		public virtual string valueToString(string value)
		{
			return value;
		}

		public virtual string stringToValue(string str)
		{
			return str;
		}
	}
}
