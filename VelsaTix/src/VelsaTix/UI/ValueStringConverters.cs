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

		public string valueToString(bool value)
		{
			return value ? "True" : "False";
		}
	}
	
	/// <summary>
	/// Numbers as invariant text; twelve significant digits hide the rounding of unit conversions.
	/// </summary>
	internal class DoubleStringConverter
	{
		public string valueToString(double value)
		{
			return value.ToString("G12", System.Globalization.CultureInfo.InvariantCulture);
		}

		public double stringToValue(string str)
		{
			return double.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
