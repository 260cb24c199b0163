using System;
using System.Collections.Generic;
using System.Linq;

using BrareRio.Utils;
using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
    /// <summary>
    /// Handy wrapper for Autodesk.Revit.DB.BoundingBox which adds useful routines.
    /// </summary>
    /// <remarks>
    /// <para>Autodesk.Revit.DB.BoundingBoxXYZ
    /// 1) Misses some nice rotation routines
    /// 2) Has no concept for a tight ortho-graphic fit</para>
    /// <para>This wrapper aims to solve this issues.</para>
    /// <para>
    /// Use it this way:	BoundingBox bb = new BoundingBox(Autodesk.Revit.DB.BoundingBoxXYZ);
    /// 					// Let the bounding box auto-fit along a specific direction:	bb.setCoordinateSystemFromXAndZ(x, bb.getAsBoundingBoxXYZ().Transform.get_Basis(2));
    /// 					// Rotate 45 degree:		rotate(new Autodesk.Revit.DB.XYZ(0,0,1), 0.79);
    /// </para>
    /// </remarks>
    public class BoundingBox
    {
        /// <summary>
        /// Invariant after construction: Transform.Origin sits at the box centre, and Min and Max
        /// are given relative to that origin in the box's local axes.
        /// </summary>
        Autodesk.Revit.DB.BoundingBoxXYZ m_box;


        public BoundingBox(Autodesk.Revit.DB.BoundingBoxXYZ box)
        {
            if (box == null)
            {
                throw new ArgumentNullException();
            }
            // Create copy from "raw" Autodesk.Revit.DB.BoundingBoxXYZ
            m_box = new Autodesk.Revit.DB.BoundingBoxXYZ();
            // Copies the fields into a new object, so setting this wrapper's Min, Max or Transform
            // leaves the caller's box untouched.
            m_box.Min = box.Min;
            m_box.Max = box.Max;
            m_box.Transform = box.Transform;

            /////////////////////////////////////////////////////////////
            ///// Correct midpoint to actual center
            /////////////////////////////////////////////////////////////

            Autodesk.Revit.DB.XYZ real_center = getCenterPoint();

            // Only re-centres when the origin differs from the centre; an already centred box
            // keeps its Min and Max as given.
            if (!real_center.IsAlmostEqualTo(m_box.Transform.Origin))
            {
                Autodesk.Revit.DB.Transform xform = m_box.Transform;

                Autodesk.Revit.DB.XYZ vec = (real_center - m_box.Transform.Origin);
                Autodesk.Revit.DB.Transform transl = Autodesk.Revit.DB.Transform.CreateTranslation(vec);

                // Moves the origin by the offset; the basis vectors stay as they were.
                xform.Origin = transl.OfPoint(xform.Origin);

                m_box.Transform = xform;

                Debug.rvt_assert(m_box.Transform.Origin.IsAlmostEqualTo(real_center));
                // Now we have to set the minimum and maximum relatively to the origin.
                // Thus, the length and with of the box does not exceed the actual extend.
                double x = System.Math.Abs(m_box.Max.X - m_box.Min.X);
                // The extents use local Min and Max, so each one is the box size along that local
                // axis, whatever sign Min and Max had.
                double y = System.Math.Abs(m_box.Max.Y - m_box.Min.Y);
                double z = System.Math.Abs(m_box.Max.Z - m_box.Min.Z);

                // Symmetric about the new origin. Example: Min (2,0,0) and Max (6,4,2) become
                // (-2,-2,-1) and (2,2,1).
                Autodesk.Revit.DB.XYZ newmin = new Autodesk.Revit.DB.XYZ(-x * 0.5, -y * 0.5, -z * 0.5);
                Autodesk.Revit.DB.XYZ newmax = new Autodesk.Revit.DB.XYZ(x * 0.5, y * 0.5, z * 0.5);

                m_box.Min = newmin;
                m_box.Max = newmax;
            }
        }

        /// <summary>
        /// Gives back an exact copy of the internal Autodesk.Revit.DB.BoundingBoxXYZ object.
        /// </summary>
        /// <returns>An exact copy of the internal Autodesk.Revit.DB.BoundingBoxXYZ object.</returns>
        public Autodesk.Revit.DB.BoundingBoxXYZ getAsBoundingBoxXYZ()
        {
            Autodesk.Revit.DB.BoundingBoxXYZ copy = new Autodesk.Revit.DB.BoundingBoxXYZ();
            copy.Min = m_box.Min;
            copy.Max = m_box.Max;
            copy.Transform = m_box.Transform;

            return copy;
        }

        /// <summary>
        /// Re-orients the box so that its local X and Z follow the given directions, then re-fits
        /// Min and Max tightly around the old box's corners. The old extent stays covered; the box
        /// never shrinks below it.
        /// </summary>
        public void setCoordinateSystemFromXAndZ(Autodesk.Revit.DB.XYZ x, Autodesk.Revit.DB.XYZ z)
        {
            if (x == null || z == null)
            {
                throw new ArgumentNullException();
            }

            // Normalize the two (for auto-fit)
            x = x.Normalize();
            z = z.Normalize();

            // The check runs on the normalized vectors, so length plays no part; zero vectors are
            // not checked here.
            if (!GeometryHelper.isOrthogonal(x, z))
            {
                throw new ArgumentException("x and z must be orthogonal");
            }

            // Calculate a rotation matrix from current CAD coodinate system to the target system
            Autodesk.Revit.DB.Transform newAxis = Autodesk.Revit.DB.Transform.Identity;
            newAxis.BasisX = x;
            newAxis.BasisZ = z;
            // Y = Z x X gives a right-handed frame with the given X and Z.
            newAxis.BasisY = z.CrossProduct(x);

            // CAD to Identity
            Autodesk.Revit.DB.Transform toIdentity = m_box.Transform.Inverse;
            // Only the rotational part is kept, so the box rotates about its own origin and does
            // not move.
            toIdentity.Origin = Autodesk.Revit.DB.XYZ.Zero;

            // New * Identity
            Autodesk.Revit.DB.Transform rotationMatrix = toIdentity.Multiply(newAxis);

            // Determine new extends for tight fit
            Autodesk.Revit.DB.XYZ min = Autodesk.Revit.DB.XYZ.Zero;
            Autodesk.Revit.DB.XYZ max = Autodesk.Revit.DB.XYZ.Zero;
            // Must run before the Transform changes, because the fit reads the current local Min
            // and Max.
            getMinMaxForTightlyFitRotation(rotationMatrix, out min, out max);

            // Set new extends
            m_box.Min = min;
            m_box.Max = max;

            // And calculate the new coordinate system
            m_box.Transform = m_box.Transform.Multiply(rotationMatrix);
        }

        /// <summary>
        /// The angle is in radians. The rotation is applied about the box's own origin, and the box
        /// extents stay the same.
        /// </summary>
        public void rotate(Autodesk.Revit.DB.XYZ axis, double angle)
        {
            Autodesk.Revit.DB.Transform rotation = Autodesk.Revit.DB.Transform.CreateRotation(axis, angle);
            // In local terms this rotation is about the origin, so it has no translation; the
            // origin is still cleared in case of rounding drift.
            Debug.rvt_assert(rotation.Origin.IsAlmostEqualTo(Autodesk.Revit.DB.XYZ.Zero));
            rotation.Origin = Autodesk.Revit.DB.XYZ.Zero;

            m_box.Transform = m_box.Transform.Multiply(rotation);
        }


        /// <summary>
        /// Draw wireframe graph for debugging.
        /// </summary>
        public void draw(Creator creator)
        {
            // Start draw wireframe
            System.Collections.Generic.IList<Autodesk.Revit.DB.XYZ> corner_points = getCornerPoints(true);

            // The 8 points come from getCornerPoints in a chain order, so consecutive pairs form 7
            // edges. The remaining 5 edges are added by the pairs (0,3), (2,5), (4,7), (1,6) and
            // (0,7), which gives all 12 edges.
            for (int i = 0; i < 7; ++i)
            {
                creator.newModelLine(corner_points[i], corner_points[i + 1]);
            }
            for (int i = 0; i < 5; i += 2)
            {
                creator.newModelLine(corner_points[i], corner_points[i + 3]);
            }
            creator.newModelLine(corner_points[1], corner_points[6]);
            creator.newModelLine(corner_points[0], corner_points[7]);

            Autodesk.Revit.DB.Transform inverse;
			try {
				inverse = m_box.Transform.Inverse;
			} catch {
				// Matrix cannot be inverted
				return;
			}
            // Axis markers: X, Y and Z have lengths of 1, 2 and 3 tenths of the local diagonal, so
            // the axes can be told apart.
            Autodesk.Revit.DB.XYZ origin = getCenterPoint();
            double len = m_box.Max.DistanceTo(m_box.Min) / 10;
            creator.newModelLine(origin, origin + m_box.Transform.BasisX.Normalize() * len);
            creator.newModelLine(origin, origin + m_box.Transform.BasisY.Normalize() * len * 2);
            creator.newModelLine(origin, origin + m_box.Transform.BasisZ.Normalize() * len * 3);
        }

        /// <summary>
        /// Get corner points in a 2x2x2 metric.
        /// </summary>
        /// <param name="modelCoordinates">Return points projected into model coordinate system. Default = false.</param>
        /// <returns>The 8 corner points in the metric x: -1..1 ; y: -1..1 ; z: -1..1</returns>
        public IList<Autodesk.Revit.DB.XYZ> getCornerPoints(bool modelCoordinates=false)
        {
            // Model-coordinate corners are the local corners, each transformed.
            Autodesk.Revit.DB.XYZ min = m_box.Min;
            Autodesk.Revit.DB.XYZ max = m_box.Max;

            System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> list = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
            // The order is deliberate: each corner differs from the one before it in one
            // coordinate, and draw depends on this order.
            list.Add(min);
            Autodesk.Revit.DB.XYZ v1 = new Autodesk.Revit.DB.XYZ(min.X, min.Y, max.Z);
            list.Add(v1);
            Autodesk.Revit.DB.XYZ v2 = new Autodesk.Revit.DB.XYZ(min.X, max.Y, max.Z);
            list.Add(v2);
            Autodesk.Revit.DB.XYZ v3 = new Autodesk.Revit.DB.XYZ(min.X, max.Y, min.Z);
            list.Add(v3);
            Autodesk.Revit.DB.XYZ v4 = new Autodesk.Revit.DB.XYZ(max.X, max.Y, min.Z);
            list.Add(v4);
            list.Add(max);
            Autodesk.Revit.DB.XYZ v5 = new Autodesk.Revit.DB.XYZ(max.X, min.Y, max.Z);
            list.Add(v5);
            Autodesk.Revit.DB.XYZ v6 = new Autodesk.Revit.DB.XYZ(max.X, min.Y, min.Z);
            list.Add(v6);
            
            if (modelCoordinates)
            {
                return list.Select(m_box.Transform.OfPoint).ToList();
            }
            return list;
        }

        public bool isInside(Autodesk.Revit.DB.Curve curve)
        {
            // The transformed curve is discarded. The test below uses the original curve, and
            // isInside(XYZ) handles the local transform itself.
            curve.CreateTransformed(m_box.Transform.Inverse);

            Application.instance().logWarning("Performance warning: Using Curve.Tesselate().");
            // Tessellated points only; for curved edges the parts between points are not tested.
            foreach (Autodesk.Revit.DB.XYZ pt in curve.Tessellate())
            {
                if (!isInside(pt))
                {
                    return false;
                }
            }

            return true;
        }

        public bool isPartiallyInside(Autodesk.Revit.DB.Curve curve)
        {
            Application.instance().logWarning("Performance warning: Using Curve.Tesselate().");
            System.Collections.Generic.IList<Autodesk.Revit.DB.XYZ> points = curve.Tessellate();

            // Fastest case first: One point of the curve is located inside the box
            foreach (Autodesk.Revit.DB.XYZ pt in points)
            {
                if (isInside(pt))
                {
                    return true;
                }
            }

            // Curve seems not to be inside or to touch the box, need to check for sure whether the curve
            // intersects the bounding box planes.
            System.Collections.Generic.List<Autodesk.Revit.DB.Plane> boundaries = new System.Collections.Generic.List<Autodesk.Revit.DB.Plane>();
            Autodesk.Revit.DB.XYZ min = null;
            Autodesk.Revit.DB.XYZ max = null;
            getMinMaxInModelCoordinates(out min, out max);
            // The box's faces: planes along its own axes through the model-space min and max.
            boundaries.Add(new Autodesk.Revit.DB.Plane(m_box.Transform.BasisX, min));
            boundaries.Add(new Autodesk.Revit.DB.Plane(m_box.Transform.BasisY, min));
            boundaries.Add(new Autodesk.Revit.DB.Plane(m_box.Transform.BasisZ, min));
            boundaries.Add(new Autodesk.Revit.DB.Plane(m_box.Transform.BasisX, max));
            boundaries.Add(new Autodesk.Revit.DB.Plane(m_box.Transform.BasisY, max));
            boundaries.Add(new Autodesk.Revit.DB.Plane(m_box.Transform.BasisZ, max));
            Debug.rvt_assert(boundaries.Count == 6);

            foreach (Autodesk.Revit.DB.Plane plane in boundaries)
            {
                // Each segment between consecutive tessellation points is tested against every
                // plane; a curve with one point gives no segments.
                for (int i = 0; i < points.Count - 1; ++i)
                {
                    Autodesk.Revit.DB.XYZ pt0 = points[i];
                    Autodesk.Revit.DB.XYZ pt1 = points[i + 1];
                    Autodesk.Revit.DB.XYZ vec = (pt1 - pt0).Normalize();
                    if (!GeometryHelper.isOrthogonal(plane.Normal, vec))
                    {
                        // Plane and vector intersect
                        if (CurveGeometryHelper.intersectsPlane(curve, plane))
                        {
                            Autodesk.Revit.DB.XYZ intersect = GeometryHelper.intersect(plane, pt0, vec);

                            // A hit counts only if the plane crossing itself lies within the box,
                            // within tolerance.
                            if (isInside(intersect))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // No point inside the box.
            return false;
        }

        public bool isInside(Autodesk.Revit.DB.XYZ pt)
        {
            // The bounds are inclusive through tolerant comparisons, so points on a face count as
            // inside.
            Autodesk.Revit.DB.XYZ local = m_box.Transform.Inverse.OfPoint(pt);
            
            return (
                    BrareRio.Utils.Math.isGreaterOrEqual(local.X, m_box.Min.X) &&
                    BrareRio.Utils.Math.isLessOrEqual(local.X, m_box.Max.X) &&
                    BrareRio.Utils.Math.isGreaterOrEqual(local.Y, m_box.Min.Y) &&
                    BrareRio.Utils.Math.isLessOrEqual(local.Y, m_box.Max.Y) &&
                    BrareRio.Utils.Math.isGreaterOrEqual(local.Z, m_box.Min.Z) &&
                    BrareRio.Utils.Math.isLessOrEqual(local.Z, m_box.Max.Z)
                );
        }


        private Autodesk.Revit.DB.XYZ getCenterPoint()
        {
            Autodesk.Revit.DB.XYZ min;
            Autodesk.Revit.DB.XYZ max;
            getMinMaxInModelCoordinates(out min, out max);

            // Midpoint of min and max; when min equals max, Normalize gets a zero vector.
            Autodesk.Revit.DB.XYZ vec = (max - min).Normalize();
            double len = min.DistanceTo(max);
            Autodesk.Revit.DB.XYZ center = min + vec * len * 0.5;

            return center;
        }

        /// <summary>
        /// Minimum and maximum in model coordinates.
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        private void getMinMaxInModelCoordinates(out Autodesk.Revit.DB.XYZ min, out Autodesk.Revit.DB.XYZ max)
        {
            min = Autodesk.Revit.DB.XYZ.Zero;
            max = Autodesk.Revit.DB.XYZ.Zero;

            // Take rotation without translation: Only rotational part allowed.
            Autodesk.Revit.DB.Transform rotation;
            try
            {
                rotation = m_box.Transform;
                // The Transform property getter is taken here as returning a copy, so clearing its
                // Origin does not alter the box.
                rotation.Origin = Autodesk.Revit.DB.XYZ.Zero;
            }
			catch {
				return;
			}

            min = m_box.Transform.Origin + rotation.OfPoint(m_box.Min);
            max = m_box.Transform.Origin + rotation.OfPoint(m_box.Max);
        }

        /// <summary>
        /// Rotates the bounding box about a specific rotation and gives back a new min. and max. which minimizes but guarantees coverage of the elements.
        /// </summary>
        /// <param name="xform">Must not have an origin! (Origin != (0,0,0))</param>
        private void getMinMaxForTightlyFitRotation(Autodesk.Revit.DB.Transform xform, out Autodesk.Revit.DB.XYZ min, out Autodesk.Revit.DB.XYZ max)
        {
            min = Autodesk.Revit.DB.XYZ.Zero;
            max = Autodesk.Revit.DB.XYZ.Zero;

            xform.Origin = Autodesk.Revit.DB.XYZ.Zero;

            // WHAT WE WANT WITH THIS INVERSE:
            // Go back to Identity, from there project our bounding box corner points into the target direction
            // and get the min/max coordinates for then guaranteeing a fit.
            // However: Keep the box position and just rotate corner points back to new box axes.
            try
            {
                // The inverse maps the target axes back to the current local axes. Its origin is
                // cleared so that only rotation is applied and the box centre stays fixed.
                xform = xform.Inverse;
                xform.Origin = Autodesk.Revit.DB.XYZ.Zero;
            }
            catch
            {
                return;
            }

            // Local corners are used here, not model ones, since xform is relative to the current
            // box frame.
            System.Collections.Generic.IList<Autodesk.Revit.DB.XYZ> box_corners = getCornerPoints();
            System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> transformed_corners = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
            
            foreach (Autodesk.Revit.DB.XYZ pt in box_corners)
            {
                transformed_corners.Add(xform.OfPoint(pt));
            }

            // Get min/max extends in local coordinate system
            double min_x = double.PositiveInfinity;
            double min_y = double.PositiveInfinity;
			double min_z = double.PositiveInfinity;
            double max_x = double.NegativeInfinity;
            double max_y = double.NegativeInfinity;
			double max_z = double.NegativeInfinity;

            // The axis-aligned hull of the 8 rotated corners is the smallest box in the new axes
            // that holds the old box.
            foreach (Autodesk.Revit.DB.XYZ pt in transformed_corners)
            {
                min_x = System.Math.Min(min_x, pt.X);
                min_y = System.Math.Min(min_y, pt.Y);
                min_z = System.Math.Min(min_z, pt.Z);

                max_x = System.Math.Max(max_x, pt.X);
                max_y = System.Math.Max(max_y, pt.Y);
				max_z = System.Math.Max(max_z, pt.Z);
            }

            min = new Autodesk.Revit.DB.XYZ(min_x, min_y, min_z);
            max = new Autodesk.Revit.DB.XYZ(max_x, max_y, max_z);
        }
    }
}
