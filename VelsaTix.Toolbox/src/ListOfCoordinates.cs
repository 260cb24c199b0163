/*
 * Collects the family instances named "Einfügepunkt" and hands them, with a file name the user
 * picks, to ExportCoordinates, then opens that file. The elements come from the current selection,
 * or from every non-type element in the active view when nothing is selected. ShowSaveDialog loops
 * until the user cancels or picks a path that can be written. getBasePointTransformation is public
 * and static, and OpeningUpdater also calls it to get the inverse of the project base point's
 * placement.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox
{
    [RegenerationAttribute(RegenerationOption.Manual)]
    [TransactionAttribute(TransactionMode.Automatic)]
    public partial class ListOfCoordinates : BrareRio.ExternalCommandBase
    {
        /// <summary>
        /// German number format with user overrides turned off, so the comma decimal separator
        /// holds regardless of the machine's regional settings.
        /// </summary>
        private NumberFormatInfo m_nfi = new CultureInfo("de-DE", false).NumberFormat;

        protected override Result subExecute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            View view = uidoc.Document.ActiveView;

            // An empty selection is replaced below by all elements of the active view, so the
            // command then scans the whole view.
            ElementSet sel = commandData.Application.ActiveUIDocument.Selection.Elements;

            //
            // Wenn kein Element selektiert ist, wird der View als Selection gesetzt
            //
            if (sel.Size == 0)
            {
                // A collector bound to the view's id returns only elements visible in that view,
                // and element types are excluded.
                FilteredElementCollector fec = new FilteredElementCollector(uidoc.Document, view.Id);
                fec.WhereElementIsNotElementType();
                FilteredElementIterator iter = fec.GetElementIterator();

                iter.Reset();

                ElementSet newSel = commandData.Application.Application.Create.NewElementSet();

                while (iter.MoveNext())
                {
                    Element elmt = iter.Current; 
                    newSel.Insert(elmt);
                }
                
                sel = newSel;
            }

            //
            // Einfügepunkte sammeln
            //
            IList<FamilyInstance> einfuegepunkte = new List<FamilyInstance>();
            foreach (Element element in sel)
            {
                // The exact type comparison excludes classes derived from FamilyInstance, and Name
                // must equal the string exactly, case included.
                if (element.GetType() == typeof(FamilyInstance) && element.Name == "Einfügepunkt")
                {
                    einfuegepunkte.Add(element as FamilyInstance);
                }
            }


            string fileName = "";
            // Dialog Speicherort anzeigen
            string initialDirectory = RevitDocument.PathName ?? "";
            bool success = ShowSaveDialog(initialDirectory, ref fileName);
            // Cancelling the save dialog ends the command before anything is exported or opened.
            if (!success)
                return Result.Cancelled;

            // Daten exportieren
            ExportCoordinates(einfuegepunkte, fileName);

            // und öffnen
            OpenExcel(fileName);

            return Result.Succeeded;
        }

        /// <summary>
        /// A failure to open the file, for example when no application is registered for its
        /// extension, is logged and shown as a warning instead of failing the command.
        /// </summary>
        private void OpenExcel(string filename)
        {
            try
            {
                // The file opens in the application registered for its extension.
                BrareRio.Tools.openFile(filename); // with the file name extension included, i.e. C:\blah.xls
            }
            catch (Exception e)
            {
                BrareRio.Debug.rvt_assert(false);
                BrareRio.Application.instance().logError("Failed to open coordinate list file.", e);

                BrareRio.ResourceProvider provider = ResourceMgr.instance().getProvider();
                BrareRio.UI.Qt.MessageBox.warning(provider.GetString("COORDINATE_LIST_OPEN_ERROR_TITLE"), string.Format(provider.GetString("COORDINATE_LIST_OPEN_ERROR_TEXT"), filename));
            }
        }

        /// <summary>
        /// Returns the inverse transformation of the project base point (the base point that is not shared).
        /// </summary>
        public static Transform getBasePointTransformation(Document RevitDocument)
        {
            // Scans every non-type element of the document for a BasePoint that is not shared. If
            // several match, the last one iterated wins; if none matches, the identity is
            // returned.
            FilteredElementCollector collector = new FilteredElementCollector(RevitDocument);
            collector.WhereElementIsNotElementType();

            FilteredElementIterator iter = collector.GetElementIterator();
            iter.Reset();

            Transform result = Transform.Identity;
            while (iter.MoveNext())
            {
                Element elmt = iter.Current;
                if (elmt.GetType()== typeof(BasePoint))
                {
                    BasePoint basePoint = elmt as BasePoint;
                    if (!basePoint.IsShared)
                    {
                        double posNS;
                        Parameters.readParameter(basePoint, BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM, out posNS);
                        double posEW;
                        Parameters.readParameter(basePoint, BuiltInParameter.BASEPOINT_EASTWEST_PARAM, out posEW);
                        double posElevation;
                        Parameters.readParameter(basePoint, BuiltInParameter.BASEPOINT_ELEVATION_PARAM, out posElevation);
                        double posAngle;
                        Parameters.readParameter(basePoint, BuiltInParameter.BASEPOINT_ANGLETONORTH_PARAM, out posAngle);
                        // Vorzeichen wichtig !!!
                        Transform rotationTransform = Transform.CreateRotation(XYZ.BasisZ, -posAngle);

                        XYZ offset = new XYZ(posEW, posNS, posElevation);
                        Transform translateTransform = Transform.CreateTranslation(offset);

                        // translateTransform.Multiply(rotationTransform) applies the rotation by
                        // -angle about Z first and the translation second, and the inverse undoes
                        // both in reverse order. With angle 0 and offset (10, 5, 0), the point
                        // (10, 5, 0) maps to the origin.
                        result = translateTransform.Multiply(rotationTransform).Inverse;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false only when the user closes the dialog without OK; otherwise returnFileName
        /// holds the chosen path and the method returns true.
        /// </summary>
        private static bool ShowSaveDialog(string initialDirectory, ref string returnFileName)
        {
            BrareRio.ResourceProvider provider = ResourceMgr.instance().getProvider();

            using (System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog())
            {

                sfd.Title = provider.GetString("COORDINATE_LIST_SAVE_DIALOG_TITLE");
                sfd.InitialDirectory = initialDirectory;
                sfd.FileName = provider.GetString("Filename");
                sfd.Filter = provider.GetString("List_Of_Coordinates");
                // FilterIndex is 1-based, so the first filter in the resource string is
                // preselected. RestoreDirectory makes the dialog restore the process's current
                // directory once it closes.
                sfd.FilterIndex = 1;
                sfd.RestoreDirectory = true;

                System.Windows.Forms.DialogResult dr;
                bool successfullWrite;
                do
                {
                    dr = sfd.ShowDialog();
                    if (dr != System.Windows.Forms.DialogResult.OK)
                    {
                        return false;
                    }

                    returnFileName = sfd.FileName;
                    successfullWrite = true;

                    // Only an existing file is probed: opening it for writing and closing it at
                    // once tests for a lock or missing rights without changing its content. A new
                    // path is accepted without a test.
                    if (File.Exists(returnFileName))
                    {
                        try
                        {
                            File.OpenWrite(returnFileName).Close();
                        }
                        catch (Exception e)
                        {
                            BrareRio.Application.instance().logError("ListOfCoordinates: Failed to write coordinate list.", e);
                            
                            BrareRio.UI.Qt.MessageBox.warning(provider.GetString("COORDINATE_LIST_WRITE_ERROR_TITLE"), provider.GetString("COORDINATE_LIST_WRITE_ERROR_TEXT"));
                            // A failed probe shows a warning, and the loop reopens the dialog so
                            // the user can pick another path.
                            successfullWrite = false;
                        }
                    }
                }
                while (!successfullWrite);

                return true;
            }
        }
    }
}
