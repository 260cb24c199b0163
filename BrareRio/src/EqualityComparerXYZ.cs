using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace BrareRio
{
	/// <summary>
	/// Compares points and vectors within a tolerance. Equal points get the same hash code when
	/// they fall into the same cell of the tolerance grid.
	/// </summary>
	public class EqualityComparerXYZ : IEqualityComparer<XYZ>
	{
		private double m_tolerance;

		public EqualityComparerXYZ()
			: this(1e-9)
		{
		}

		public EqualityComparerXYZ(double tolerance)
		{
			m_tolerance = tolerance;
		}

		public bool Equals(XYZ a, XYZ b)
		{
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return ReferenceEquals(a, b);
			}
			return a.IsAlmostEqualTo(b, m_tolerance);
		}

		public int GetHashCode(XYZ p)
		{
			return cell(p.X) ^ 31 * cell(p.Y) ^ 961 * cell(p.Z);
		}

		private int cell(double value)
		{
			return System.Math.Round(value / m_tolerance).GetHashCode();
		}
	}
}
