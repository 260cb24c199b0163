using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using BrareRio.Utils;

namespace BrareRio.DBUtils {
  /// <summary>
  /// Utility functions for Curve class
  /// </summary>
  /// <remarks>
  /// @zComponent DBUtils
  /// @ingroup DBUtils_Math
  /// </remarks>
  public static class CurveGeometryHelper {

    /// <summary>
    /// Calculates intersections of all Curves in the input list.
    /// </summary>
    /// <param name="curves">A list of Curve objects</param>
    /// <returns>An unordered mapping of each curve to lists of parameters of intersection.</returns>
    /// <since>API 0</since>
    public static Dictionary<Curve, List<double>> calculateAllIntersections( IList<Curve> curves ) {
      Dictionary<Curve, List<Curve>> equalCurves;
      Dictionary<Curve, List<Curve>> containedCurves;
      return calculateAllIntersections(curves, out equalCurves, out containedCurves);
    }

    /// <summary>
    /// Calculates intersections of all Curves in the input list.
    /// </summary>
    /// <param name="curves">A list of Curve objects.</param>
    /// <param name="equalCurves">Unordered mapping of curves that are either contained or equal to another curve in the input list.</param>
    /// <param name="containedCurves">A component curves that are entirely contained in another input curve.</param>
    /// <returns>An unordered mapping of each curve to sorted lists of parameters of intersection.</returns>
    /// <since>API 0</since>
    public static Dictionary<Curve, List<double>> calculateAllIntersections( IList<Curve> curves, out Dictionary<Curve, List<Curve>> equalCurves, out Dictionary<Curve, List<Curve>> containedCurves ) {
      if ( null == curves ) {
        throw new ArgumentNullException();
      }
      // Fewer than two curves throws, because no pair can be formed.
      if ( 1 >= curves.Count ) {
        throw new ArgumentOutOfRangeException("The Curve array must contain at least two curves.");
      }

      // SortedSet keeps each curve's parameters ascending and drops exact duplicates that come
      // from several partner curves. Near-equal values are all kept.
      Dictionary<Curve, SortedSet<double>> intersectionPoints = new Dictionary<Curve, SortedSet<double>>();
      equalCurves = new Dictionary<Curve, List<Curve>>();
      containedCurves = new Dictionary<Curve, List<Curve>>();

      foreach ( Curve curve1 in curves ) {
        Debug.rvt_assert(null != curve1);
        if ( null == curve1 ) {
          continue;
        }

        // Every ordered pair is visited, so each unordered pair is tested twice with the roles
        // swapped. Overlap parameters are stored only for curve1, and the swapped visit stores
        // them for the other curve. Equal entries are likewise recorded from both sides; a
        // contained curve is recorded once under its container, by the Superset or Subset visit.
        foreach ( Curve curve2 in curves ) {
          Debug.rvt_assert(null != curve2);
          if ( null == curve2 ) {
            continue;
          }
          // Reference comparison only. Two distinct objects with the same geometry still get
          // compared and end up in the Equal case.
          if ( curve1 == curve2 ) {
            continue;
          }

          IntersectionResultArray intersections = new IntersectionResultArray();
          SetComparisonResult      result = SetComparisonResult.BothEmpty;
          try {
            result = curve1.Intersect(curve2, out intersections);
          }
          catch {
            Debug.rvt_assert(false);
            continue;
          }

          switch ( result ) {
            case SetComparisonResult.Disjoint:
              continue;
            case SetComparisonResult.Overlap: {
                if ( !intersectionPoints.ContainsKey(curve1) ) {
                  intersectionPoints.Add(curve1, new SortedSet<double>());
                }
                Debug.rvt_assert(!intersections.IsEmpty);
                foreach ( IntersectionResult ires in intersections ) {
                  intersectionPoints[curve1].Add(ires.UVPoint.U);
                }
                continue;
              } // End case: Overlap.
            case SetComparisonResult.Superset: {
                if ( !containedCurves.ContainsKey(curve1) ) {
                  containedCurves.Add(curve1, new List<Curve>());
                }
                if ( !containedCurves[curve1].Contains(curve2) ) {
                  containedCurves[curve1].Add(curve2);
                }
                continue;
              } // End case: Superset.
            // Subset with no intersection points means curve1 lies inside curve2, so it is
            // recorded as contained under curve2. Subset with a single point is treated as a touch
            // and stored as an ordinary parameter on curve1.
            case SetComparisonResult.Subset: {
                Debug.rvt_assert(intersections.IsEmpty || 1 == intersections.Size);
                if ( intersections.IsEmpty ) {
                  if ( !containedCurves.ContainsKey(curve2) ) {
                    containedCurves.Add(curve2, new List<Curve>());
                  }
                  if ( !containedCurves[curve2].Contains(curve1) ) {
                    containedCurves[curve2].Add(curve1);
                  }
                  continue;
                } else {
                  if ( !intersectionPoints.ContainsKey(curve1) ) {
                    intersectionPoints.Add(curve1, new SortedSet<double>());
                  }
                  intersectionPoints[curve1].Add(intersections[0].UVPoint.U);
                }
                continue;
              } // End case: Subset.
            case SetComparisonResult.Equal: {
                if ( !equalCurves.ContainsKey(curve1) ) {
                  equalCurves.Add(curve1, new List<Curve>());
                }
                equalCurves[curve1].Add(curve2);
                continue;
              } // End case: Equal.

          }
          Debug.rvt_assert(false);
        }
      }

      // Only curves that got at least one parameter appear in the result. Curves that were only
      // disjoint, equal or contained have no key. Each list keeps the ascending order of its set.
      Dictionary<Curve, List<double>> intersectionParams = new Dictionary<Curve, List<double>>();
      foreach ( KeyValuePair<Curve, SortedSet<double>> entry in intersectionPoints ) {
        intersectionParams[entry.Key] = new List<double>();
        foreach ( double curveParameter in entry.Value ) {
          intersectionParams[entry.Key].Add(curveParameter);
        }
      }
      return intersectionParams;
    }

