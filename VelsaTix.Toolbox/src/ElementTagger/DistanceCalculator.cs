using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;
using BrareRio.Utils;

namespace VelsaTix.Toolbox.ElementTagger
{
    /// <summary>
    /// Calculates and caches, per element, the smallest absolute distance between any face of the
    /// element and the view's cut plane.
    /// </summary>
    internal class DistanceCalculator
    {
        private View m_view;
        /// <summary>
        /// The cache is keyed by Element object, so a different Element object for the same element
        /// does not hit the cache.
        /// </summary>
        private Dictionary<Element, double> m_cachedDistances = new Dictionary<Element, double>();

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="view">The view whose cut plane will be used for measuring distances.</param>
        public DistanceCalculator(View view)
        {
            m_view = view;
        }

        public double getDistance(Element elem)
        {
            if (m_cachedDistances.ContainsKey(elem))
            {
                return m_cachedDistances[elem];
            }

            //Collect all faces of the element
            Options geomOptions = new Options();
            geomOptions.ComputeReferences = false;
            geomOptions.View = m_view;
            GeometryElement geomElem = elem.get_Geometry(geomOptions);

            FaceCollector collector = new FaceCollector();
            collector.setConvertFromSymbolToInstanceCoordinates(true);
            IList<GeometryObject> faceList = collector.collectGeometryObjects(geomElem);

            // An element with no faces in this view throws an exception instead of getting a
            // distance.
            if (faceList.Count <= 0)
            {
                throw new InvalidOperationException();
            }

            Plane plane = ViewHelper.getCutPlane(m_view);
            //Measure the distance of all faces to the cut plane, and use the minimum distance
            double result = double.MaxValue;
            foreach (Face face in faceList)
            {
                //We are using the maximum point here because it is earier to calculate.
                //It is able to use the minimum point as well.
                UV uv = face.GetBoundingBox().Max;
                XYZ point = face.Evaluate(uv);
                double temp = GeometryHelper.distanceToPlane(plane, point);
                temp = System.Math.Abs(temp);
                //The absolute distance is used
                if (BrareRio.Utils.Math.isLess(temp, result))
                {
                    result = temp;

                    //The minimum possible distance is zero
                    if (BrareRio.Utils.Math.isZero(result))
                    {
                        break;
                    }
                }
            }

            m_cachedDistances[elem] = result;
            return result;
        }
    }
}
