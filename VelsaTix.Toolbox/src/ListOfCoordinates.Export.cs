using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;
using BrareRio.Utils;

namespace VelsaTix.Toolbox
{
    public partial class ListOfCoordinates
    {
        private const string SEPARATOR = ";";

        /// <summary>
        /// Writes the coordinates of the instances relative to the project base point, in metres, as a
        /// table of one header line and one row per instance: Id;Mark;X;Y;Z. The German number format
        /// has a decimal comma, so the columns are separated by semicolons.
        /// </summary>
        private void ExportCoordinates(IList<FamilyInstance> instances, string fileName)
        {
            Transform basePointTransform = getBasePointTransformation(RevitDocument);

            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                writer.WriteLine(string.Join(SEPARATOR, "Id", "Mark", "X [m]", "Y [m]", "Z [m]"));
                foreach (FamilyInstance instance in instances)
                {
                    string mark;
                    Parameters.readParameter(instance, BuiltInParameter.ALL_MODEL_MARK, out mark);

                    XYZ position = Units.pt2m(basePointTransform.OfPoint(instance.GetTransform().Origin));

                    writer.WriteLine(string.Join(SEPARATOR,
                        instance.Id.IntegerValue.ToString(m_nfi),
                        mark,
                        position.X.ToString("F3", m_nfi),
                        position.Y.ToString("F3", m_nfi),
                        position.Z.ToString("F3", m_nfi)));
                }
            }
        }
    }
}