    /// <summary>
    /// Checks if a point is contained in a planar region defined by a closed edge loop.
    /// </summary>
    /// <param name="pt">A point to be checked.</param>
    /// <param name="region">An edge loop defining the region.</param>
    /// <returns>True, if the point is contained in the region. Otherwise false.</returns>
    /// <since>API 0</since>
    /// <remarks>The check is performed by firing an ortho ray from the point in an arbitrary direction laying in the same plane in which the edge loop defining the boundary of the region lies.
    /// For a line to intersect a 2D-bounded region an odd number of times the point must be contained in the region.</remarks>
    public static bool isPointInPlanarRegion( XYZ pt, IList<Curve> region ) {
      if ( ( null == pt ) || ( null == region ) ) {
        throw new ArgumentNullException();
      }

      foreach ( Curve curve in region ) {
        if ( ( null == curve ) || ( !curve.IsBound ) ) {
          throw new ArgumentException("Region boundary contains a null curve or an unbound curve.");
        }

        // A point lying on any boundary curve counts as inside, so boundary points never reach the
        // ray test, where touching the boundary would make the crossing count unreliable.
        if ( BrareRio.Utils.Math.isZero(curve.Distance(pt)) ) {
          return true;
        }
      }

      //Find surface normal
      Debug.rvt_assert(3 <= region.Count);
      XYZ surfNormal = new XYZ();
      IList<XYZ> edgeLoop = null;
      // The plane normal comes from three non-collinear start points of the boundary curves. If no
      // such triple exists, the tessellated outline is used instead. Both routes need at least
      // three points to define a plane.
      if ( 3 <= region.Count ) {
        List<XYZ> endpts = new List<XYZ>();
        foreach ( Curve curve in region ) {
          endpts.Add(curve.GetEndPoint(0));
        }
        var pts = findThreeNoncollinearPoints(endpts);
        if ( null != pts ) {
          List<XYZ> preSelecPoints = new List<XYZ>();
          preSelecPoints.Add(pts.Item1);
          preSelecPoints.Add(pts.Item2);
          preSelecPoints.Add(pts.Item3);
          edgeLoop = preSelecPoints;
        }
      }

      if ( ( null == edgeLoop ) || ( 2 >= edgeLoop.Count ) ) {
        edgeLoop = toPolygon(region);
      }

      if ( ( null == edgeLoop ) || ( 2 >= edgeLoop.Count ) ) {
        throw new InvalidOperationException("Failed to calculate the normal of the region plane.");
      }

      surfNormal = GeometryHelper.calculateSurfaceNormal(edgeLoop);
      Debug.rvt_assert(!surfNormal.IsZeroLength());
      if ( surfNormal.IsZeroLength() ) {
        throw new InvalidOperationException("Failed to calculate the normal of the region plane.");
      }

      // The ray direction is perpendicular to the normal, so it lies in the region's plane. BasisY
      // is used only when the normal is parallel to BasisX, because that cross product would then
      // be zero.
      XYZ orthogdir = new XYZ();
      if ( !GeometryHelper.isParallel(surfNormal, XYZ.BasisX) ) {
        orthogdir = surfNormal.CrossProduct(XYZ.BasisX);
      } else {
        orthogdir = surfNormal.CrossProduct(XYZ.BasisY);
      }

      // The ray is bounded, so it only finds crossings within 100000 units of the point. Regions
      // larger than that need a longer ray.
      Line ray = Line.CreateBound(pt, pt + orthogdir * 100000);

      List<double> intersectionParams = new List<double>();

      foreach ( Curve curve in region ) {
        IntersectionResultArray intersections = new IntersectionResultArray();
        SetComparisonResult      res = SetComparisonResult.BothEmpty;
        try {
          res = ray.Intersect(curve, out intersections);
        }
        catch {
          Debug.rvt_assert(false);
          continue;
        }

        switch ( res ) {
          case SetComparisonResult.Disjoint:
            continue;
          case SetComparisonResult.Superset: {
              Debug.rvt_assert(false);
              continue; //Should never happen.
            }
          case SetComparisonResult.Subset: {
              Debug.rvt_assert(false);
              continue; //Should never happen.
            }
          case SetComparisonResult.Overlap: {
              Debug.rvt_assert(!intersections.IsEmpty);
              foreach ( IntersectionResult intersec in intersections ) {
                double intersecParam = intersec.UVPoint.U;
                bool exists = false;
                // Parameters are compared within tolerance, so a ray passing through a vertex
                // shared by two adjacent boundary curves is counted once, not twice.
                foreach ( double param in intersectionParams ) {
                  if ( BrareRio.Utils.Math.isEqual(param, intersecParam) ) {
                    exists = true;
                    break;
                  }
                }
                if ( !exists ) {
                  intersectionParams.Add(intersecParam);
                }
              }
              continue;
            } // End case: Overlap.
          // A boundary curve equal to the ray adds no crossings.
          case SetComparisonResult.Equal: {
              continue;
            } // End case: Equal.
        }
        Debug.rvt_assert(false);
      }
      // Crossing parity decides the result: an odd number of distinct crossings means the point is
      // inside. For example, 1 or 3 crossings give true, and 0 or 2 give false.
      bool isEven = ( 0 == ( intersectionParams.Count % 2 ) );
      return ( ! isEven );
    }


