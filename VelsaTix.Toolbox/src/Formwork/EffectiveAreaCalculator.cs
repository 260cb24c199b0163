/*
 * Computes how much formwork area a face of a host element needs. It starts from the face's own
 * area, subtracts its openings, and subtracts the faces of nearby elements that lie against it; it
 * also classifies faces as side, bottom or ignored. The constructor collects neighbouring elements
 * whose enlarged bounding boxes touch the host, the host's outer faces, and a minimum opening area
 * for the element type. calculateEffectiveArea then finds neighbour faces parallel to the given
 * face, keeps those whose outer loop lies inside the face's outer loop or contains it, and
 * subtracts their areas from the face's complete area. The complete area comes from the face's
 * edge loops: the largest loop is the boundary, loops of at least the minimum opening area are
 * subtracted, and smaller loops are left in while the faces around them go into the caller's
 * ignored list. The remaining members are geometry helpers for bounding boxes, containment,
 * centroids and curve conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.Formwork
{
    class EffectiveAreaCalculator
    {
        #region fields
        private Document m_revitDocument;
        private Element m_element;
        private FormworkCalculator.FormworkElementType m_elementType;
        /// <summary>
        /// Faces of neighbouring elements keyed by element id; after construction it holds only
        /// elements other than the host whose scaled bounding box meets the host's box.
        /// </summary>
        private Dictionary<ElementId, List<Face>> m_elementFaces;
        /// <summary>
        /// Faces that GeometryHelper.determineOuterFaces reports for the host's geometry.
        /// IsInternalFace and ExternalFaceIntersections compare against this list.
        /// </summary>
        private IList<Face> m_outFaces;
        /// <summary>
        /// True only when the unfiltered face dictionary lists more faces for the host than it has
        /// outer faces. Without that surplus, IsInternalFace reports every face as external.
        /// </summary>
        private Boolean m_hasInternalFaces;
        /// <summary>
        /// Opening area threshold in the document's area units; holes smaller than this are kept in
        /// the area and their surrounding faces are ignored instead.
        /// </summary>
        private double m_minAreaValue;
        /// <summary>
        /// Angle in radians from the MinAngleSideArea setting; defineAreaCode turns it into a
        /// dot-product tolerance.
        /// </summary>
        private double m_angleTol;
        #endregion

        #region it
        /// <summary>
        /// The assignments depend on their order: m_element must be set before selectValidElements
        /// and getOuterFaces use its id and geometry, and m_outFaces must exist before
        /// hasInternalFaces reads its Count. hasInternalFaces is passed the original dictionary,
        /// because the filtered one no longer contains the host's own entry.
        /// </summary>
        public EffectiveAreaCalculator(Element elem, FormworkCalculator.FormworkElementType type, Dictionary<ElementId, List<Face>> elementFaces, FormworkConstraints settings)
        {
            m_element = elem;
            m_revitDocument = elem.Document;
            m_elementType = type;
            m_elementFaces = selectValidElements(elementFaces);
            m_outFaces = getOuterFaces();
            m_hasInternalFaces = hasInternalFaces(elementFaces);
            m_minAreaValue = getMinVal(settings);
            m_angleTol = BrareRio.Utils.Units.deg2rad(settings.MinAngleSideArea);
        }
        #endregion

        #region help
        /// <summary>
        /// Picks the minimum opening area setting for the element type; any type not listed in the
        /// switch gets 0, which makes getCompleteArea return raw face areas.
        /// </summary>
        private double getMinVal(FormworkConstraints settings)
        {
            double val = -1.0;
               switch (m_elementType)
               {
                   case FormworkCalculator.FormworkElementType.Beam:
                       val = settings.MinBeamOpeningArea;
                       break;
                    case FormworkCalculator.FormworkElementType.Column:
                       val = settings.MinBeamOpeningArea;
                       break;
                    case FormworkCalculator.FormworkElementType.Slab:
                       val = settings.MinFloorOpeningArea;
                       break;
                    case FormworkCalculator.FormworkElementType.Wall   :
                       val = settings.MinWallOpeningArea;
                       break;
                    default:
                       val = 0.0;
                       break;
               }
            // Area scales with the square of length, so the setting is divided by the squared
            // length conversion factor rather than by the factor itself.
            return val / System.Math.Pow(BrareRio.Utils.Units.FT_2_M_FAC, 2);
        }

        /// <summary>
        /// Compares the host's own entry in the unfiltered dictionary with the outer face count; a
        /// missing entry yields false.
        /// </summary>
        private bool hasInternalFaces(Dictionary<ElementId, List<Face>> elementFaces)
        {
            return (elementFaces.ContainsKey(m_element.Id) && elementFaces[m_element.Id].Count > m_outFaces.Count);
        }
        /// <summary>
        /// A face counts as internal only if it is not among the outer faces (matched by stable
        /// reference string) and the element has surplus faces at all.
        /// </summary>
        private bool IsInternalFace(Face targetFace)
        {
            FaceEqualityComparer fc = new FaceEqualityComparer(m_revitDocument);
            bool val = !m_outFaces.Contains(targetFace, fc);
            if (m_hasInternalFaces)
                return val;
            else
                return false;
        }
        /// <summary>
        /// Skips the host itself and keeps only entries whose enlarged bounding box intersects the
        /// host's. Face lists are added by reference, not copied.
        /// </summary>
        private Dictionary<ElementId, List<Face>> selectValidElements(Dictionary<ElementId, List<Face>> allElements)
        {
            Dictionary<ElementId, List<Face>> validItems = new Dictionary<ElementId, List<Face>>();
            foreach (KeyValuePair<ElementId, List<Face>> kv in allElements)
            {
                if (kv.Key != m_element.Id && intersectWith(kv.Key, m_element.Id))
                {
                    validItems.Add(kv.Key, kv.Value);
                }
            }
            return validItems;
        }
        /// <summary>
        /// ComputeReferences is needed because FaceEqualityComparer later reads each face's
        /// Reference.
        /// </summary>
        private IList<Face> getOuterFaces()
        {
            Options opt = new Options();
            opt.ComputeReferences = true;

            return BrareRio.DBUtils.GeometryHelper.determineOuterFaces(m_revitDocument, m_element, m_element.get_Geometry(opt));
        }
        #endregion

        #region exe
        /// <summary>
        /// Returns the complete area of hFace minus the areas of the neighbour faces in contact
        /// with it; -1 signals that the complete area could not be computed. areaCode is only
        /// written on that failure path, so callers keep whatever code they passed in otherwise.
        /// IgnoredFaces is extended by getCompleteArea with faces around small openings.
        /// </summary>
        public double calculateEffectiveArea(Autodesk.Revit.DB.Face hFace, ref List<Face> IgnoredFaces, ref FormworkCalculator.AreaCode areaCode)
        {
            List<XFaces> parallelFaces = findParallelFaces(hFace);
            List<Face> faceConnections = determineFaceConnections(hFace, parallelFaces);

            double effectiveArea = getCompleteArea(hFace, ref IgnoredFaces);
            if (effectiveArea < 0)
            {
                areaCode = FormworkCalculator.AreaCode.NotSupported;
                return -1;
            }

            // remove line contact faces
            // remove connected faces
            foreach (Face f in faceConnections)
            {
                // A contact face larger than hFace covers it completely, so the effective area
                // becomes zero and no further faces are subtracted. Example: hFace 10 with
                // contacts of 2 and 3 gives 5, but a contact of 12 gives 0.
                if (f.Area > hFace.Area)
                {
                    effectiveArea = 0.0;
                    break;
                }
                effectiveArea -= f.Area;
            }
            BrareRio.Debug.rvt_assert(effectiveArea >= 0.0, "The Face area is negative [" + effectiveArea.ToString() + "] at Element " + m_element.Id);

            return effectiveArea;
        }

        /// <summary>
        /// Builds one XFaces entry per neighbouring element, holding its symbol-to-instance
        /// transform (identity when none is found), its faces parallel to hFace, and the element.
        /// Neighbours with no parallel faces are still added with an empty list.
        /// </summary>
        private List<XFaces> findParallelFaces(Face hFace)
        {
            List<XFaces> parallelFaceSet = new List<XFaces>();

            Options opt = new Options();
            opt.ComputeReferences = true;
            foreach (KeyValuePair<ElementId, List<Face>> kv in m_elementFaces)
            {
                XFaces xFaces;
                Transform tf;
                GeometryElement compElementGeometry = DocumentHelper.getElement(m_revitDocument, kv.Key).get_Geometry(opt);
                tf = xFaces.Xform = ElementGeometry.getSymbolToInstanceTransformation(compElementGeometry);
                if (tf != null)
                {
                    xFaces.Xform= tf;
                }
                else
                    xFaces.Xform = Transform.Identity;
                xFaces.Faces = getParallelFacesInSet(hFace, kv.Value);
                xFaces.ElementF = DocumentHelper.getElement(m_revitDocument, kv.Key);
                parallelFaceSet.Add(xFaces);
            }
            return parallelFaceSet;
        }
        /// <summary>
        /// Normals are evaluated at the midpoint of each face's UV box, so for curved faces the
        /// comparison uses the normal at that single parameter point only.
        /// </summary>
        private List<Face> getParallelFacesInSet(Face tFace, List<Face> compFaces)
        {
            List<Face> parallelFaces = new List<Face>();
            UV testPoint;
            XYZ tFaceN;
            XYZ compFaceN;

            testPoint = calculateFaceCG(tFace);
            tFaceN = tFace.ComputeNormal(testPoint);
            foreach (Face f in compFaces)
            {
                testPoint = calculateFaceCG(f);
                compFaceN = f.ComputeNormal(testPoint);
                if (GeometryHelper.isParallel(tFaceN, compFaceN))
                    parallelFaces.Add(f);
            }
            return parallelFaces;
        }
        /// <summary>
        /// True if any corner of the target's active-view bounding box lies inside the host's box,
        /// or failing that, if any of the target box's twelve edges crosses the host box.
        /// </summary>
        private bool IsInRegion(ElementId targetElemId, ElementId hostElementId)
        {
            Element tarElem = DocumentHelper.getElement(m_revitDocument, targetElemId);
            BoundingBoxXYZ targetbox = tarElem.get_BoundingBox(m_revitDocument.ActiveView);
            BoundingBox tarSofBox = new BoundingBox(targetbox);
            IList<XYZ> tarPts = tarSofBox.getCornerPoints(true);

            Element hostElem = DocumentHelper.getElement(m_revitDocument, hostElementId);
            BoundingBoxXYZ hostbox = hostElem.get_BoundingBox(m_revitDocument.ActiveView);
            BoundingBox hostSofBox = new BoundingBox(hostbox);

            foreach (XYZ pt in tarPts)
            {
                if (hostSofBox.isInside(pt))
                    return true;
            }

            // check if borders of tarElem are in the hstBBox
            List<Line> borders = getBorders(tarPts);
            foreach (Line ln in borders)
            {
                if (LineInBbox(ln, hostbox, hostSofBox))
                    return true;
            }



            return false;
        }
        /// <summary>
        /// The target box is grown by the scale factor (1.1 by default, applied only when Outline
        /// reports the scale as valid) so that elements merely touching or lying slightly apart
        /// from the host still count as intersecting; tol is passed through to Outline.Intersects.
        /// </summary>
        private bool intersectWith(ElementId targetElemId, ElementId hostElementId, double tol = 0.001, double scale = 1.1)
        {

            Element tarElem = DocumentHelper.getElement(m_revitDocument, targetElemId);
            BoundingBoxXYZ targetbox = tarElem.get_BoundingBox(m_revitDocument.ActiveView);
            #region bbox
            Outline targetOutLine = new Outline(targetbox.Min, targetbox.Max);
            if (targetOutLine.IsScaleValid(scale))
                targetOutLine.Scale(scale);
            #endregion

            Element hostElem = DocumentHelper.getElement(m_revitDocument, hostElementId);
            BoundingBoxXYZ hostbox = hostElem.get_BoundingBox(m_revitDocument.ActiveView);
            Outline hostOutLine = new Outline(hostbox.Min, hostbox.Max);

            return targetOutLine.Intersects(hostOutLine, tol);
        }

        /// <summary>
        /// Expects eight corner points in the order noted below and returns the twelve box edges:
        /// two closed four-point rings plus four lines joining corner i to corner i+4. Fewer than
        /// eight points yields an empty list.
        /// </summary>
        private List<Line> getBorders(IList<XYZ> tPoints)
        {
            List<Line> lines = new List<Line>();
            // frit points tPoints[0,...3], second tPoints[4,...7]
            if (tPoints.Count >= 8)
            {
                for (int i = 0; i < 3; i++)
                    lines.Add(Line.CreateBound(tPoints[i], tPoints[i + 1]));
                lines.Add(Line.CreateBound(tPoints[3], tPoints[0]));

                for (int i = 4; i < 7; i++)
                    lines.Add(Line.CreateBound(tPoints[i], tPoints[i + 1]));
                lines.Add(Line.CreateBound(tPoints[7], tPoints[4]));

                for (int i = 0; i < 4; i++)
                    lines.Add(Line.CreateBound(tPoints[i], tPoints[i + 4]));

            }
            return lines;
        }
        private bool LineInBbox(Line tLine, BoundingBoxXYZ Bbox, BoundingBox sofBox)
        {
            /*1) If the line has no points inside bbox, the only way to have an intersection is having both points of the same side out of the box
            2) If the line has at least 1 point inside box, we have to check if one of the points are in the opposite face */
            if (tLine == null)
                return false;
            // The six tests reject a segment whose two endpoints both lie beyond the same face of
            // the box, since it cannot cross the box.
            XYZ pnt1 = tLine.GetEndPoint(0);
            XYZ pnt2 = tLine.GetEndPoint(1);
            if (pnt2.X < Bbox.Min.X && pnt1.X < Bbox.Min.X) //x.small
                return false;
            if (pnt2.X > Bbox.Max.X && pnt1.X > Bbox.Max.X) //x.high
                return false;
            if (pnt2.Y < Bbox.Min.Y && pnt1.Y < Bbox.Min.Y) //y.small
                return false;
            if (pnt2.Y > Bbox.Max.Y && pnt1.Y > Bbox.Max.Y) //y.high
                return false;
            if (pnt2.Z < Bbox.Min.Z && pnt1.Z < Bbox.Min.Z) //z.small
                return false;
            if (pnt2.Z > Bbox.Max.Z && pnt1.Z > Bbox.Max.Z) //z.high
                return false;

            // check if any point is inner
            if (pnt1.X > Bbox.Min.X && pnt1.X < Bbox.Max.X)
                if (pnt1.Y > Bbox.Min.Y && pnt1.Y < Bbox.Max.Y)
                    if (pnt1.Z > Bbox.Min.Z && pnt1.Z < Bbox.Max.Z)
                        return true;

            // For each of the six box planes, the signed offsets of both endpoints from that plane
            // give a crossing point when the endpoints lie on opposite sides; a crossing that
            // sofBox judges inside means the segment passes through the box.
            XYZ[] intersectLines = new XYZ[] {
                    GetIntersectionOfVectors((pnt1.X - Bbox.Min.X), (pnt2.X - Bbox.Min.X), pnt1 ,pnt2),
                    GetIntersectionOfVectors((pnt1.Y - Bbox.Min.Y), (pnt2.Y - Bbox.Min.Y), pnt1 ,pnt2),
                    GetIntersectionOfVectors((pnt1.Z - Bbox.Min.Z), (pnt2.Z - Bbox.Min.Z), pnt1 ,pnt2),
                    GetIntersectionOfVectors((pnt1.X - Bbox.Max.X), (pnt2.X - Bbox.Max.X), pnt1, pnt2),
                    GetIntersectionOfVectors((pnt1.Y - Bbox.Max.Y), (pnt2.Y - Bbox.Max.Y), pnt1, pnt2),
                    GetIntersectionOfVectors((pnt1.Z - Bbox.Max.Z), (pnt2.Z - Bbox.Max.Z), pnt1, pnt2)
                                                        };

            foreach (XYZ insPt in intersectLines)
            {
                if (insPt != null && sofBox.isInside(insPt))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// dist01 and dist02 are signed distances of p1 and p2 from a plane. A product of zero or
        /// more means both are on the same side or one touches the plane, so null is returned.
        /// Otherwise it interpolates linearly: with dist01 = -1 and dist02 = 3 the factor is 1/4,
        /// giving p1 + (p2 - p1) * 0.25.
        /// </summary>
        private XYZ GetIntersectionOfVectors(double dist01, double dist02, XYZ p1, XYZ p2)
        {

            if (dist01 * dist02 >= 0)
                return null;

            if (BrareRio.Utils.Math.isEqual(dist01, dist02))
                return null;
            return p1 + ((p2 - p1) * (-dist01 / (dist02 - dist01)));
        }

        /// <summary>
        /// Both loops are simplified to lines and arcs and made contiguous before comparison, so
        /// spline edges do not break isCurveInPlanarRegion. A face is kept when either loop lies
        /// entirely in the other's region, which covers a neighbour smaller than hFace as well as
        /// one larger than it. The XFaces transforms are not applied to the neighbour curves here.
        /// </summary>
        private List<Face> determineFaceConnections(Face hFace, List<XFaces> parellelFaces)
        {
            List<Face> faces = new List<Face>();
            IList<Curve> hEdges = ElementTagger.SolidHelper.getOuterFaceLoop(hFace).toCurveList();
            hEdges = SimplifyCurves(hEdges);
            hEdges = hEdges.makeContiguous();


            foreach (XFaces obj in parellelFaces)
            {
                foreach (Face face in obj.Faces)
                {

                    IList<Curve> curves = ElementTagger.SolidHelper.getOuterFaceLoop(face).toCurveList();
                    curves = SimplifyCurves(curves);
                    curves = curves.makeContiguous();
                    // control bidirectional possibilities
                    if (curvesInRegion(hEdges, curves) || curvesInRegion(curves, hEdges))
                        faces.Add(face);
                }

            }

            return faces;
        }
        /// <summary>
        /// Returns the midpoint of the face's UV bounding box, not the true area centroid; for a
        /// face with parameter ranges U 0..4 and V 2..6 it gives (2, 4).
        /// </summary>
        private UV calculateFaceCG(Face face)
        {
            BoundingBoxUV exBBox = face.GetBoundingBox();

            double X = exBBox.Min.U + System.Math.Abs(exBBox.Max.U - exBBox.Min.U) * 0.5;
            double Y = exBBox.Min.V + System.Math.Abs(exBBox.Max.V - exBBox.Min.V) * 0.5;
            return new UV(X, Y);
        }
        /// <summary>
        /// Order of tests matters: internal faces are always Side before orientation is considered.
        /// Horizontal faces whose normal points down become Bottom for beams and slabs and Ignored
        /// for other types, upward horizontal faces are Ignored, and all remaining faces are Side.
        /// </summary>
        public FormworkCalculator.AreaCode defineAreaCode(Face face)
        {
            FormworkCalculator.AreaCode code = FormworkCalculator.AreaCode.Undefined;
            XYZ axisZ = XYZ.BasisZ;
            double angleTol = 0.0000000001;
            // The angle setting is turned into a tolerance on the dot product, 1 - cos(angle); for
            // 5 degrees that is about 0.0038. A setting of zero or less keeps the near-zero
            // default tolerance.
            if (m_angleTol > 0.0000000001)
                angleTol = 1.0 - System.Math.Cos(m_angleTol);
            // determine element rotation vector
            UV testPoint = calculateFaceCG(face);
            XYZ zFaceAxis = face.ComputeNormal(testPoint);
            // use these uv to determine top of bottom faces
            if (IsInternalFace(face))
            {
                code = FormworkCalculator.AreaCode.Side;
            }
            else if (GeometryHelper.isParallel(zFaceAxis, axisZ, angleTol)) // top and bottom faces are parallel with Z Axis
            {
                if (BrareRio.Utils.Math.isAlmostEqualTo(zFaceAxis.DotProduct(axisZ), -1.0, angleTol))
                {
                    // rotation axis has point against with Z Axis
                    if (m_elementType == FormworkCalculator.FormworkElementType.Beam || m_elementType == FormworkCalculator.FormworkElementType.Slab)
                    {
                        code = FormworkCalculator.AreaCode.Bottom;
                    }
                    else
                        code = FormworkCalculator.AreaCode.Ignored;
                }
                else
                    code = FormworkCalculator.AreaCode.Ignored;
            }
            else
            {
                code = FormworkCalculator.AreaCode.Side;
            }
            return code;
        }
        /// <summary>
        /// Returns the edge's other face; the comparison is by object reference, so if the face
        /// objects differ from tFace's instance, face 0 is returned.
        /// </summary>
        public Face getOppositFace(Edge edg, Face tFace)
        {
            if (edg.GetFace(0) != tFace)
                return edg.GetFace(0);
            else
                return edg.GetFace(1);
        }
        /// <summary>
        /// When the minimum opening area is about zero (within 0.001) no hole filtering is needed
        /// and the face's own area is returned, leaving IgnoredFaces untouched. The runtime type is
        /// checked exactly, so only these three curved face classes use the UV method and any other
        /// non-planar type falls back to Face.Area.
        /// </summary>
        public double getCompleteArea(Face face, ref List<Face> IgnoredFaces)
        {
            if (BrareRio.Utils.Math.isAlmostEqualTo(m_minAreaValue, 0.0, 0.001))
                return face.Area;
            double tmpArea;

            if (face.GetType() == typeof(PlanarFace))
            {
                // The cast gives the argument the static type PlanarFace, so overload resolution
                // calls the PlanarFace overload below rather than this method again.
                tmpArea = getCompleteArea(face as PlanarFace, ref IgnoredFaces);
            }
            else if (face.GetType() == typeof(RuledFace)
                    || face.GetType() == typeof(CylindricalFace)
                    || face.GetType() == typeof(HermiteFace))
            {
                tmpArea = getCompleteAreaNonLinear(face, ref IgnoredFaces);
            }
            else
            {
                tmpArea = face.Area;
            }
            return tmpArea;
        }

        /// <summary>
        /// Joins consecutive points into lines, giving n - 1 lines for n points; a list with fewer
        /// than two points gives an empty list.
        /// </summary>
        public static List<Curve> xyzSet2curveList(IList<XYZ> pts3d)
        {
            List<Curve> curves = new List<Curve>();
            for (int i = 0; i < pts3d.Count - 1; i++)
            {
                Curve dl = Line.CreateBound(pts3d[i], pts3d[i + 1]);
                curves.Add(dl);
            }
            return curves;
        }

        /// <summary>
        /// Each edge loop is paired with the faces on the far side of its edges. With a single loop
        /// there are no openings, so Face.Area is returned. Otherwise each loop is projected into
        /// the face's UV space and measured there; a failed projection or derivative check returns
        /// -1. The largest loop is taken as the boundary, and any loop whose area equals the
        /// maximum is not subtracted.
        /// </summary>
        public double getCompleteAreaNonLinear(Face face, ref List<Face> IgnoredFaces)
        {
            EdgeArrayArray eAArr = face.EdgeLoops;
            IList<SofPair<IList<Curve>, IList<Face>>> externalCrvPair = new List<SofPair<IList<Curve>, IList<Face>>>();

            foreach (EdgeArray eArr in eAArr)
            {
                List<Curve> tmpCurve = new List<Curve>();
                List<Face> tmpFace = new List<Face>();

                foreach (Edge ed in eArr)
                {
                    Face tmpF = getOppositFace(ed, face);
                    Curve tmpCrv = ed.AsCurve();
                    tmpFace.Add(tmpF);
                    tmpCurve.Add(tmpCrv);
                }
                IList<Curve> cr = tmpCurve;
                if (cr != null)
                {
                    SofPair<IList<Curve>, IList<Face>> pair = new SofPair<IList<Curve>, IList<Face>>(cr, tmpFace);
                    externalCrvPair.Add(pair);
                }
            }
            double[] calculatedAreas = new double[externalCrvPair.Count];

            if (externalCrvPair.Count == 1)
                return face.Area;

            for (int i = 0; i < externalCrvPair.Count; i++)
            {
                IList<Curve> simpleCurve = SimplifyCurves(externalCrvPair[i].First);
                simpleCurve = BrareRio.DBUtils.CurveGeometryHelper.makeContiguous(simpleCurve);
                IList<XYZ> workingpts = BrareRio.DBUtils.CurveGeometryHelper.toPolygon(simpleCurve);

                List<UV> ProjectedPoints;
                if (!project2Face(face, workingpts, out ProjectedPoints))
                    return -1;
                bool ctrl;
                // calculateParametricAreaOf2DPolygon returns a negative value for loops that run
                // counter-clockwise in UV, hence the negation; Abs then makes the result
                // independent of loop direction.
                double area = (-1.0) * calculateParametricAreaOf2DPolygon(face, ProjectedPoints, out ctrl);
                if (!ctrl)
                    return -1;
                area = System.Math.Abs(area);
                calculatedAreas[i] = area;
            }
            // shoose max area
            double totalArea = calculatedAreas.Max();
            // sum other areas and subit from the max area
            double hAreas = 0.0;
            for (int j = 0; j < calculatedAreas.Length; j++)
            {
                double crArea = calculatedAreas[j];
                // Example with minimum opening area 1: loops of 20, 3 and 0.5 give 20 - 3 = 17,
                // and the faces bordering the 0.5 loop are added to IgnoredFaces.
                if (!BrareRio.Utils.Math.isEqual(totalArea, crArea))
                {

                    // consider the area insignificant if crArea is smaller than defined value
                    if (BrareRio.Utils.Math.isGreaterOrEqual(crArea, m_minAreaValue))
                        hAreas += crArea;
                    else
                    {
                        foreach (Face f in externalCrvPair[j].Second)
                        {
                            if (!IgnoredFaces.Contains(f))
                                IgnoredFaces.Add(f);
                        }
                    }
                }
            }
            return totalArea - hAreas;
        }
        /// <summary>
        /// Returns false as soon as some axis has a non-zero component (beyond 0.0001) in both
        /// derivative vectors, and true when no axis is shared.
        /// </summary>
        private bool hasMixedDerivatives(XYZ basisU, XYZ basisV)
        {
            if (!BrareRio.Utils.Math.isAlmostEqualTo(basisU.X, 0.0, 0.0001))
            {
                if (!BrareRio.Utils.Math.isAlmostEqualTo(basisV.X, 0.0, 0.0001))
                    return false;
            }

            if (!BrareRio.Utils.Math.isAlmostEqualTo(basisU.Y, 0.0, 0.0001))
            {
                if (!BrareRio.Utils.Math.isAlmostEqualTo(basisV.Y, 0.0, 0.0001))
                    return false;
            }

            if (!BrareRio.Utils.Math.isAlmostEqualTo(basisU.Z, 0.0, 0.0001))
            {
                if (!BrareRio.Utils.Math.isAlmostEqualTo(basisV.Z, 0.0, 0.0001))
                    return false;
            }

            return true;

        }

        /// <summary>
        /// Trapezoid-rule area of a UV polygon, with each segment scaled by the lengths of the
        /// face's U and V derivatives at the segment's start point. Throws for null or fewer than
        /// three points. If the derivative check fails at both sample points, control is false and
        /// -1 is returned.
        /// </summary>
        private double calculateParametricAreaOf2DPolygon(Face hFace, IList<UV> polygon, out bool control)
        {
            if (polygon == null)
            {
                throw new ArgumentNullException();
            }

            if (polygon.Count < 3)
            {
                throw new ArgumentException("Polygon must have at least 3 points.");
            }
            Transform t = hFace.ComputeDerivatives(polygon[1]);
            Transform t6 = hFace.ComputeDerivatives(polygon[(int)(polygon.Count / 2.0)]);
            if (!hasMixedDerivatives(t.get_Basis(0), t.get_Basis(1)) && !hasMixedDerivatives(t6.get_Basis(0), t6.get_Basis(1)))
            {
                control = false;
                return -1.0;
            }
            // The copy is closed by repeating the first point, leaving the caller's list
            // unchanged. Example with unit derivatives: the square (0,0),(1,0),(1,1),(0,1) gives
            // segment terms 0, 0, -2, 0, so the area is -2 * 0.5 = -1.
            List<UV> clone = new List<UV>(polygon);

            bool areEqual = clone[0].IsAlmostEqualTo(clone[clone.Count - 1]);
            if (!areEqual)
            {
                clone.Add(clone[0]);
            }

            double area = 0.0;
            for (int i = 0; i < clone.Count - 1; i++)
            {
                Transform t2 = hFace.ComputeDerivatives(clone[i]);
                double gu = t2.BasisX.GetLength();
                double gv = t2.BasisY.GetLength();

                UV uv0 = clone[i];
                UV uv1 = clone[i + 1];

                area += ((uv1.U - uv0.U) * gu) * ((uv1.V + uv0.V) * gv);

            }
            area *= 0.5;
            control = true;
            return area;
        }
        /// <summary>
        /// Swaps rows and columns of the 3x3 basis while the copy keeps the original origin; for a
        /// pure rotation basis the transpose is its inverse.
        /// </summary>
        private Transform transverse(Transform Xform)
        {
            Transform outXform = new Transform(Xform);
            XYZ x0 = outXform.get_Basis(0);
            XYZ y0 = outXform.get_Basis(1);
            XYZ z0 = outXform.get_Basis(2);
            for (int j = 0; j < 3; j++)
            {
                outXform.set_Basis(j, new XYZ(x0[j], y0[j], z0[j]));
            }
            return outXform;
        }
        /// <summary>
        /// Estimates a loop's area by blending it with a copy moved 0.001 along the loop normal and
        /// taking the largest face of the resulting thin solid, which is one of its caps. Vertex i
        /// of one loop is matched to vertex i of the other.
        /// </summary>
        private double appCurveLoopArea(IList<Curve> curves)
        {
            IList<Curve> simpleCurve = SimplifyCurves(curves);
            CurveLoop cv = simpleCurve.toCurveLoop();
            IList<XYZ> pts3d = simpleCurve.toPolygon();
            XYZ normal = pts3d.calculateSurfaceNormal();

            double delta = 0.001;

            CurveLoop offsetCrvLoop = moveCurves(simpleCurve, normal, delta);

            List<VertexPair> correspondence = new List<VertexPair>();

            for (int i = 0; i < cv.Count(); i++)
            {
                correspondence.Add(new VertexPair(i, i));
            }
            Solid tmpSolid = GeometryCreationUtilities.CreateBlendGeometry(cv, offsetCrvLoop, correspondence);
            double area = maxAreaOfSolidFace(tmpSolid);
            return area;
        }
        /// <summary>
        /// Returns 0 for a solid with no faces.
        /// </summary>
        private double maxAreaOfSolidFace(Solid tmpSolid)
        {
            double area = 0.0;
            foreach (Face fc in tmpSolid.Faces)
            {
                if (fc.Area > area)
                {
                    area = fc.Area;
                }
            }
            return area;
        }
        /// <summary>
        /// Each curve is translated separately and then reordered into a chain; when makeContiguous
        /// cannot build the chain, null is returned instead of a loop.
        /// </summary>
        private CurveLoop moveCurves(IList<Curve> curves, XYZ direction, double dist)
        {
            IList<Curve> outCurves = new List<Curve>();
            foreach (Curve curve in curves)
            {
                outCurves.Add(OffsetCurve(curve, direction, dist));
            }
            outCurves = BrareRio.DBUtils.CurveGeometryHelper.makeContiguous(outCurves);
            if (outCurves != null)
            {
                CurveLoop cl = CurveLoop.Create(outCurves);
                return cl;
            }
            else
                return null;
        }
        /// <summary>
        /// The direction is normalized so that offset is the actual distance moved.
        /// </summary>
        private static Curve OffsetCurve(Curve curve, XYZ direction, double offset)
        {
            XYZ normDir = direction.Normalize();
            XYZ translation = normDir * offset;
            Transform trf = new Transform(Transform.CreateTranslation(translation));
            return curve.CreateTransformed(trf);
        }

        private static XYZ OffsetPoint(XYZ point, XYZ direction, double offset)
        {
            XYZ normDir = direction.Normalize();
            XYZ translation = normDir * offset;
            return point + translation;
        }

        /// <summary>
        /// All or nothing: every point must project onto the face and land inside its trimmed UV
        /// domain, otherwise false is returned and the partially filled list should not be used.
        /// </summary>
        private bool project2Face(Face face, IList<XYZ> poly, out List<UV> projectedPoints)
        {
            // collect projects
            projectedPoints = new List<UV>();
            foreach (XYZ pt in poly)
            {
                IntersectionResult res = face.Project(pt);
                BrareRio.Debug.rvt_assert(res != null);
                if (res == null)
                {
                    return false;
                }

                // test
                UV pnt = res.UVPoint;
                if ((pnt == null) || (!face.IsInside(pnt)))
                {
                    BrareRio.Debug.rvt_assert(false);
                    return false;
                }

                projectedPoints.Add(pnt);
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Same loop handling as getCompleteAreaNonLinear, but the area is measured directly in 3D.
        /// Loops are simplified and chained first; a loop that cannot be chained is dropped
        /// together with its faces. If no loop survives, Max throws InvalidOperationException. A
        /// small opening additionally marks the nearest outer face found along the opening's
        /// normal, provided more than one outer face is hit.
        /// </summary>
        public double getCompleteArea(PlanarFace face, ref List<Face> IgnoredFaces)
        {
            EdgeArrayArray eAArr = face.EdgeLoops;
            IList<SofPair<IList<Curve>, IList<Face>>> externalCrvPair = new List<SofPair<IList<Curve>, IList<Face>>>();

            foreach (EdgeArray eArr in eAArr)
            {
                IList<Curve> tmpCurve = new List<Curve>();
                List<Face> tmpFace = new List<Face>();

                foreach (Edge ed in eArr)
                {
                    tmpFace.Add(getOppositFace(ed, face));
                    tmpCurve.Add(ed.AsCurve());
                }
                tmpCurve = SimplifyCurves(tmpCurve);
                IList<Curve> cr = BrareRio.DBUtils.CurveGeometryHelper.makeContiguous(tmpCurve);
                if (cr != null)
                {
                    SofPair<IList<Curve>, IList<Face>> pair = new SofPair<IList<Curve>, IList<Face>>(cr, tmpFace);
                    externalCrvPair.Add(pair);
                }

            }

            double[] calculatedAreas = new double[externalCrvPair.Count];

            for (int i = 0; i < externalCrvPair.Count; i++)
            {
                IList<XYZ> pts = BrareRio.DBUtils.CurveGeometryHelper.toPolygon(externalCrvPair[i].First);
                XYZ normal = BrareRio.DBUtils.GeometryHelper.calculateSurfaceNormal(pts);
                // Abs removes the sign that depends on the loop's winding relative to its computed
                // normal.
                calculatedAreas[i] = System.Math.Abs(BrareRio.DBUtils.GeometryHelper.calculateSignedAreaOf3DPlanarPolygon(pts, normal));
            }
            // shoose max area
            double totalArea = calculatedAreas.Max();
            // sum other areas and subit from the max area
            double hAreas = 0.0;
            for (int j = 0; j < calculatedAreas.Length; j++)
            {
                double crArea = calculatedAreas[j];
                if (!BrareRio.Utils.Math.isEqual(totalArea, crArea))
                {
                    // consider the area insignificant if crArea is smaller than defined value
                    if (BrareRio.Utils.Math.isGreaterOrEqual(crArea, m_minAreaValue))
                        hAreas += crArea;
                    else
                    {
                        List<SofPair<Face, double>> xFaces = ExternalFaceIntersections(externalCrvPair[j].First);
                        if (xFaces.Count > 1)
                        {
                            SofPair<Face, double> targetFace = minDistToFace(xFaces);
                            if (!IgnoredFaces.Contains(targetFace.First))
                                IgnoredFaces.Add(targetFace.First);
                        }
                        foreach (Face f in externalCrvPair[j].Second)
                        {
                            if (!IgnoredFaces.Contains(f))
                                IgnoredFaces.Add(f);
                        }
                    }
                }
            }
            return totalArea - hAreas;
        }
        /// <summary>
        /// Returns the entry with the smallest distance, keeping the earliest on ties; an empty
        /// list makes First throw.
        /// </summary>
        private SofPair<Face, double> minDistToFace(List<SofPair<Face, double>> faces)
        {
            int ind = 0;
            double minVal = faces.First().Second;
            for (int i = 1; i < faces.Count; i++)
            {
                if (faces[i].Second < minVal)
                {
                    ind = i;
                    minVal = faces[i].Second;
                }
            }
            return faces[ind];
        }
        /// <summary>
        /// Casts a ray of length 100 from the loop's centroid in each direction of its normal and
        /// records every outer face it overlaps, with the distance to the first intersection point.
        /// A face hit by both rays appears twice.
        /// </summary>
        private List<SofPair<Face, double>> ExternalFaceIntersections(IList<Curve> faceCurves)
        {
            IList<XYZ> pts = faceCurves.toPolygon();
            XYZ normal = pts.calculateSurfaceNormal();
            // get any point from the polygon
            XYZ tmpP = pts.calculateCenterOfGravityOfPolygon();
            // build a line centered on tmpP with a lenght of too many feet to intersect all the other faces
            double dist = 100.0;
            List<SofPair<Face, double>> outFaces = new List<SofPair<Face, double>>();

            for (int i = -1; i <= 1; i += 2)
            {
                Line ln = Line.CreateBound(tmpP, tmpP + normal * dist * i);

                foreach (Face face in m_outFaces)
                {
                    IntersectionResultArray resultArray;
                    SetComparisonResult result = face.Intersect(ln, out resultArray);

                    if (result == SetComparisonResult.Overlap)
                    {
                        SofPair<Face, double> lnFace = new SofPair<Face, double>();
                        lnFace.First = face;
                        if (resultArray != null && !resultArray.IsEmpty)
                        {
                            foreach (IntersectionResult res in resultArray)
                            {
                                lnFace.Second = res.XYZPoint.DistanceTo(tmpP);
                                break;
                            }
                        }
                        outFaces.Add(lnFace);
                    }
                }
            }
            return outFaces;
        }
        /// <summary>
        /// Lines and arcs are kept as they are; any other curve type is replaced by lines through
        /// its tessellation points, so later polygon code only sees these two types.
        /// </summary>
        private IList<Curve> SimplifyCurves(IList<Curve> curves)
        {
            IList<Curve> outCr = new List<Curve>();
            foreach (Curve curve in curves)
            {
                if (curve.GetType() == typeof(Line) || curve.GetType() == typeof(Arc))
                {

                    outCr.Add(curve);
                }
                else
                {
                    IList<XYZ> lCurveTess = curve.Tessellate();
                    List<Curve> tmpCurves = xyzSet2curveList(lCurveTess);
                    foreach (Curve cToAdd in tmpCurves)
                    {
                        outCr.Add(cToAdd);
                    }
                }
            }
            return outCr;
        }

        /// <summary>
        /// Collects the element's faces in instance coordinates and keeps those that
        /// GeometryHelper.isNearestIntersectedFace accepts for any of six axis-aligned planes
        /// through the bounding box's min and max corners. The break ensures a face is added once
        /// even if several planes accept it. A document without a 3D view throws.
        /// </summary>
        public static IList<Face> determineOuterFacesLocal(Document doc, Element element, GeometryElement geomElem)
        {
            if (doc == null || element == null)
            {
                throw new ArgumentNullException();
            }



            FaceCollector collector = new FaceCollector();

            collector.setConvertFromSymbolToInstanceCoordinates(true);

            IList<GeometryObject> geoObjects = collector.collectGeometryObjects(geomElem);
            View3D view = BrareRio.Utils.ViewHelper.getFirstView<View3D>(doc);
            if (view == null)
            {
                throw new Exception("Failed to determine 3d view.");
            }

            List<Plane> planes = new List<Plane>();

            BoundingBoxXYZ bBox = element.get_BoundingBox(view);

            planes.Add(new Plane(XYZ.BasisX, bBox.Min));
            planes.Add(new Plane(XYZ.BasisY, bBox.Min));
            planes.Add(new Plane(XYZ.BasisZ, bBox.Min));
            planes.Add(new Plane(XYZ.BasisX, bBox.Max));
            planes.Add(new Plane(XYZ.BasisY, bBox.Max));
            planes.Add(new Plane(XYZ.BasisZ, bBox.Max));

            List<Face> outFaces = new List<Face>();
            foreach (GeometryObject geoObject in geoObjects)
            {
                Face face = geoObject as Face;
                if (face != null)
                {
                    foreach (Plane pl in planes)
                    {
                        if (GeometryHelper.isNearestIntersectedFace(doc, view, element, pl, face))
                        {
                            outFaces.Add(face);
                            break;
                        }
                    }
                }
            }

            return outFaces;
        }


        #region element geometrical methods
        /// <summary>
        /// Rotates the closed polygon into a plane normal to Z, applies the 2D centroid formula
        /// divided by 6 * area, takes Z from the first rotated point and rotates the result back. A
        /// zero-area polygon throws. Example: the unit square in the XY plane gives cx = 3 / 6 =
        /// 0.5 and cy = 0.5.
        /// </summary>
        private static XYZ calculateCenterOfGravityOfPolygon(IList<XYZ> polygon)
        {
            if (polygon == null)
            {
                throw new ArgumentNullException();
            }

            if (polygon.Count < 2)
            {
                throw new ArgumentException("Polygon must have at least two points.");
            }

            // duplicate/clone the old list as we are going to change it
            List<XYZ> clone = new List<XYZ>(polygon);

            bool areEqual = clone[0].IsAlmostEqualTo(clone[clone.Count - 1]);

            if (!areEqual)
            {
                clone.Add(clone[0]);
            }

            XYZ normal = GeometryHelper.calculateSurfaceNormal(polygon);

            double area = calculateAreaOf3DPlanarPolygon(clone, normal);

            if (BrareRio.Utils.Math.isZero(area))
            {
                throw new ArgumentException("Polygon has a zero area.");
            }

            Transform transf = Transform.Identity;
            if (!GeometryHelper.isParallel(normal, XYZ.BasisZ))
            {
                transf = Transform.CreateRotation(normal.CrossProduct(XYZ.BasisZ), normal.AngleTo(XYZ.BasisZ));
            }
            List<XYZ> transformedPts = new List<XYZ>();
            foreach (XYZ currentPt in clone)
            {
                XYZ transPt = transf.OfPoint(currentPt);
                transformedPts.Add(transPt);
            }

            double cx = 0.0, cy = 0.0;

            for (int i = 0; i < transformedPts.Count - 1; i++)
            {
                double x0 = transformedPts[i].X;
                double y0 = transformedPts[i].Y;
                double x1 = transformedPts[i + 1].X;
                double y1 = transformedPts[i + 1].Y;
                cx = cx + ((x0 + x1) * (x0 * y1 - x1 * y0));
                cy = cy + ((y0 + y1) * (x0 * y1 - x1 * y0));
            }

            cx = cx / (6.0 * area);
            cy = cy / (6.0 * area);
            XYZ ctVector2 = new XYZ(cx, cy, transformedPts.First().Z);
            ctVector2 = transf.Inverse.OfPoint(ctVector2);
            return ctVector2;

        }
        /// <summary>
        /// Half the dot product of the normal with the sum of cross products of consecutive
        /// vertices, so the sign follows the winding relative to the normal. Example: the unit
        /// square (0,0,0),(1,0,0),(1,1,0),(0,1,0) with normal Z has cross products summing to
        /// (0,0,2), giving 1.
        /// </summary>
        private static double calculateAreaOf3DPlanarPolygon(IList<XYZ> polygon, XYZ normal)
        {
            if (polygon == null)
            {
                throw new ArgumentNullException();
            }

            if (polygon.Count < 2)
            {
                throw new ArgumentException("Polygon must have at least two points.");
            }

            // duplicate/clone the old list as we are going to change it
            List<XYZ> clone = new List<XYZ>(polygon);

            bool areEqual = clone[0].IsAlmostEqualTo(clone[clone.Count - 1]);

            if (!areEqual)
            {
                clone.Add(clone[0]);
            }

            XYZ prSum = new XYZ();
            for (int i = 0; i < clone.Count - 1; i++)
            { prSum += clone[i].CrossProduct(clone[i + 1]); }

            double area = normal.Normalize().DotProduct(prSum) * 0.5;
            return area;
        }

        // curve tools

        private bool isTransformed(Element elem, IList<Curve> faceCurves)
        {
            // True if any of the curves lies inside the element's bounding box in the active view.
            BoundingBoxXYZ bbox = elem.get_BoundingBox(m_revitDocument.ActiveView);
            BrareRio.DBUtils.BoundingBox localBbBox = new BrareRio.DBUtils.BoundingBox(bbox);
            bool flag = false;
            foreach (Curve cv in faceCurves)
            {
                if (localBbBox.isInside(cv))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }
        /// <summary>
        /// Every curve must lie in the planar region bounded by region; an empty curves list yields
        /// true.
        /// </summary>
        private bool curvesInRegion(IList<Curve> region, IList<Curve> curves)
        {
            bool flag = true;
            foreach (Curve cv in curves)
            {
                if (!CurveGeometryHelper.isCurveInPlanarRegion(cv, region))
                {
                    flag = false;
                    break;

                }
            }
            return flag;
        }

        /// <summary>
        /// Returns new transformed copies and leaves the input curves unchanged.
        /// </summary>
        private IList<Curve> XformCurves(IList<Curve> curves, Transform Xform)
        {
            IList<Curve> outC = new List<Curve>();
            foreach (Curve cv in curves)
            {
                outC.Add(cv.CreateTransformed(Xform));
            }
            return outC;
        }
        #endregion

        /// <summary>
        /// Point-in-solid test by ray parity: a line from pt to searchPt, or to twice the bounding
        /// box's Max corner, is intersected with every face, and an odd count of overlaps means the
        /// point is inside. With incNearPts, a point within 0.001 of some face, or a line lying in
        /// a face, counts as inside immediately.
        /// </summary>
        public static bool ElementContainsXYZ(Element tElem, XYZ pt, View searchView, bool incNearPts = false, XYZ searchPt = null)
        {

            Options opt = new Options();
            opt.ComputeReferences = true;
            GeometryElement compElementGeometry = tElem.get_Geometry(opt);

            FaceCollector fcCollector = new FaceCollector();
            fcCollector.setConvertFromSymbolToInstanceCoordinates(true);
            IList<GeometryObject> geoObjects = fcCollector.collectGeometryObjects(compElementGeometry);

            XYZ checkPT;
            if (searchPt != null)
                checkPT = searchPt;
            else
            {
                BoundingBoxXYZ tmpBox = tElem.get_BoundingBox(searchView);
                checkPT = 2.0 * tmpBox.Max;
            }

            Curve clValidate = Line.CreateBound(pt, checkPT);

            int interCounter = 0;
            foreach (Face face in geoObjects)
            {
                SetComparisonResult _compRes = face.Intersect(clValidate);
                if (incNearPts)
                {
                    IntersectionResult res = face.Project(pt);
                    if ((res != null && BrareRio.Utils.Math.isLessOrEqual(System.Math.Abs(res.Distance), 0.001)) || _compRes == SetComparisonResult.Subset)
                        return true;
                }
                if (_compRes == SetComparisonResult.Overlap)
                { interCounter++; }


            }

            if (interCounter % 2 == 0)
                return false;
            else
                return true;

        }



        #region utils

        /// <summary>
        /// Returns the single loop directly; with several loops, GeometryHelper picks the
        /// largest-area one. A face with no loops asserts and returns null.
        /// </summary>
        private List<Curve> getOuterPlanarFaceLoop(Face face)
        {
            if (face == null)
            {
                throw new ArgumentNullException();
            }

            List<List<Curve>> periferCurves = new List<List<Curve>>();


            foreach (EdgeArray edgeArray in face.EdgeLoops)
            {

                List<Curve> edgecurves = new List<Curve>();
                foreach (Edge edge in edgeArray)
                {
                    edgecurves.Add(edge.AsCurve());
                }
                periferCurves.Add(edgecurves);
            }

            if (periferCurves.Count == 0)
            {
                BrareRio.Debug.rvt_assert(false);
                return null;
            }

            List<Curve> xCurve = null;
            if (periferCurves.Count == 1)
            {
                xCurve = periferCurves[0];
            }
            else
            {
                xCurve = toCurveList(GeometryHelper.determineLargestAreaLoop(toCurveArrArray(periferCurves)));
            }

            return xCurve;

        }

        /// <summary>
        /// Wraps each curve list as a CurveArray so the loops can be passed to
        /// GeometryHelper.determineLargestAreaLoop.
        /// </summary>
        private CurveArrArray toCurveArrArray(List<List<Curve>> curves)
        {
            CurveArrArray retVal = new CurveArrArray();
            foreach (List<Curve> curveSet in curves)
            {
                retVal.Append(toCurveArray(curveSet));
            }
            return retVal;
        }
        private CurveArray toCurveArray(List<Curve> curves)
        {
            CurveArray retVal = new CurveArray();
            foreach (Curve curveSet in curves)
            {
                retVal.Append(curveSet);
            }
            return retVal;
        }
        private List<Curve> toCurveList(CurveArray curves)
        {
            List<Curve> retVal = new List<Curve>();
            foreach (Curve curveSet in curves)
            {
                retVal.Add(curveSet);
            }
            return retVal;
        }

        #endregion
        /// <summary>
        /// Treats two faces as equal when their references have the same stable representation in
        /// the document, so equivalent faces from separate geometry reads still match. Each face
        /// needs a Reference, which requires geometry read with ComputeReferences.
        /// </summary>
        public class FaceEqualityComparer : IEqualityComparer<Face>
        {
            Document m_revitDocument;
            public FaceEqualityComparer(Document revitDoc)
            {
                m_revitDocument = revitDoc;
            }
            public bool Equals(Face x, Face y)
            {
                return (x.Reference.ConvertToStableRepresentation(m_revitDocument) == y.Reference.ConvertToStableRepresentation(m_revitDocument));
            }

            public int GetHashCode(Face fac)
            {
                return fac.GetHashCode();
            }
        }
        /// <summary>
        /// Groups one neighbouring element with its transform and its faces parallel to the face
        /// being measured; as a struct, it is copied when added to a list.
        /// </summary>
        private struct XFaces
        {
            public Transform Xform;
            public List<Face> Faces;
            public Element ElementF;
        }
    }
}
