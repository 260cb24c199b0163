/*
 * Declares a yes-or-no test over Revit geometry objects; implementations return true when an
 * object passes.
 */
using Autodesk.Revit.DB;

namespace BrareRio.DBUtils
{
    public interface IGeometryObjectFilter
    {
        bool passesFilter(GeometryObject geo);
    }
}
