/*
 * Declares a serializable record pairing an assembly version string with an integer format
 * version, and a contract whose method receives the Revit UI application when an assembly is
 * loaded.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace BrareRio
{
    [Serializable]
    internal struct VersionInfo
    {
        public string AssemblyVersionString;
        public int FormatVersion;
    }
    interface IAssemblyInitializer
    {
        void onAssemblyLoaded(UIControlledApplication application);
    }
}
