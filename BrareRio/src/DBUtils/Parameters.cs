using System;
using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
    /// <summary>
    /// Reads the values of element parameters.
    /// </summary>
    public static class Parameters
    {
        /// <summary>
        /// Reads a double parameter of the element, in internal units. Returns false, with value 0,
        /// when the element has no such parameter or it does not hold a double.
        /// </summary>
        public static bool readParameter(Element element, BuiltInParameter parameterId, out double value)
        {
            value = 0.0;
            Parameter parameter = element.get_Parameter(parameterId);
            if (parameter == null || parameter.StorageType != StorageType.Double)
            {
                return false;
            }
            value = parameter.AsDouble();
            return true;
        }

        /// <summary>
        /// Reads a string parameter of the element. Returns false, with an empty value, when the
        /// element has no such parameter or it does not hold a string.
        /// </summary>
        public static bool readParameter(Element element, BuiltInParameter parameterId, out string value)
        {
            return readParameter(element.get_Parameter(parameterId), out value);
        }

        /// <summary>
        /// Reads a string parameter. Returns false, with an empty value, when the parameter is null
        /// or does not hold a string.
        /// </summary>
        public static bool readParameter(Parameter parameter, out string value)
        {
            value = "";
            if (parameter == null || parameter.StorageType != StorageType.String)
            {
                return false;
            }
            value = parameter.AsString() ?? "";
            return true;
        }

        /// <summary>
        /// Reads an element id parameter. Returns false, with InvalidElementId, when the parameter is
        /// null or does not hold an element id.
        /// </summary>
        public static bool readParameter(Parameter parameter, out ElementId value)
        {
            value = ElementId.InvalidElementId;
            if (parameter == null || parameter.StorageType != StorageType.ElementId)
            {
                return false;
            }
            value = parameter.AsElementId();
            return true;
        }

        /// <summary>
        /// The element's parameter of that name, or null.
        /// </summary>
        public static Parameter getParameterByName(Element element, string name)
        {
            return element == null ? null : element.LookupParameter(name);
        }

        /// <summary>
        /// Reads an integer parameter of the element. Returns false, with value 0, when the element
        /// has no such parameter or it does not hold an integer.
        /// </summary>
        public static bool readParameter(Element element, BuiltInParameter parameterId, out int value)
        {
            value = 0;
            Parameter parameter = element.get_Parameter(parameterId);
            if (parameter == null || parameter.StorageType != StorageType.Integer)
            {
                return false;
            }
            value = parameter.AsInteger();
            return true;
        }

        /// <summary>
        /// Reads the string value of one of the add-in's shared parameters, found by its GUID.
        /// </summary>
        public static bool readParameter(Element element, SharedParameter.Parameter parameterId, out string value)
        {
            return readParameter(element.get_Parameter(SharedParameter.getParameterGUID(parameterId)), out value);
        }

        /// <summary>
        /// The element's level: its own level, else the level its level parameters name, else
        /// InvalidElementId.
        /// </summary>
        public static ElementId determineElementLevel(Element element)
        {
            if (element.LevelId != null && element.LevelId != ElementId.InvalidElementId)
            {
                return element.LevelId;
            }
            foreach (BuiltInParameter parameterId in new[] { BuiltInParameter.LEVEL_PARAM, BuiltInParameter.FAMILY_LEVEL_PARAM, BuiltInParameter.SCHEDULE_LEVEL_PARAM })
            {
                ElementId levelId;
                if (readParameter(element.get_Parameter(parameterId), out levelId) && levelId != ElementId.InvalidElementId)
                {
                    return levelId;
                }
            }
            return ElementId.InvalidElementId;
        }

        /// <summary>
        /// Reads a yes/no parameter, held as an integer, of the element: any value but 0 is true.
        /// </summary>
        public static bool readParameter(Element element, BuiltInParameter parameterId, out bool value)
        {
            int number;
            bool found = readParameter(element, parameterId, out number);
            value = number != 0;
            return found;
        }

        /// <summary>
        /// Reads an element id parameter of the element. Returns false, with the invalid id, when
        /// the element has no such parameter or it does not hold an id.
        /// </summary>
        public static bool readParameter(Element element, BuiltInParameter parameterId, out ElementId value)
        {
            return readParameter(element.get_Parameter(parameterId), out value);
        }

        public static bool hasParameter(Element element, BuiltInParameter parameterId)
        {
            return element.get_Parameter(parameterId) != null;
        }

        /// <summary>
        /// The name of the named colour with these red, green and blue values; false when no named
        /// colour has them.
        /// </summary>
        public static bool getColorName(int red, int green, int blue, out string name)
        {
            foreach (System.Drawing.KnownColor known in Enum.GetValues(typeof(System.Drawing.KnownColor)))
            {
                System.Drawing.Color color = System.Drawing.Color.FromKnownColor(known);
                if (!color.IsSystemColor && color.A == 255 && color.R == red && color.G == green && color.B == blue)
                {
                    name = color.Name;
                    return true;
                }
            }
            name = "";
            return false;
        }
    }
}
