using System;
using Autodesk.Revit.DB;

namespace BrareRio.Utils
{
    /// <summary>
    /// Collection of static functions for handling unit transfers between imperial units of feet and
    /// metric units, i.e. meters.
    /// </summary>
    public static class Units
    {
        /// <summary>
        /// Conversion factor for feets to meters.
        /// </summary>
        public const double FT_2_M_FAC = 0.3048;

        /// <summary>
        /// Converts from feets to meters.
        /// </summary>
        public static double ft2m(double ftVal)
        {
            return ftVal * Units.FT_2_M_FAC;
        }

        /// <summary>
        /// Converts from meters to feets.
        /// </summary>
        public static double m2ft(double mVal)
        {
            // Division keeps m2ft the exact inverse of ft2m; 1 m gives about 3.2808 ft.
            return mVal / Units.FT_2_M_FAC;
        }

        /// <summary>
        /// Converts from feets to millimeters.
        /// </summary>
        public static double ft2mm(double ftVal)
        {
            // Example: 1 ft is 0.3048 m, which is 304.8 mm.
            return ft2m(ftVal) * 1000.0;
        }

        /// <summary>
        /// Converts from millimeters to feets.
        /// </summary>
        public static double mm2ft(double mmVal)
        {
            return m2ft(mmVal / 1000.0);
        }

        /// <summary>
        /// Converts from feets to meters.
        /// </summary>
        public static XYZ pt2m(XYZ pt)
        {
            // All three coordinates are scaled, so only lengths change and the direction of the
            // vector stays the same.
            double cx = ft2m(pt.X);
            double cy = ft2m(pt.Y);
            double cz = ft2m(pt.Z);
            return new XYZ(cx, cy, cz);
        }

        /// <summary>
        /// converts radians to degree
        /// </summary>
        public static double rad2deg(double rad)
        {
            return rad / System.Math.PI * 180.0;
        }

        /// <summary>
        /// converts degree to radians
        /// </summary>
        public static double deg2rad(double deg)
        {
            return deg / 180.0 * System.Math.PI;
        }
    }

    public static class Math
    {
        #region epsilon calculation

        /// <summary>
        /// Global epsilon for comparing floats.
        /// </summary>
        static double GL_EPS_F = 1e-11;

        #endregion

        // Compare macros.

        public static bool isEqual(double a, double b)
        {
            return System.Math.Abs(a - b) < GL_EPS_F;
        }

        public static bool isAlmostEqualTo(double a, double b, double tol)
        {
            return System.Math.Abs(a - b) < tol;
        }

        public static bool isZero(double a)
        {
            return isEqual(a, 0.0);
        }

        // Check whether value is lower or equal.

        public static bool isLessOrEqual(double a, double b)
        {
            // Values within the tolerance count as equal before the strict comparison, so 1.0 and
            // 1.0 + 1e-12 are less-or-equal but not less.
            if (isEqual(a, b))
            {
                return true;
            }
            return a < b;
        }

        // Check whether value is lower.

        public static bool isLess(double a, double b)
        {
            if (isEqual(a, b))
            {
                return false;
            }
            return a < b;
        }

        // Check whether value is greater or equal.

        public static bool isGreaterOrEqual(double a, double b)
        {
            if (isEqual(a, b))
            {
                return true;
            }
            return a > b;
        }

        // Check whether value is greater.

        public static bool isGreater(double a, double b)
        {
            if (isEqual(a, b))
            {
                return false;
            }
            return a > b;
        }

        public static bool IsNumeric(object value)
        {
            // NumberStyles.Any with invariant culture accepts thousands separators and currency
            // symbols and expects a dot as the decimal separator; a null object becomes an empty
            // string, which does not parse.
            return double.TryParse(Convert.ToString(value),
                System.Globalization.NumberStyles.Any,
                System.Globalization.NumberFormatInfo.InvariantInfo, out _);
        }
    }
}
