/*
 * Opens the hidden-lines PDF manual from the plugin's content/hidden_lines folder in the
 * registered viewer, choosing HiddenLine_0.pdf or HiddenLine_1.pdf by the current culture's
 * language code. The read-only transaction mode fits, since the document is never changed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using BrareRio;
using BrareRio.Utils;
using Autodesk.Revit.DB;
using System.Diagnostics;

namespace VelsaTix.Toolbox
{
    [TransactionAttribute(TransactionMode.ReadOnly)]
    public class HiddenLinesCmd : ExternalCommandBase
    {
        /// <summary>
        /// Executes opening the hidden lines PDF manual.
        /// </summary>
        /// <param name="revit">Provides access to the Revit application</param>
        /// <param name="message">Not used</param>
        /// <param name="elements">Not used</param>
        protected override Result subExecute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            ResourceProvider provider = ResourceMgr.instance().getProvider();

            string manualDir = System.IO.Path.Combine(Plugin.instance().BasePath, "content", "hidden_lines");
            string manualFilename = "HiddenLine_";

            string culture = ResourceHelper.getBrarerioLanguageForCulture(ResourceHelper.getCurrentCulture(), "1");
            // Only the code "0" keeps its own manual, and every other code becomes "1"; for
            // example, a code of "2" opens HiddenLine_1.pdf.
            if (culture != "0")
            {
                culture = "1";
            }

            manualFilename += culture;
            manualFilename += ".pdf";

            string path = System.IO.Path.Combine(manualDir, manualFilename);

            // A missing file is logged, reported to the user with its full path, and ends the
            // command as Failed.
            if (!System.IO.File.Exists(path))
            {
                Application.instance().logCritical(string.Format("Hidden Lines command: The pdf file {0} does not exist.", path));
                BrareRio.UI.Qt.MessageBox.critical(provider.GetString("ERROR"), string.Format(provider.GetString("HIDDEN_LINES_PDF_NOT_FOUND"), path));
                return Result.Failed;
            }

            Tools.openFile(path);
            return Result.Succeeded;
        }
    }
}
