/*
 * A converter that returns strings unchanged in both directions.
 */
namespace VelsaTix.UI
{
	internal class StringPassthroughConverter
	{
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
