using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace BrareRio.DBUtils
{
    /// <summary>
    /// Creator providing utility methods to generate objects in the Revit Document
    /// </summary>
    public class Creator
    {

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="uiApp">The RVT UIApplication object.</param>
        /// <param name="trans">
        /// Reference to a transaction that should be used for modifying database objects.
        /// If no transaction is specified (a null pointer is passed), the constructor will generate
        /// a new transaction object, attach it with m_document, and start it.
        /// </param>
        public Creator(UIApplication uiApp, Autodesk.Revit.DB.Transaction trans)
        {
            // ActiveUIDocument must be non-null, so a document has to be open in the UI; every
            // creation targets that active document.
            if (uiApp == null)
            {
                throw new ArgumentNullException();
            }
            m_document = uiApp.ActiveUIDocument.Document;
            m_creation = uiApp.ActiveUIDocument.Document.Create;
            // A caller's transaction is reused, otherwise a new one is bound to the document.
            // Either is started here if needed, and this class never commits or rolls it back.
            if (trans != null)
            {
                m_trans = trans;
            }
            else
            {
                m_trans = new Autodesk.Revit.DB.Transaction(m_document);
            }
            if (!m_trans.HasStarted())
            {
                m_trans.Start("Generic Creator Transaction");
            }
        }
        
       

        /// <summary>
        /// Returns a reference to the Revit Document Creator object
        /// </summary>
        /// <returns>Document Creator object</returns>
        public Autodesk.Revit.Creation.Document getDocumentCreator()
        {
            return m_creation;
        }

        /// <summary>
        /// Generates a new line element in the document, using auto-generated sketch
        /// planes for the elements underlying geometric description.
        /// </summary>
        /// <param name="start">Starting point of the line</param>
        /// <param name="end">Endpoint of the line</param>
        public void newModelLine(XYZ start, XYZ end)
        {

            // Coincident points are ignored and nothing is created.
            if (start.IsAlmostEqualTo(end))
                return;


            Line geomLine = Line.CreateBound(start, end);
            if (geomLine == null)
            {
                throw new Exception("Line creation failed");
            }
            SketchPlane sketchPlane = this.newSketchPlanePassLine(geomLine);

            m_creation.NewModelCurve(geomLine, sketchPlane);
        }

        /// <summary>
        /// Creates a new SketchPlane element on every call. Crossing with BasisX (BasisY when the
        /// line runs along X) gives a vector perpendicular to the line, so the plane spanned by
        /// both contains it. For a line along Z: (0,0,1) x (1,0,0) = (0,1,0), the YZ plane.
        /// </summary>
        private SketchPlane newSketchPlanePassLine(Line line)
        {
            // construct plane containing the line direction; pass through line origin
            XYZ direction = line.Direction.Normalize();
            // choose first direction that is different from line direction
            XYZ noncollinear = Autodesk.Revit.DB.XYZ.BasisX;
            if (direction.IsAlmostEqualTo(noncollinear) || direction.IsAlmostEqualTo(-noncollinear))
            {
                noncollinear = Autodesk.Revit.DB.XYZ.BasisY;
            }
            XYZ normal = direction.CrossProduct(noncollinear).Normalize();
            Plane geomPlane = new Plane(direction, normal, line.Origin);
            return SketchPlane.Create(m_document, geomPlane);
        }

        private Autodesk.Revit.Creation.Document m_creation;
        private Document m_document;
        private Autodesk.Revit.DB.Transaction m_trans;
    }
}
