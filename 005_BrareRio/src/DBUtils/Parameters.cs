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
        /// The parameter of the element with that name, or null.
        /// </summary>
        public static Parameter getParameterByName(Element element, string name)
        {
            return element.get_Parameter(name);
        }
    }
}
