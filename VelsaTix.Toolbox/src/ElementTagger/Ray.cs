/*
 * Ray serves as a hashable key for the line that a ray runs along, which RayPositionAnalyzer uses
 * to cache hit distances. The constructor projects the origin into the plane through the world
 * origin that is perpendicular to the direction, so rays along the same line get the same origin
 * wherever they start. Equality compares origins within a 0.1 tolerance and compares directions
 * with the comparer's default.
 */
using System;
using Autodesk.Revit.DB;
using BrareRio.Utils;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.ElementTagger
{
    internal class Ray : IEquatable<Ray>
    {
        private static BrareRio.EqualityComparerXYZ s_originComparer = new BrareRio.EqualityComparerXYZ(0.1);
        private static BrareRio.EqualityComparerXYZ s_directionComparer = new BrareRio.EqualityComparerXYZ();
        private static XYZ s_planeOrigin = XYZ.Zero;
        private XYZ m_origin;
        private XYZ m_direction;

        public Ray(XYZ origin, XYZ direction)
        {
            if (origin == null || direction == null)
            {
                throw new ArgumentNullException();
            }

            if (direction.IsZeroLength())
            {
                throw new ArgumentException();
            }

            // Example: with direction (0,0,1), the origins (2,3,-1000) and (2,3,5) both project to
            // (2,3,0), so those two rays are equal.
            Plane plane = new Plane(direction, s_planeOrigin);
            m_origin = GeometryHelper.orthoProjectIntoPlane(plane, origin);
            m_direction = direction;
        }

        public bool Equals(Ray other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return s_originComparer.Equals(m_origin, other.m_origin)
                && s_directionComparer.Equals(m_direction, other.m_direction);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                // For a null argument this ends in object.Equals, which returns false for a
                // non-null instance.
                return base.Equals(obj);
            }
            Ray other = obj as Ray;
            if (other == null)
            {
                // An argument that is not a Ray throws here rather than returning false.
                throw new InvalidCastException("The 'obj' argument is not a Ray object.");
            }
            return Equals(other);
        }

        public override int GetHashCode()
        {
            return s_originComparer.GetHashCode(m_origin) + 3 * s_directionComparer.GetHashCode(m_direction);
        }

        public static bool operator ==(Ray ray1, Ray ray2)
        {
            // Two null rays are equal, and a null left side equals only null.
            if (ReferenceEquals(ray1, null))
            {
                return ReferenceEquals(ray2, null);
            }
            return ray1.Equals(ray2);
        }

        public static bool operator !=(Ray ray1, Ray ray2)
        {
            return ((ray1 == ray2) == false);
        }
    }
}