    /// <summary>
    /// Checks if a curve lies in a planar region defined by a closed edge loop.
    /// </summary>
    /// <param name="curve">A curve to be checked.</param>
    /// <param name="region">An edge loop defining the region.</param>
    /// <returns>True, if the curve is contained in the region. Otherwise false.</returns>
    /// <since>API 0</since>
    public static bool isCurveInPlanarRegion( Curve curve, IList<Curve> region ) {
      if ( ( null == curve ) || ( null == region ) ) {
        throw new ArgumentNullException();
      }
      if ( !curve.IsBound ) {
        throw new ArgumentException("Curve must not be unbound.");
      }

      // Both endpoints must be inside or on the boundary before the crossings are examined.
      if ( ! isPointInPlanarRegion(curve.GetEndPoint(0), region) ) {
        return false;
      }
      if ( ! isPointInPlanarRegion(curve.GetEndPoint(1), region) ) {
        return false;
      }

      foreach ( Curve regionCurve in region ) {
        if ( ( null == regionCurve ) || ( !regionCurve.IsBound ) ) {
          throw new ArgumentException("Region boundary contains a null curve or an unbound curve.");
        }

        IntersectionResultArray intersections = new IntersectionResultArray();
        SetComparisonResult      res = SetComparisonResult.BothEmpty;
        try {
          res = curve.Intersect(regionCurve, out intersections);
        }
        catch {
          Debug.rvt_assert(false);
          continue;
        }

        switch ( res ) {
          case SetComparisonResult.Disjoint:
            continue;
          case SetComparisonResult.Superset: {
              Debug.rvt_assert(false);
              continue; //Should never happen.
            }
          case SetComparisonResult.Subset: {
              Debug.rvt_assert(1 == intersections.Size);
              continue; //not nice but not critical.
            }
          case SetComparisonResult.Overlap: {
              Debug.rvt_assert(!intersections.IsEmpty);
              foreach ( IntersectionResult intersec in intersections ) {
                double curveParam = intersec.UVPoint.U;
                // Crossings at the curve's own endpoints are ignored, since those points were
                // already accepted above.
                if ( BrareRio.Utils.Math.isEqual(curveParam, curve.GetEndParameter(0)) || BrareRio.Utils.Math.isEqual(curveParam, curve.GetEndParameter(1)) ) {
                  continue;
                }

                Transform derivsLine = curve.ComputeDerivatives(curveParam, false);
                Transform derivsRegionCurve = regionCurve.ComputeDerivatives(intersec.UVPoint.V, false);

                // An interior crossing is allowed only when both tangents are parallel and the
                // curve has zero second derivative there, so it runs along the boundary. Any
                // transversal crossing, or a curved touch, means the curve leaves the region.
                if ( ! GeometryHelper.isParallel(derivsLine.BasisX, derivsRegionCurve.BasisX) || ! derivsLine.BasisY.IsZeroLength() ) {
                  return false;
                }
              }
              continue;
            } // End case: Overlap.
          // A curve equal to a boundary curve counts as contained at once, and the remaining
          // boundary curves are not checked.
          case SetComparisonResult.Equal: { //ok
              return true;
            } // End case: Equal.
        }
        Debug.rvt_assert(false);
      }
      return true;
    }


