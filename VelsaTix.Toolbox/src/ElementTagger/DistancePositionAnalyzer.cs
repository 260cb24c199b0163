using System;
using Autodesk.Revit.DB;
using BrareRio.Utils;

namespace VelsaTix.Toolbox.ElementTagger
{
    /// <summary>
    /// A position analyzer that uses the distance to the cut plane of a view in order
    /// to determine the most foremost element of two elements.  
    /// </summary>
    internal class DistancePositionAnalyzer : IPositionAnaylzer
    {
        private DistanceCalculator m_distanceCalculator;

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        /// <param name="view">The view whose cut plane will be used for measuring distances.</param>
        public DistancePositionAnalyzer(View view)
        {
            m_distanceCalculator = new DistanceCalculator(view);
        }

        /// <summary>
        /// Determines the most foremost element out of the elements elem1 and elem2.
        /// </summary>
        /// <param name="elem1">The first element.</param>
        /// <param name="elem2">The second element.</param>
        /// <param name="direction">The direction in which the elements are supposed to be tested.</param>
        /// <param name="point">The point in which the elements will be tested.</param>
        /// <returns>The most foremost element that hides the regarded point. Returns null if the method did not succeed.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// If elem1, elem2, direction or point is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// If elem1 and elem2 are the same elements or if direction is the zero vector.
        /// </exception>
        public virtual Element findForemostElement(Element elem1, Element elem2, XYZ direction, XYZ point)
        {
            if (elem1 == null || elem2 == null || direction == null || point == null)
            {
                throw new ArgumentNullException();
            }

            if (elem1.Id == elem2.Id)
            {
                throw new ArgumentException();
            }

            if (direction.IsZeroLength())
            {
                throw new ArgumentException();
            }

            // The direction and point are checked but not used; the decision rests only on each
            // element's distance to the cut plane, and that distance does not depend on the point
            // being tested.
            double distance1 = m_distanceCalculator.getDistance(elem1);
            double distance2 = m_distanceCalculator.getDistance(elem2);

            if (BrareRio.Utils.Math.isLess(distance1, distance2))
            {
                return elem1;
            }
            else if (BrareRio.Utils.Math.isLess(distance2, distance1))
            {
                return elem2;
            }
            else
            {
                // Equal distances, within the tolerance of isLess, return null.
                return null;
            }
        }
    }
}
