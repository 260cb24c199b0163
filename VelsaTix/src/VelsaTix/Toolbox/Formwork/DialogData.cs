/*
 * Stores the formwork dialog's options as public serializable fields; the constructor sets the
 * defaults: every element rather than only the selection, 4.0 for walls, floors and beams, and an
 * angle tolerance of 20.
 */
using Autodesk.Revit.DB;
using System;
using System.Xml.Serialization;

namespace VelsaTix.Toolbox.Formwork {
    [Serializable]
    public class DialogData {

        /// <summary>
        /// Set to 1 by the constructor.
        /// </summary>
        public int Version;
        public bool SelectedElementsOnly;
        public double WallsMinimunValue;
        public double FloorsMinimunValue;
        public double BeamsMinimunValue;
        public double AngleTolerance;

        public DialogData() {
            Version = 1;
            SelectedElementsOnly = false;
            WallsMinimunValue = 4.0;
            FloorsMinimunValue = 4.0;
            BeamsMinimunValue = 4.0;
            AngleTolerance = 20;
        }

    }

} // VelsaTix.Toolbox.Formwork
