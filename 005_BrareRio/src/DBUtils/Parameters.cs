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
            value = "";
            Parameter parameter = element.get_Parameter(parameterId);
            if (parameter == null || parameter.StorageType != StorageType.String)
            {
                return false;
            }
            value = parameter.AsString() ?? "";
            return true;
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
        /// Reads an element id parameter. Returns false, with an invalid id, when it does not hold
        /// an element id.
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
    }
}