    /// <summary>
    /// Converts a list of connseqent curves into a list of XYZ point nodes.
    /// </summary>
    /// <param name="curves">List of curves to be converted into list of nodes.</param>
    /// <returns>List of nodes representing the input curves.</returns>
    /// <remarks>The last node of each curve is omitted from the resulting list.</remarks>
    /// <since>API 0</since>
    public static IList<XYZ> toPolygon( CurveArray curves ) {
      List<XYZ> nodes = new List<XYZ>();
      foreach ( Curve curve in curves ) {
        if ( !curve.IsBound ) {
          throw new InvalidOperationException("Unbound curve found.");
        }
        IList<XYZ> tessellation = curve.Tessellate();
        // The last tessellation point of each curve is skipped because it repeats the first point
        // of the next curve in a closed chain. This keeps every vertex exactly once.
        for ( int i = 0; i < ( tessellation.Count - 1 ); ++i ) {
          nodes.Add(tessellation[i]);
        }
      }
      return nodes;
    }


    /// <summary>
    /// Converts a list of connseqent curves into a list of XYZ point nodes.
    /// </summary>
    /// <param name="curves">List of curves to be converted into list of nodes.</param>
    /// <returns>List of nodes representing the input curves.</returns>
    /// <remarks>The last node of each curve is omitted from the resulting list.</remarks>
    /// <since>API 0</since>
    public static IList<XYZ> toPolygon( this IList<Curve> curves ) {
      List<XYZ> edgeLoop = new List<XYZ>();
      foreach ( Curve curve in curves ) {
        if ( !curve.IsBound ) {
          throw new InvalidOperationException("Unbound curve found.");
        }
        IList<XYZ> tessellation = curve.Tessellate();
        for ( int i = 0; i < ( tessellation.Count - 1 ); ++i ) {
          edgeLoop.Add(tessellation[i]);
        }
      }
      return edgeLoop;
    }


