/*
 * Holds the user's thresholds for the formwork calculation: minimum opening areas for walls,
 * floors and beams, a minimum angle for side areas, and whether only selected elements are
 * processed. The public properties convert on each get and set, so the backing fields keep the
 * converted values. readConstraints fills an instance from dialog data through those setters.
 */
using System;
using BrareRio.Utils;

namespace VelsaTix.Toolbox.Formwork
{
    public class FormworkConstraints
    {
        private double m_MinWallOpeningArea;
        /// <summary>
        /// In square foot
        /// </summary>
        public double MinWallOpeningArea
        {
            get { return m_MinWallOpeningArea/m_toQft; }
            // The setter multiplies by m_toQft and the getter divides, so a value round-trips:
            // setting 2 stores 2·m_toQft and reads back as 2.
            set { m_MinWallOpeningArea = value*m_toQft; }
        }
        private double m_MinFloorOpeningArea;
        /// <summary>
        /// In square foot
        /// </summary>
        public double MinFloorOpeningArea
        {
            get { return m_MinFloorOpeningArea/m_toQft; }
            set { m_MinFloorOpeningArea = value*m_toQft; }
        }

        private double m_MinBeamOpeningArea;
        /// <summary>
        /// In square foot
        /// </summary>
        public double MinBeamOpeningArea
        {
            get { return m_MinBeamOpeningArea/m_toQft; }
            set { m_MinBeamOpeningArea = value*m_toQft;  }
        }

        /// <summary>
        /// In degrees
        /// </summary>
        public double MinAngleSideArea
        {
            get { return Units.rad2deg(m_MinAngleSideArea); }
            // Stored in radians through Units.deg2rad, and converted back to degrees on read.
            set { m_MinAngleSideArea = Units.deg2rad(value); }
        }
        private double m_MinAngleSideArea;

        /// <summary>
        /// Square of Units.FT_2_M_FAC. As a field initializer it is set before the constructor
        /// body, so it is ready before any setter in readConstraints runs.
        /// </summary>
        private readonly double m_toQft = System.Math.Pow(Units.FT_2_M_FAC, 2);
        /// <summary>
        /// Read by the FormworkCalculator constructor: true takes the current selection, false
        /// collects the whole document.
        /// </summary>
        public bool m_selectedElements;

        public FormworkConstraints()
        {
            // The defaults go straight into the backing fields rather than through the setters, so
            // they are stored as given, without the m_toQft or degree conversion.
            m_MinWallOpeningArea = 4;
            m_MinFloorOpeningArea = 4;
            m_MinBeamOpeningArea = 4;
            m_MinAngleSideArea = 20;
            m_selectedElements = false;
        }

        public static FormworkConstraints readConstraints(DialogData data)
        {
            // The object initializer runs after the constructor, so each dialog value passes
            // through its property setter and replaces the default.
            FormworkConstraints settings = new FormworkConstraints()
                                               {
                                                    MinWallOpeningArea = data.WallsMinimunValue,
                                                    MinFloorOpeningArea = data.FloorsMinimunValue,
                                                    MinBeamOpeningArea = data.BeamsMinimunValue,
                                                    MinAngleSideArea = data.AngleTolerance,
                                                    m_selectedElements = data.SelectedElementsOnly
                                               };
            return settings;
        }
    }
}
