using System.Diagnostics;
using Autodesk.Revit.DB;

namespace BrareRio {
	/// <summary>
	/// Enables checking whether conditions hold at a certain line of code 
	/// </summary>
	public static class Debug
	{
		/// <summary>
		/// Verifies a condition. The check is currently disabled and performs no action.
		/// </summary>
		/// <param name="condition">Should be true.</param>
		public static void rvt_assert(bool condition)
		{
		}

		/// <summary>
		/// Verifies a condition. The check is currently disabled and performs no action.
		/// </summary>
		/// <param name="condition">Should be true.</param>
		/// <param name="message">Message describing the failed condition.</param>
		public static void rvt_assert(bool condition, string message)
		{					
		}
	}
}
