/*
 * Computes formwork contact areas for structural columns, framing, floors, walls and foundations,
 * and writes a bottom total and a side total into two shared parameters on each element. The
 * constructor fixes the element list, taken from the current selection or from the whole document,
 * and caches the faces of each listed element by id. determineFormworkAreas makes sure both shared
 * parameters exist, then runs calculateAreas for each element and writes the result through
 * setValueAtElement. calculateAreas classifies each face through EffectiveAreaCalculator, which
 * also receives the cached face table and the constraints and can mark faces as ignored. Elements
 * that yield NotSupported get negative marker values and raise HasNonSupportedElements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VelsaTix.Toolbox;
using BrareRio;
using BrareRio.DBUtils;
using SharedParameter = BrareRio.SharedParameter;

namespace VelsaTix.Toolbox.Formwork
{
    /// <summary>
    /// Computes bottom and side formwork areas per element and writes them into the shared
    /// BrareRio_FormworkArea_Bottom and BrareRio_FormworkArea_Side parameters.
    /// </summary>
    public class FormworkCalculator
    {
        /// <summary>
        /// Context and access to the Revit document before exiting the command
        /// </summary>
        private ExternalCommandData m_revit = null;
        private Document m_revitDocument = null;
        /// <summary>
        /// List of elements where to calculate the formwork area
        /// </summary>
        List<Element> m_elementSet;
        /// <summary>
        /// Thresholds handed to each EffectiveAreaCalculator; its m_selectedElements field decides
        /// in the constructor which elements are processed.
        /// </summary>
        private FormworkConstraints m_settings = null;
        /// <summary>
        /// Faces of each element in m_elementSet, keyed by id, built once in the constructor and
        /// passed whole to every EffectiveAreaCalculator; calculateAreas collects the element's own
        /// faces again rather than reading them from here.
        /// </summary>
        private Dictionary<ElementId, List<Face>> m_elementFaces;

        /// <summary>
        /// Only determineFormworkAreas sets this to true, and nothing after the constructor sets it
        /// back to false, so a second run keeps an earlier true.
        /// </summary>
        private bool m_hasNonSupportedElements;
        /// <summary>
        /// Fixed at 0.5; nothing in this class changes m_LOD.
        /// </summary>
        public double LevelOfDetail
        {
            get { return m_LOD; }
        }
        public bool HasNonSupportedElements
        {
            get { return m_hasNonSupportedElements; }
        }

        private double m_LOD = 0.5;

        /// <summary>
        /// Order matters: m_elementSet must be filled before collectFaces, which iterates it. The
        /// selection path keeps selected elements of the five categories without a geometry or
        /// element-type check, while collectAllElements also drops types and elements without
        /// geometry.
        /// </summary>
        public FormworkCalculator(ExternalCommandData commData, FormworkConstraints settings)
        {
            m_revit = commData;
            m_revitDocument = m_revit.Application.ActiveUIDocument.Document;
            m_settings = settings;
            if(m_settings.m_selectedElements)
            {
                m_elementSet = filterElements(m_revit.Application.ActiveUIDocument.Selection.Elements);
            }
            else
                m_elementSet = collectAllElements();
            m_elementFaces = collectFaces();
            m_hasNonSupportedElements = false;
        }

        /// <summary>
        /// Gathers instances, not types, in any of the five categories and keeps only those whose
        /// geometry under default Options is non-null.
        /// </summary>
        private List<Element> collectAllElements()
        {
            List<Element> set = new List<Element>();
            FilteredElementCollector coll = new FilteredElementCollector(m_revitDocument);
            List<ElementFilter> filters = new List<ElementFilter>();
            //Basic filter for framing elements and floors
            filters.Add(new ElementCategoryFilter(BuiltInCategory.OST_StructuralColumns));
            filters.Add(new ElementCategoryFilter(BuiltInCategory.OST_StructuralFraming));
            filters.Add(new ElementCategoryFilter(BuiltInCategory.OST_Floors));
            filters.Add(new ElementCategoryFilter(BuiltInCategory.OST_Walls));
            filters.Add(new ElementCategoryFilter(BuiltInCategory.OST_StructuralFoundation));
            LogicalOrFilter orfilter = new LogicalOrFilter(filters);
            coll.WherePasses(orfilter);
            coll.WhereElementIsNotElementType();

            Options opt = new Options();
            foreach (Element ele in coll)
            {
                if (ele.get_Geometry(opt) != null)
                    set.Add(ele);
            }

            return set;
        }

        /// <summary>
        /// Create a table of 'element id' and a list of it's faces.
        /// </summary>
        private Dictionary<ElementId, List<Face>> collectFaces()
        {
            Dictionary<ElementId, List<Face>> collection = new Dictionary<ElementId, List<Face>>();
            Options opt = new Options();
            // References are requested here and in calculateAreas, so both passes ask for geometry
            // with the same options.
            opt.ComputeReferences = true;
            GeometryElement geomElem;
            List<Face> faces;

            foreach (Element elem in m_elementSet)
            {
                geomElem = elem.get_Geometry(opt);
                faces = new List<Face>();
                FaceCollector coll = new FaceCollector();
                coll.setConvertFromSymbolToInstanceCoordinates(true);
                IList<GeometryObject> fcs = coll.collectGeometryObjects(geomElem);
                // The foreach casts each returned geometry object to Face.
                foreach(Face fc in fcs)
                {
                    faces.Add(fc);
                }
                // Indexer assignment means a repeated element id replaces its earlier entry
                // instead of throwing.
                collection[elem.Id] = faces;

            }

            return collection;
        }

        /// <summary>
        /// Applies the same five-category OR filter as collectAllElements to the given selection,
        /// element by element.
        /// </summary>
        private List<Element> filterElements(ElementSet selectedElements)
        {
            List<Element> elements = new List<Element>();

            //Basic filter for framing elements and floors
            LogicalOrFilter orfilter = new LogicalOrFilter(new List<ElementFilter>()
                {
                     new ElementCategoryFilter(BuiltInCategory.OST_StructuralColumns), 
                     new ElementCategoryFilter(BuiltInCategory.OST_StructuralFraming),
                     new ElementCategoryFilter(BuiltInCategory.OST_Floors), 
                     new ElementCategoryFilter(BuiltInCategory.OST_Walls), 
                     new ElementCategoryFilter(BuiltInCategory.OST_StructuralFoundation)
                });

           foreach(Element ele in selectedElements)
           {
                if(orfilter.PassesFilter(ele))
                {
                    elements.Add(ele);
                }
           }

            return elements;
        }

        /// <summary>
        /// STEP BY STEP ALGORITHM
        /// [x]1. Check if exist the required parameters to set the calculated values
        /// ----------------------------------By element or element type
        /// [x]2. Search faces where the normal direction is not equal
        /// [x]   to (0,0,1) or (0,0,-1)
        /// [x]3. Start by the lowest 'z' value and search neighbors
        /// [x]   when find a vertical (w.r.t. ground) continue from the top 
        /// [x]4. Calculate the area    
        /// [x]5. Assign values into the shared parameters.
        /// </summary>

        public bool determineFormworkAreas()
        {
            bool hasElements = true;
            // hasElements really tracks success: it is true when both shared parameters already
            // exist, or after both were added.
            hasElements = checkShareParameters(m_revitDocument);
            if (!hasElements)
            {
                hasElements = addParameter(SharedParameter.Parameter.BrareRio_FormworkArea_Bottom);
                // The short-circuit && runs the second add only if the first one succeeded.
                hasElements = hasElements && addParameter(SharedParameter.Parameter.BrareRio_FormworkArea_Side);
            }

            for (int idx = 0; idx < m_elementSet.Count; idx++)
            {
                // Checked at the top of each pass, so a failed parameter setup returns before any
                // element is touched, and a failed write stops the loop before the next element;
                // the returned value reflects the last write.
                if (!hasElements)
                    return false;
                Dictionary<FormworkCalculator.AreaCode, double> elemArea = calculateAreas(idx);
                // A NotSupported element still gets its values written, as negative marker areas,
                // and also raises the HasNonSupportedElements flag.
                if (elemArea.ContainsKey(FormworkCalculator.AreaCode.NotSupported))
                {
                  m_hasNonSupportedElements = true;
                }
                hasElements = setValueAtElement(idx, elemArea);
            }
            return hasElements;
        }

        /// <summary>
        /// if not successful returns false
        /// </summary>
        private bool setValueAtElement(int elemIdx, Dictionary<AreaCode, double> fwArea)
        {
            // calculateAreas sets both keys on each of its return paths, so with its results this
            // guard does not trip.
            if( (!fwArea.ContainsKey(AreaCode.Bottom)) || (!fwArea.ContainsKey(AreaCode.Side)) )
                return false;

            // Values are written exactly as calculateAreas produced them, including the negative
            // marker for unsupported elements.
            SharedParameter bottompar = new SharedParameter(m_revitDocument, SharedParameter.Parameter.BrareRio_FormworkArea_Bottom);
            Parameter bottom = bottompar.getElementParameter(m_elementSet[elemIdx]);
            SharedParameter sidepar = new SharedParameter(m_revitDocument, SharedParameter.Parameter.BrareRio_FormworkArea_Side);
            Parameter side = sidepar.getElementParameter(m_elementSet[elemIdx]);
            bottom.Set(fwArea[AreaCode.Bottom]);
            side.Set(fwArea[AreaCode.Side]);

            return true;
        }

        /// <summary>
        /// if not successful returns -10.763910416709722
        /// </summary>
        private Dictionary<AreaCode, double> calculateAreas(int elemIdx)
        {
            // Returns Bottom and Side totals. A NotSupported face ends the loop at once, and the
            // map then also holds a NotSupported key whose value 0 only serves as a presence flag
            // for determineFormworkAreas.
            Dictionary<AreaCode, double> coll = new Dictionary<FormworkCalculator.AreaCode, double>();
            Element tmpElement = m_elementSet[elemIdx];
            FormworkElementType eletype = defineElementType(tmpElement);
            XYZ direction = XYZ.BasisZ;
            Options opt = new Options();
            opt.ComputeReferences = true;

            FaceCollector faceColl = new FaceCollector();
            faceColl.setConvertFromSymbolToInstanceCoordinates(true);
            // The faces are collected again with the same options instead of being read from
            // m_elementFaces.
            IList<GeometryObject> faceSet = faceColl.collectGeometryObjects(tmpElement.get_Geometry(opt));

            EffectiveAreaCalculator effArea = new EffectiveAreaCalculator(tmpElement, eletype, m_elementFaces, m_settings);
            // Ignored is shared across all faces of this element, and calculateEffectiveArea may
            // add to it while handling any face, including faces that were already classified.
            List<Face> Ignored = new List<Face>();
            List<SofPair<Face, double>> sideAreas = new List<SofPair<Face, double>>();
            List<SofPair<Face, double>> bottomAreas = new List<SofPair<Face, double>>();

            foreach(Face fc in faceSet)
            {
                AreaCode areaCode = effArea.defineAreaCode(fc);
                // calculateEffectiveArea gets areaCode by ref and can change it, so the switch
                // acts on the code left after the area computation, not on the one from
                // defineAreaCode.
                SofPair<Face, double> fcArea = new SofPair<Face, double>(fc, effArea.calculateEffectiveArea(fc, ref Ignored, ref areaCode));
                switch (areaCode)
                {
                    case AreaCode.Bottom:
                        bottomAreas.Add(fcArea);
                        break;
                    case AreaCode.Side:
                        sideAreas.Add(fcArea);
                        break;
                    case AreaCode.NotSupported: //Don't add any of them
                        
                        // Areas gathered for earlier faces are dropped, and both totals get the
                        // same negative marker.
                        coll[AreaCode.Bottom] = -10.763910416709722;
                        coll[AreaCode.Side] = -10.763910416709722;
                        coll[AreaCode.NotSupported] = 0;
                        return coll;
                    case AreaCode.Ignored:
                        break;
                    default:
                        // Undefined and any other unlisted code reach this assertion; the face is
                        // then left out of both totals.
                        Debug.rvt_assert(false, "The Area code is not defined.");
                        break;
                }
            }

            // Summing happens after the loop, so a face that a later face added to Ignored is
            // still left out.
            coll[AreaCode.Bottom] = sumOfValid(bottomAreas, Ignored);
            coll[AreaCode.Side] = sumOfValid(sideAreas, Ignored);

            return coll;
        }

        /// <summary>
        /// Sums the areas of the faces that are not in the list 'ignored'
        /// </summary>
        private double sumOfValid(List<SofPair<Face, double>> elementAreas, List<Face> Ignored)
        {
            // Example: pairs (A, 2.0) and (B, 3.0) with B in Ignored give 2.0; an empty list gives
            // 0.
            double sum = 0;
            foreach(SofPair<Face, double> fa in elementAreas)
            {
                if (!Ignored.Contains(fa.First))
                {
                    sum += fa.Second;
                }
            }
            return sum;
        }

        /// <summary>
        /// if type is not found returns 'Undefined'
        /// </summary>
        private FormworkElementType defineElementType(Element tmpElement)
        {

            // Family instances are classified first by StructuralType. Beam, Column and Footing
            // map directly, NonStructural falls back to the category check, and any other
            // structural type stays Undefined.
            FamilyInstance famInstance = tmpElement as FamilyInstance;
            FormworkElementType elementType = FormworkElementType.Undefined;
            if(famInstance != null)
            {

                switch(famInstance.StructuralType)
                {
                    case Autodesk.Revit.DB.Structure.StructuralType.Beam:
                        elementType = FormworkElementType.Beam;
                        break;
                    case Autodesk.Revit.DB.Structure.StructuralType.Column:
                        elementType = FormworkElementType.Column;
                        break;
                    case Autodesk.Revit.DB.Structure.StructuralType.Footing:
                        elementType = FormworkElementType.Footing;
                        break;
                    case Autodesk.Revit.DB.Structure.StructuralType.NonStructural:
                        //Basic Wall
                        switch(famInstance.Category.Id.IntegerValue)
                        { 
                            // The numeric category id -2000581 maps to Wall alongside OST_Walls.
                            case -2000581:
                                elementType = FormworkElementType.Wall;
                                break;
                            case (int)BuiltInCategory.OST_Floors:
                                elementType = FormworkElementType.Slab;
                                break;
                            case (int)BuiltInCategory.OST_Walls:
                                elementType = FormworkElementType.Wall;
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            else // is not a family instance
            {
                // System families such as walls and floors are not FamilyInstance and land here;
                // categories other than the three listed stay Undefined.
                switch (tmpElement.Category.Id.IntegerValue)
                {
                    case -2000581:
                        elementType = FormworkElementType.Wall;
                        break;
                    case (int)BuiltInCategory.OST_Floors:
                        elementType = FormworkElementType.Slab;
                        break;
                    case (int)BuiltInCategory.OST_Walls:
                        elementType = FormworkElementType.Wall;
                        break;
                }
            }

            return elementType;
        }

        /// <summary>
        /// Public and static, so it can be called without a calculator. It is true only when both
        /// parameters exist, so a single missing one makes determineFormworkAreas add both.
        /// </summary>
        public static bool checkShareParameters(Document revitDocument)
        {
            SharedParameter TotalBottomParameter = new SharedParameter(revitDocument,SharedParameter.Parameter.BrareRio_FormworkArea_Bottom);
            SharedParameter TotalSideParameter = new SharedParameter(revitDocument, SharedParameter.Parameter.BrareRio_FormworkArea_Side);

            return TotalBottomParameter.exists() && TotalSideParameter.exists();
        }

        /// <summary>
        /// Only BrareRio_FormworkArea_Side and BrareRio_FormworkArea_Bottom, added to Structural Framing,
        /// Structural Columns, Floors, Structural Foundation and Walls
        /// </summary>
        private bool addParameter(SharedParameter.Parameter param)
        {
            // Only the two formwork parameters pass; anything else returns false without touching
            // the document. The binding covers instances of the same five categories the element
            // filters use, grouped under quantities.
            if(param != SharedParameter.Parameter.BrareRio_FormworkArea_Side && param != SharedParameter.Parameter.BrareRio_FormworkArea_Bottom)
                return false;
            CategorySet catSet = new CategorySet();
            catSet.Insert(DocumentHelper.getCategoryForBuiltIn(m_revitDocument, BuiltInCategory.OST_StructuralFraming));
            catSet.Insert(DocumentHelper.getCategoryForBuiltIn(m_revitDocument, BuiltInCategory.OST_StructuralColumns));
            catSet.Insert(DocumentHelper.getCategoryForBuiltIn(m_revitDocument, BuiltInCategory.OST_Floors));
            catSet.Insert(DocumentHelper.getCategoryForBuiltIn(m_revitDocument, BuiltInCategory.OST_StructuralFoundation));
            catSet.Insert(DocumentHelper.getCategoryForBuiltIn(m_revitDocument, BuiltInCategory.OST_Walls));
            SharedParameter QTO = new SharedParameter(m_revitDocument, param);
            QTO.addForInstances(catSet, BuiltInParameterGroup.PG_QUANTITIES);
            
            return true;
        }

        /// <summary>
        /// Same guard as above, but binds to the given category set without choosing a parameter
        /// group.
        /// </summary>
        private bool addParameter(SharedParameter.Parameter param, CategorySet categorySet)
        {
            if(param != SharedParameter.Parameter.BrareRio_FormworkArea_Side && param != SharedParameter.Parameter.BrareRio_FormworkArea_Bottom)
                return false;
            SharedParameter QTO = new SharedParameter(m_revitDocument, param);
            QTO.addForInstances(categorySet);
            return true;
        }

        /// <summary>
        /// Same guard, binding to one built-in category without choosing a parameter group.
        /// </summary>
        private bool addParameter(SharedParameter.Parameter param, BuiltInCategory category)
        {
            if(param != SharedParameter.Parameter.BrareRio_FormworkArea_Side && param != SharedParameter.Parameter.BrareRio_FormworkArea_Bottom)
                return false;
            SharedParameter QTO = new SharedParameter(m_revitDocument, param);
            QTO.addForInstances(category);
            return true;
        }

        /// <summary>
        /// Values are distinct powers of two; calculateAreas switches on single values and also
        /// uses NotSupported as a dictionary key.
        /// </summary>
        public enum AreaCode : int
        {
            Bottom = 1,
            Side = 2,
            Ignored = 4,
            Undefined = 8,
            NotSupported = 64,
        }

        /// <summary>
        /// defineElementType produces Undefined, Beam, Column, Footing, Wall or Slab.
        /// </summary>
        public enum FormworkElementType : int
        {
            Undefined = 0,
            Beam = 1,
            Column = 2,
            Wall = 3,
            Slab = 4,
            Footing = 5,
            FoundationSlab = 6,
        }
    }
}