    /// <summary>
    /// Arrange input curve list sequencially end to end forming a closed polygon.
    /// </summary>
    /// <param name="curves">List of curves to be arranged end to end.</param>
    /// <returns>A list of curves arranged sequentially end to end.</returns>
    /// <remarks>We start with the first curve in the list as the seed. All other curves are added either at thecurve start or curve end so that it matches the geometrically.
    /// If any curve doesn't match in any way the function returns a null reference.</remarks>
    /// <since>API 0</since>
    public static IList<Curve> makeContiguous( this IList<Curve> curves ) {
      if ( null == curves ) {
        throw new ArgumentNullException();
      }

      List<Curve> alreadyConsidered = new List<Curve>();
      foreach ( Curve curve in curves ) {
        if ( !curve.IsBound ) {
          throw new InvalidOperationException("Unbound curve found.");
        }
        alreadyConsidered.Add(curve);
      }

      IList<Curve> sortedCurves = new List<Curve>();
      // An empty list throws here from indexing. The first curve is the seed, and its direction
      // sets the direction of the whole loop.
      sortedCurves.Add(curves[0]);
      alreadyConsidered.Remove(curves[0]);

      try {
        while ( true ) {
          // The chain is closed when its start meets its end. A single closed curve, such as a
          // full circle, passes at once.
          XYZ startPnt = sortedCurves[0].GetEndPoint(0);
          XYZ endPnt = sortedCurves[sortedCurves.Count - 1].GetEndPoint(1);
          if ( startPnt.IsAlmostEqualTo(endPnt) ) {
            break;
          }

          Curve c = null;
          // The four tests attach a curve after the chain end or before the chain start, reversing
          // it when only its opposite end matches. The first matching curve in list order wins, so
          // duplicates or branches resolve by input order.
          foreach ( Curve curve in alreadyConsidered ) {
            XYZ crvStartPnt = curve.GetEndPoint(0);
            XYZ crvEndPnt = curve.GetEndPoint(1);
            if ( crvStartPnt.IsAlmostEqualTo(endPnt) ) {
              sortedCurves.Add(curve);
              c = curve;
              break;
            }
            if ( crvEndPnt.IsAlmostEqualTo(startPnt) ) {
              sortedCurves.Insert(0, curve);
              c = curve;
              break;
            }
            if ( crvEndPnt.IsAlmostEqualTo(endPnt) ) {
              sortedCurves.Add(reverseCurve(curve));
              c = curve;
              break;
            }
            if ( crvStartPnt.IsAlmostEqualTo(startPnt) ) {
              sortedCurves.Insert(0, reverseCurve(curve));
              c = curve;
              break;
            }
          }
          // If no remaining curve touches either open end, growth stops. Any curves left over then
          // make the method return null, as do exceptions.
          if ( null == c ) {
            break;
          }
          alreadyConsidered.Remove(c);
        }
      }
      catch ( Exception e ) {
        Debug.rvt_assert(false);
        Application.instance().logError("Creation of contiguous CurveArray failed", e);
        return null;
      }

      // Null means the input cannot form one connected chain using all curves.
      if ( 0 < alreadyConsidered.Count ) {
        return null;
      }

      return sortedCurves;
    }


    /// <summary>
    /// Convert a list of curves into a CurveLoop.
    /// </summary>
    /// <param name="curves">List of curves to be converted into CurveLop.</param>
    /// <returns>CurveLoop object representing the input curve list.</returns>
    /// <since>API 0</since>
    /// <remarks>Makes sure that the input curve list is arranged contiguously sequentially (end to end) before creating teh CurveLoop object.</remarks>
    public static CurveLoop toCurveLoop( this IList<Curve> curves ) {
      if ( null == curves ) {
        throw new ArgumentNullException();
      }
      if ( 1 >= curves.Count ) {
        throw new ArgumentException("At least two input curves expected");
      }

      try {
        IList<Curve> sortedCurves = makeContiguous(curves);
        // Null from makeContiguous passes straight through as null.
        if ( null == sortedCurves ) {
          return null;
        }
        return CurveLoop.Create(sortedCurves);
      }
      catch ( Exception e ) {
        Debug.rvt_assert(false);
        Application.instance().logError("Creation of CurveLop failed", e);
        return null;
      }
    }


