/*
 * Runs the formwork-area calculation as a Revit command. It switches off FormworkAreasUpdater,
 * fills the dialog with settings stored in the project or with defaults, and, once the dialog is
 * accepted, saves those settings and runs FormworkCalculator inside one transaction. The settings
 * travel as a DialogData object, Base64-serialized into a string field of an extensible-storage
 * entity on the project information element. The cancel path and the finally block both switch the
 * updater back on.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using VelsaTix.Toolbox;
using BrareRio;
using BrareRio.DBUtils;
using BrareRio.Utils;

namespace VelsaTix.Toolbox.Formwork
{
    /// <summary>
    /// Manual mode lets the command open its own transaction, which Revit requires for SetEntity
    /// and for the calculator's changes.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    public class FormworkCmd : ExternalCommandBase
    {
        /// <summary>
        /// Execution of the command
        /// </summary>
        /// <param name="revit">Provides access to the Revit application</param>
        /// <param name="message">message return for result= failed or cancelled</param>
        /// <param name="elements">elements to be returned</param>
        protected override Result subExecute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            // Disable the Updater
            FormworkAreasUpdater.setEnabled(false);

            //
            // Gettin last configuration and showing the dialog
            //

            // Get initial data
            DialogData data = getInitialDialogData();

            // Show dialog
            using (MainDialog dlg = new MainDialog())
            {
                // The dialog edits this same DialogData instance; on accept, getData writes the
                // user's values back into it, which is why data is reused below.
                dlg.setData(data);
                if (dlg.exec() != BrareRio.UI.Qt.Result.Accepted)
                {
                    // Cancelling returns before the transaction starts, so the saved settings stay
                    // as they were.
                    FormworkAreasUpdater.setEnabled(true);
                    return Result.Cancelled;
                }
                else
                {
                    dlg.getData(data);
                }
            }

            // The constraints are built from the accepted data before any transaction opens.
            FormworkConstraints constraints = FormworkConstraints.readConstraints(data);

            //
            // Main part of the command
            //

            try
            {
                // Saving the settings and running the calculation share this transaction, so the
                // saved settings persist whenever it commits. An exception before Commit leaves it
                // uncommitted, and disposing it then rolls both back.
                using (Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(RevitDocument, "FormworkCmd"))
                {
                    bool success;
                    trans.Start();
                    // SetEntity changes the document, so this call must follow trans.Start(). A
                    // save failure is only logged, and the calculation still runs.
                    saveDialogDataToProject(data);

                    FormworkCalculator calculator = new FormworkCalculator(revit, constraints);

                    success = calculator.determineFormworkAreas();
                    // Commit happens whether or not the calculation succeeded, so its results and
                    // the saved settings are kept either way.
                    trans.Commit();

                    if (!success)
                    {
                        Debug.rvt_assert(false);
                        Application.instance().logError("Failed to determine the Formwork area for element.");
                    }
                    else
                    {
                        Application.instance().logMessage("The Formwork areas were calculated successfully.");
                    }

                    // Show Dialog to user (if necessary)
                    if (calculator.HasNonSupportedElements)
                    {
                        // The warning comes after the commit, so ignored elements do not undo the
                        // areas already written.
                        ResourceProvider provider = ResourceMgr.instance().getProvider();
                        BrareRio.UI.Qt.MessageBox.warning(provider.GetString("FormworkAreas"), provider.GetString("FormworkAreas_Warning"));
                        Application.instance().logError("Some elements were ignored during the calculation of the Formwork areas.");
                    }
                }
            }
            finally
            {
                // Enable the Updater, also after an exception
                FormworkAreasUpdater.setEnabled(true);
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Returns the stored settings. When none can be read (no entity, or a read error), it
        /// returns fresh defaults: 4.0 for each of the three minimums, 20.0 for the angle
        /// tolerance, and SelectedElementsOnly off.
        /// </summary>
        private DialogData getInitialDialogData()
        {
            DialogData data = loadDialogDataFromProject();
            if (data != null)
            {
                return data;
            }

            return new DialogData
            { 
                WallsMinimunValue = 4.0,
                FloorsMinimunValue = 4.0,
                BeamsMinimunValue = 4.0,
                AngleTolerance = 20.0,
                SelectedElementsOnly = false
            };
        }

        /// <summary>
        /// Loads the dialog data from the Formwork entity in the project information element
        /// </summary>
        private DialogData loadDialogDataFromProject()
        {
            try
            {
                Schema schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.FormworkArea);

                Entity entity = RevitDocument.ProjectInformation.GetEntity(schema);
                // An invalid entity means the project information holds no entity of this schema
                // yet, for example on the first run in a project; null makes the caller use the
                // defaults.
                if (!entity.IsValid())
                {
                    return null;
                }
                string label = entity.Get<string>("DialogData");
                DialogData data = LabUtils.DeserializeFromBase64<DialogData>(label);
                return data;
            }
            catch (Exception e)
            {
                // Any failure, such as a string that does not deserialize, is logged and then
                // treated like missing data.
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to load Formwork dialog data.", e);
                return null;
            }
        }

        /// <summary>
        /// Stores the dialog data into in the Formwork entity in the project information element
        /// </summary>
        private void saveDialogDataToProject(DialogData data)
        {
            try
            {
                Schema schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.FormworkArea);
                // A fresh entity replaces whatever FormworkArea entity the project information
                // held, so only the latest settings are kept.
                Entity entity = new Entity(schema);
                string label = LabUtils.SerializeToBase64<DialogData>(data);
                entity.Set<string>("DialogData", label);
                RevitDocument.ProjectInformation.SetEntity(entity);
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to save Formwork area dialog data.", e);
            }
        }
    }
}
