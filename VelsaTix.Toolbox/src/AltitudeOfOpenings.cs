using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BrareRio.DBUtils;
using SharedParameter = BrareRio.SharedParameter;

namespace VelsaTix.Toolbox
{
    /// <summary>
    /// Stores the altitudes of the head and sill of every door, window and generic model hosted in
    /// a wall into shared parameters, relative to the project base point and to the shared
    /// coordinates. OpeningUpdater keeps them current.
    /// </summary>
    [RegenerationAttribute(RegenerationOption.Manual)]
    [TransactionAttribute(TransactionMode.Manual)]
    public class AltitudeOfOpenings : BrareRio.ExternalCommandBase
    {
        /// <summary>
        /// The category ids of the hosts whose openings get altitudes.
        /// </summary>
        public static readonly List<int> s_validCategories = new List<int> { (int)BuiltInCategory.OST_Walls };

        private static readonly BuiltInCategory[] s_openingCategories = { BuiltInCategory.OST_Doors, BuiltInCategory.OST_Windows, BuiltInCategory.OST_GenericModel };

        private static readonly SharedParameter.Parameter[] s_parameters =
        {
            SharedParameter.Parameter.BrareRio_HeadShared, SharedParameter.Parameter.BrareRio_HeadProject,
            SharedParameter.Parameter.BrareRio_SillShared, SharedParameter.Parameter.BrareRio_SillProject
        };

        public AltitudeOfOpenings()
            : base("Altitudes of openings")
        {
        }

        protected override Result subExecute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            Transform basePoint = ListOfCoordinates.getBasePointTransformation(RevitDocument);
            ProjectLocation location = RevitDocument.ActiveProjectLocation;
            Transform shared = location == null ? basePoint : location.GetTransform().Inverse;

            List<ElementFilter> filters = new List<ElementFilter>();
            foreach (BuiltInCategory category in s_openingCategories)
            {
                filters.Add(new ElementCategoryFilter(category));
            }
            FilteredElementCollector collector = new FilteredElementCollector(RevitDocument);
            collector.OfClass(typeof(FamilyInstance)).WherePasses(new LogicalOrFilter(filters));

            foreach (FamilyInstance opening in collector)
            {
                if (opening.Host == null || !s_validCategories.Contains(opening.Host.Category.Id.IntegerValue))
                {
                    continue;
                }
                if (!hasParameters(opening))
                {
                    addParameters(RevitDocument);
                }
                CheckValues(shared, basePoint, opening);
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Returns true if the element has all four altitude parameters.
        /// </summary>
        public static bool hasParameters(Element element)
        {
            foreach (SharedParameter.Parameter parameter in s_parameters)
            {
                if (element.get_Parameter(SharedParameter.getParameterGUID(parameter)) == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the altitudes of the opening's head and sill, in the shared coordinates and
        /// relative to the project base point. Returns false if a stored value no longer held.
        /// </summary>
        public static bool CheckValues(Transform projectLocationInverse, Transform basePointInverse, FamilyInstance opening)
        {
            double sill, head;
            if (!Parameters.readParameter(opening, BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM, out sill)
                || !Parameters.readParameter(opening, BuiltInParameter.INSTANCE_HEAD_HEIGHT_PARAM, out head))
            {
                return true;
            }
            double elevation = ((Level)opening.Document.getElement(opening.LevelId)).Elevation;
            XYZ point = ((LocationPoint)opening.Location).Point;
            XYZ headPoint = new XYZ(point.X, point.Y, elevation + head);
            XYZ sillPoint = new XYZ(point.X, point.Y, elevation + sill);

            double[] values =
            {
                projectLocationInverse.OfPoint(headPoint).Z, basePointInverse.OfPoint(headPoint).Z,
                projectLocationInverse.OfPoint(sillPoint).Z, basePointInverse.OfPoint(sillPoint).Z
            };
            bool still = true;
            for (int i = 0; i < s_parameters.Length; i++)
            {
                Parameter parameter = opening.get_Parameter(SharedParameter.getParameterGUID(s_parameters[i]));
                if (parameter != null && (!parameter.HasValue || Math.Abs(parameter.AsDouble() - values[i]) > 1e-9))
                {
                    parameter.Set(values[i]);
                    still = false;
                }
            }
            return still;
        }

        /// <summary>
        /// Binds the altitude parameters to the opening categories where they are missing.
        /// </summary>
        private static void addParameters(Document doc)
        {
            CategorySet categorySet = new CategorySet();
            foreach (BuiltInCategory category in s_openingCategories)
            {
                categorySet.Insert(DocumentHelper.getCategoryForBuiltIn(doc, category));
            }
            foreach (SharedParameter.Parameter parameter in s_parameters)
            {
                new SharedParameter(doc, parameter).addForInstances(categorySet);
            }
        }
    }
}