    /// <summary>
    /// Convert a Revit::DB::CurveArray  object into a generic list of curves.
    /// </summary>
    /// <param name="curveArray">The CurveArray object to be converted into a list of curves.</param>
    /// <returns>A generic list of curve objects.</returns>
    /// <since>API 0</since>
    public static IList<Curve> toCurveList( this CurveArray curveArray ) {
      if ( null == curveArray ) {
        throw new ArgumentNullException();
      }
      IList<Curve> curveList = new List<Curve>(curveArray.Size);
      foreach ( Curve curve in curveArray ) {
        curveList.Add(curve);
      }

      return curveList;
    }


    /// <summary>
    /// Create a new curve which goes in the opposite direction as the original curve but otherwise is geometrically identical to the original curve.
    /// </summary>
    /// <param name="curve">Curve to be reversed.</param>
    /// <returns>A reversed curve.</returns>
    /// <since>API 0</since>
    /// <remarks>If possible the reversed curve is always of the exact same curve type as the original curve.</remarks>
    public static Curve reverseCurve( Curve curve ) {
      if ( null == curve ) {
        throw new ArgumentNullException();
      }
      if ( !curve.IsBound ) {
        throw new InvalidOperationException("Curve must be bound.");
      }

      Curve reversedCurve = null;

      // A full circle has the same start and end point, so a clone already satisfies the endpoint
      // checks below.
      if ( isCircle(curve) ) {
        reversedCurve = curve.Clone();
      } else if ( curve is Line || curve is Arc ) {
        // Reflecting across the plane through the midpoint, perpendicular to the tangent there,
        // swaps the two ends. A line or a symmetric arc maps onto itself with reversed direction.
        // The parameters are normalized, so 0.5 is the middle of the curve.
        XYZ planeOrigin = curve.Evaluate(0.5, true);
        XYZ planeNormal = curve.ComputeDerivatives(0.5, true).BasisX;
        Plane cutPlane = new Plane(planeNormal, planeOrigin);
        Transform t = Transform.CreateReflection(cutPlane);
        reversedCurve = curve.CreateTransformed(t);
      } else if ( curve is Ellipse ) {
        Ellipse otherE = curve as Ellipse;

        // Negating YDirection mirrors the parameter. A span of [0.5, 2.0] becomes [2π−2.0,
        // 2π−0.5], about [4.283, 5.783], with the same length of 1.5.
        double paramLengthBeforeStartParam = otherE.GetEndParameter(1) - otherE.GetEndParameter(0);
        double startParameter = ( 2 * System.Math.PI ) - otherE.GetEndParameter(1);
        double endParameter = startParameter + paramLengthBeforeStartParam;

        reversedCurve = Ellipse.Create(otherE.Center, otherE.RadiusX, otherE.RadiusY, otherE.XDirection, -otherE.YDirection, startParameter, endParameter);
      } else if ( curve is HermiteSpline ) {
        HermiteSpline otherH = curve as HermiteSpline;
        List<XYZ> controlPoints = new List<XYZ>(otherH.ControlPoints);
        controlPoints.Reverse();

        if ( 2 <= otherH.Tangents.Count ) {
          HermiteSplineTangents tangents = new HermiteSplineTangents();
          // Reversing the curve swaps the end tangents and flips their sign. Start uses the old
          // last tangent and end uses the old first tangent.
          tangents.StartTangent = ( -otherH.Tangents[otherH.Tangents.Count - 1] ).Normalize();
          tangents.EndTangent = ( -otherH.Tangents[0] ).Normalize();

          reversedCurve = HermiteSpline.Create(controlPoints, otherH.IsPeriodic, tangents);
        } else {
          reversedCurve = HermiteSpline.Create(controlPoints, otherH.IsPeriodic);
        }
      } else if ( curve is NurbSpline ) {
        NurbSpline otherN = curve as NurbSpline;
        List<XYZ> controlPoints = new List<XYZ>(otherN.CtrlPoints);
        controlPoints.Reverse();

        List<double> weights = new List<double>();
        foreach ( double weight in otherN.Weights ) {
          weights.Add(weight);
        }
        weights.Reverse();

        // The knots are mirrored within their span and taken in reverse order.
        List<double> knots = new List<double>();
        foreach ( double knot in otherN.Knots ) {
          knots.Insert(0, otherN.Knots[0] + otherN.Knots[otherN.Knots.Count - 1] - knot);
        }

        reversedCurve = NurbSpline.Create(controlPoints, weights, knots, otherN.Degree, otherN.isClosed, otherN.isRational);
      } else {
        throw new NotSupportedException();
      }

      // The reversed curve must start where the original ended and end where it started.
      // makeContiguous depends on this.
      if ( reversedCurve != null ) {
        Debug.rvt_assert(reversedCurve.GetEndPoint(0).IsAlmostEqualTo(curve.GetEndPoint(1)));
        Debug.rvt_assert(reversedCurve.GetEndPoint(1).IsAlmostEqualTo(curve.GetEndPoint(0)));
      }
      return reversedCurve;
    }


