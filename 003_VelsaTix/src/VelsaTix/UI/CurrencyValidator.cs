namespace VelsaTix.UI
{
	internal class BoolStringConverter
	{
		/// <summary>
		/// Only the exact string "True" gives true; "true", "TRUE", null and anything else give
		/// false.
		/// </summary>
		public bool stringToValue(string str)
		{
			return str == "True";
		}
	}
	
	internal class ConverterStub { }
}
