/*
 * Serializable record holding a name, the full type name of a collector and a list of built-in
 * categories. Copies of the struct share the same Categories list.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace VelsaTix.Toolbox.Dimensioning
{
    [Serializable]
    public struct SubDimension
    {
        public string Name;
        public string CollectorTypeFullName;
        public List<BuiltInCategory> Categories;

        public SubDimension(string name, string collectorTypeFullName, List<BuiltInCategory> categories)
        {
            Name = name;
            CollectorTypeFullName = collectorTypeFullName;
            Categories = categories;
        }
    }
}