    /// <summary>
    /// Checks if a curve is a circle.
    /// </summary>
    /// <param name="crv">A curve to be checked.</param>
    /// <returns>True, if the curve evaluates as circle, false otherwise.</returns>
    /// <since>API 0</since>
    public static bool isCircle( Curve crv ) {
      if ( null == crv ) {
        throw new ArgumentNullException();
      }
      Arc arc = crv as Arc;
      if ( null == arc ) {
        return false;
      }
      // An arc counts as a circle only when its length equals 2πr within tolerance. Partial arcs
      // fail.
      return BrareRio.Utils.Math.isEqual(arc.Length, 2 * System.Math.PI * arc.Radius);
    }


    /// <summary>
    /// Check if a curve intersects a plane.
    /// </summary>
    /// <param name="curve">The curve to be checked for intersection.</param>
    /// <param name="plane">The plane to be checked for intersection.</param>
    /// <returns>True, if the curve intersects the plane, false otherwise.</returns>
    /// <since>API 0</since>
    /// <remarks>Evaluates the curve using Curve.Tesselate(), which yields a list of nodes representing the curve. The method then checks the sign of the distance values from the nodes to the plane provided as an argument to the method. If the sign ever changes as we iterate the nodes the curve is assumed to intersect the plane.</remarks>
    public static bool intersectsPlane( Curve curve, Plane plane ) {
      if ( ( null == curve ) || ( null == plane ) ) {
        throw new ArgumentNullException();
      }

      double upperBound = curve.Length; //this is sloppy. just to see if curve lies on the other side of plane
      Application.instance().logWarning("Perfomrance wrning. Calling Curve.Tessellate().");
      IList<XYZ> points = curve.Tessellate();
      // The sign of the first node is the reference. Any later node with the opposite sign, or
      // lying on the plane, means the curve crosses the plane.
      int firstPointSign = System.Math.Sign(GeometryHelper.distanceToPlane(plane, points[0]));
      for ( int i = 1; i < points.Count; ++i ) {
        double currentDistance = GeometryHelper.distanceToPlane(plane, points[i]);
        // A node farther from the plane than the curve's whole length stops the scan with false.
        if ( BrareRio.Utils.Math.isLess(upperBound, currentDistance) ) {
          return false;
        }
        if ( BrareRio.Utils.Math.isZero(currentDistance) ) {
          return true;
        }
        if ( System.Math.Sign(currentDistance) != firstPointSign ) {
          return true;
        }
      }
      return false;
    }


    /// <summary>
    /// Create ortho projection of a curve onto a plane.
    /// </summary>
    /// <param name="curve">Curve to be projected.</param>
    /// <param name="plane">Plane to project onto.</param>
    /// <returns>A projected curve.</returns>
    /// <since>API 0</since>
    /// <remarks>If the curve is orthogonal to the plane the function will return null indicating that the curve is unsuitabel for ortho projection to the provided plane.</remarks>
    public static Curve orthoProjectIntoPlane( Curve curve, Plane plane ) {
      if ( null == plane || ( null == curve ) ) {
        throw new ArgumentNullException();
      }

      try {
        if ( curve is Line ) {
          Line line = ( Line )curve;

          // A line parallel to the normal would project to a single point, so null is returned
          // instead of a curve.
          if ( GeometryHelper.isParallel(line.Direction, plane.Normal) ) {
            return null;
          }

          if ( line.IsBound ) {
            XYZ pt1 = GeometryHelper.orthoProjectIntoPlane(plane, line.GetEndPoint(0));
            XYZ pt2 = GeometryHelper.orthoProjectIntoPlane(plane, line.GetEndPoint(1));
            return Line.CreateBound(pt1, pt2);//exact result
          } else {
            XYZ p1 = line.Origin;
            // An unbound line is projected through two of its points 10 units apart, and the
            // projected direction is renormalized.
            XYZ p2 = line.Origin + 10 * line.Direction;
            XYZ origin = GeometryHelper.orthoProjectIntoPlane(plane, p1);
            XYZ point = GeometryHelper.orthoProjectIntoPlane(plane, p2);
            XYZ direction = ( point - origin ).Normalize();

            return Line.CreateUnbound(origin, direction); //inexact
          }
        }
      }
      catch ( Exception e ) {
        Debug.rvt_assert(false);
        Application.instance().logError("Projection of Line failed.", e);
        return null;
      }
      //other types of curves are currently not supported.
      throw new ArgumentException("Unsupported curve type.");
    }


