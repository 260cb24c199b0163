// Stand-in for the host's API (Revit 2014 era), not the real product: vectors, transforms and
// boxes with real math. Lengths are in feet, angles in radians, as in the host.
using System;

namespace Autodesk.Revit.DB
{
    public partial class XYZ
    {
        public XYZ() : this(0, 0, 0) { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public static XYZ Zero { get { return new XYZ(0, 0, 0); } }
        public static XYZ BasisX { get { return new XYZ(1, 0, 0); } }
        public static XYZ BasisY { get { return new XYZ(0, 1, 0); } }
        public static XYZ BasisZ { get { return new XYZ(0, 0, 1); } }

        /// <summary>
        /// Any index other than 0 or 1 gives Z in this stub, whereas the host throws for an index
        /// outside 0 to 2.
        /// </summary>
        public double this[int index] { get { return index == 0 ? X : index == 1 ? Y : Z; } }

        public double GetLength() { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        public bool IsZeroLength() { return GetLength() < 1e-9; }
        public XYZ Normalize() { double l = GetLength(); return l < 1e-12 ? Zero : this / l; }
        public XYZ Negate() { return -this; }
        public XYZ Add(XYZ o) { return this + o; }
        public XYZ Subtract(XYZ o) { return this - o; }
        public XYZ Multiply(double f) { return this * f; }
        public XYZ Divide(double f) { return this / f; }
        public double DotProduct(XYZ o) { return X * o.X + Y * o.Y + Z * o.Z; }
        public XYZ CrossProduct(XYZ o) { return new XYZ(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X); }
        public double DistanceTo(XYZ o) { return (this - o).GetLength(); }
        public bool IsAlmostEqualTo(XYZ o) { return IsAlmostEqualTo(o, 1e-9); }
        public bool IsAlmostEqualTo(XYZ o, double tolerance) { return DistanceTo(o) <= tolerance; }
        public bool IsUnitLength() { return Math.Abs(GetLength() - 1) < 1e-9; }

        public double AngleTo(XYZ o)
        {
            double c = DotProduct(o) / (GetLength() * o.GetLength());
            return Math.Acos(Math.Max(-1, Math.Min(1, c)));
        }

        /// <summary>The angle from this vector to the other one about the normal, in [0, 2π).</summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            XYZ n = normal.Normalize();
            XYZ a = this - n * DotProduct(n);
            XYZ b = right - n * right.DotProduct(n);
            double angle = Math.Atan2(n.DotProduct(a.CrossProduct(b)), a.DotProduct(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public static XYZ operator +(XYZ a, XYZ b) { return new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static XYZ operator -(XYZ a, XYZ b) { return new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static XYZ operator -(XYZ a) { return new XYZ(-a.X, -a.Y, -a.Z); }
        public static XYZ operator *(XYZ a, double f) { return new XYZ(a.X * f, a.Y * f, a.Z * f); }
        public static XYZ operator *(double f, XYZ a) { return a * f; }
        public static XYZ operator /(XYZ a, double f) { return new XYZ(a.X / f, a.Y / f, a.Z / f); }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.#########}, {1:0.#########}, {2:0.#########})", X, Y, Z);
        }
    }

    public partial class UV
    {
        public UV() : this(0, 0) { }
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; private set; }
        public double V { get; private set; }
        public static UV Zero { get { return new UV(0, 0); } }
        public bool IsZeroLength() { return Math.Sqrt(U * U + V * V) < 1e-9; }
        public bool IsAlmostEqualTo(UV o) { return Math.Abs(U - o.U) < 1e-9 && Math.Abs(V - o.V) < 1e-9; }
        public static UV operator +(UV a, UV b) { return new UV(a.U + b.U, a.V + b.V); }
        public static UV operator -(UV a, UV b) { return new UV(a.U - b.U, a.V - b.V); }
    }

    public partial class Transform
    {
        public Transform(Transform other)
        {
            Origin = other.Origin; BasisX = other.BasisX; BasisY = other.BasisY; BasisZ = other.BasisZ;
        }

        private Transform(XYZ origin, XYZ x, XYZ y, XYZ z) { Origin = origin; BasisX = x; BasisY = y; BasisZ = z; }

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public static Transform Identity { get { return new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ); } }

        /// <summary>
        /// Any index other than 0 or 1 reads or writes BasisZ in this stub, whereas the host throws
        /// for an index outside 0 to 2.
        /// </summary>
        public XYZ get_Basis(int index) { return index == 0 ? BasisX : index == 1 ? BasisY : BasisZ; }
        public void set_Basis(int index, XYZ value)
        {
            if (index == 0) BasisX = value; else if (index == 1) BasisY = value; else BasisZ = value;
        }

        public bool IsIdentity { get { return IsAlmostEqualTo(Identity); } }
        public bool IsAlmostEqualTo(Transform o)
        {
            return Origin.IsAlmostEqualTo(o.Origin) && BasisX.IsAlmostEqualTo(o.BasisX) && BasisY.IsAlmostEqualTo(o.BasisY) && BasisZ.IsAlmostEqualTo(o.BasisZ);
        }

        public XYZ OfVector(XYZ v) { return BasisX * v.X + BasisY * v.Y + BasisZ * v.Z; }
        public XYZ OfPoint(XYZ p) { return Origin + OfVector(p); }

        public Transform Multiply(Transform right)
        {
            return new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));
        }

        public static Transform operator *(Transform left, Transform right) { return left.Multiply(right); }

        public double Determinant { get { return BasisX.DotProduct(BasisY.CrossProduct(BasisZ)); } }

        public Transform Inverse
        {
            get
            {
                double det = Determinant;
                XYZ r0 = BasisY.CrossProduct(BasisZ) / det;
                XYZ r1 = BasisZ.CrossProduct(BasisX) / det;
                XYZ r2 = BasisX.CrossProduct(BasisY) / det;
                // The rows of the inverse of the basis matrix are r0, r1, r2.
                XYZ x = new XYZ(r0.X, r1.X, r2.X), y = new XYZ(r0.Y, r1.Y, r2.Y), z = new XYZ(r0.Z, r1.Z, r2.Z);
                Transform inverse = new Transform(XYZ.Zero, x, y, z);
                inverse.Origin = -inverse.OfVector(Origin);
                return inverse;
            }
        }

        public static Transform CreateTranslation(XYZ vector)
        {
            Transform t = Identity;
            t.Origin = vector;
            return t;
        }

        /// <summary>Rotation about an axis through the origin (Rodrigues' formula).</summary>
        public static Transform CreateRotation(XYZ axis, double angle)
        {
            XYZ k = axis.Normalize();
            Func<XYZ, XYZ> rotate = v => v * Math.Cos(angle) + k.CrossProduct(v) * Math.Sin(angle) + k * (k.DotProduct(v) * (1 - Math.Cos(angle)));
            return new Transform(XYZ.Zero, rotate(XYZ.BasisX), rotate(XYZ.BasisY), rotate(XYZ.BasisZ));
        }

        public static Transform CreateReflection(Plane plane)
        {
            XYZ n = plane.Normal.Normalize();
            Func<XYZ, XYZ> reflect = v => v - n * (2 * n.DotProduct(v));
            return new Transform(n * (2 * n.DotProduct(plane.Origin)), reflect(XYZ.BasisX), reflect(XYZ.BasisY), reflect(XYZ.BasisZ));
        }

        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            return CreateTranslation(origin).Multiply(CreateRotation(axis, angle)).Multiply(CreateTranslation(-origin));
        }
    }

    public partial class BoundingBoxXYZ
    {
        public BoundingBoxXYZ() { Min = XYZ.Zero; Max = XYZ.Zero; Transform = Transform.Identity; Enabled = true; }
        private Transform m_transform;
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
        /// <summary>A copy, as the host gives: changing it leaves the box as it is.</summary>
        public Transform Transform { get { return new Transform(m_transform); } set { m_transform = new Transform(value); } }
        public bool Enabled { get; set; }
    }

    public partial class BoundingBoxUV
    {
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV) { Min = new UV(minU, minV); Max = new UV(maxU, maxV); }
        public UV Min { get; set; }
        public UV Max { get; set; }
    }
}