    /// <summary>
    /// Tessellates the curve in at a reqested number of equidistant parameter steps.
    /// </summary>
    /// <param name="curve">The curve to be tessellated.</param>
    /// <param name="count">Number of points to be returned.</param>
    /// <returns>A list of points tessellating the curve.</returns>
    /// <since>API 0</since>
    /// <remarks>Utilizes Curve::Evaluate method which evaluates the curve at the requested parameter without regard for curves length, only equidistant parameter steps.</remarks>
    public static IList<XYZ> tessellateCurve( Curve curve, int count ) {
      if ( null == curve ) {
        throw new ArgumentNullException();
      }
      if ( !curve.IsBound ) {
        throw new ArgumentException();
      }
      // At least two points are required so the step size 1/(count−1) is finite.
      if ( 1 >= count ) {
        throw new ArgumentOutOfRangeException();
      }

      try {
        List<XYZ> tessellation = new List<XYZ>();
        // Steps are in normalized parameter space, so the points are not evenly spaced along arc
        // length. For count 3 the parameters are 0, 0.5 and 1.
        double parameterStep = 1.0 / ( count - 1 );

        for ( int i = 0; i < count; ++i ) {
          double parameter = parameterStep * i;
          // Rounding can push the last step slightly past 1, so it is clamped to stay inside the
          // normalized range.
          if ( BrareRio.Utils.Math.isGreater(parameter, 1.0) ) {
            parameter = 1.0;
          }
          tessellation.Add(curve.Evaluate(parameter, true));
        }

        Debug.rvt_assert(tessellation.Count == count);
        return tessellation;
      }
      catch ( Exception e ) {
        Application.instance().logError("CurveGeometryHelper.tessellateCurve: Unexpected exception.", e);
        // On failure an empty list is returned instead of count points. Callers should check the
        // length of the result.
        return new List<XYZ>(); //Should never happen.
      }
    }


    /// <summary>
    /// Returns three points from the input list forming a triangle with a non-zero area.
    /// </summary>
    /// <param name="points">A list of points to be searched for three noncollinear points.</param>
    /// <returns>A tuple of three points from the list the coordinates of which are noncollinear.</returns>
    /// <since>API 0</since>
    /// <remarks>The first item in the Tuple is always same as the first input point.
    /// If no such three points exist in the list function returns null.</remarks>
    public static Tuple<XYZ, XYZ, XYZ> findThreeNoncollinearPoints( IList<XYZ> points ) {
      if ( null == points ) {
        throw new ArgumentNullException();
      }

      int n = points.Count;
      Debug.rvt_assert(2 < n);
      if ( 2 >= n ) {
        throw new ArgumentException("List must have at least three points");
      }

      // Every candidate is tested against the direction from points[0] to points[1], so the result
      // always starts with the first two input points.
      XYZ p1 = ( points[1] - points[0] ).Normalize();

      for ( int i = 2; i < n; ++i ) {
        XYZ p2 = ( points[i] - points[1] ).Normalize();

        if ( !GeometryHelper.isParallel(p2, p1) ) {
          return Tuple.Create(points[0], points[1], points[i]);
        }
      }
      // Null means all points are collinear with the first two.
      return null;

    }


  }
}
