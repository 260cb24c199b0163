/*
 * Zeroes two shared formwork-area parameters on floors, walls, structural framing and structural
 * columns whenever any of them changes. registerUpdater registers the updater once and adds the
 * trigger for these four categories. On each run, subExecute clears the parameters inside a
 * SubTransaction. The static s_isEnabled flag is shared by all instances and switched off while a
 * run is in progress, so nested calls return at once; setEnabled lets other code switch it too.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using BrareRio;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.Formwork
{
    class FormworkAreasUpdater : DynamicUpdaterBase
    {
        /// <summary>
        /// Registration counts as done when the updater id is already registered, or when
        /// RegisterUpdater throws InvalidOperationException. In both cases no further trigger is
        /// added.
        /// </summary>
        public static void registerUpdater(AddInId activeAddinId)
        {
            try
            {
                FormworkAreasUpdater updater = new FormworkAreasUpdater(activeAddinId);
                if (UpdaterRegistry.IsUpdaterRegistered(updater.GetUpdaterId()))
                    return;

                try
                {
                    Application.instance().logMessage("FormworkAreasUpdater: Registering Updater");
                    UpdaterRegistry.RegisterUpdater(updater);
                }
                catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                {
                    Application.instance().logMessage("FormworkAreasUpdater: Updater has already been registered for this document");
                    return;
                }

                // Define the filter for elements being modified
                List<ElementFilter> modifyFilterList = new List<ElementFilter>();
                modifyFilterList.Add(new ElementCategoryFilter(BuiltInCategory.OST_Floors));
                modifyFilterList.Add(new ElementCategoryFilter(BuiltInCategory.OST_Walls));
                modifyFilterList.Add(new ElementCategoryFilter(BuiltInCategory.OST_StructuralFraming));
                modifyFilterList.Add(new ElementCategoryFilter(BuiltInCategory.OST_StructuralColumns));

                // The trigger is added only after a registration that succeeded. Any change type
                // on the four categories fires it.
                UpdaterRegistry.AddTrigger(updater.GetUpdaterId(),
                                            new LogicalOrFilter(modifyFilterList),
                                            Element.GetChangeTypeAny());
            }
            catch (Exception exc)
            {
                Application.instance().logError("FormworkAreasUpdater: An exception occurred while registering the updater:" + Environment.NewLine + exc.Message);
            }
        }

        /// <summary>
        /// Sets the shared static flag for every instance. subExecute also overwrites it at the end
        /// of each run, so a false value set during a run does not last past that run.
        /// </summary>
        public static void setEnabled(bool enabled)
        {
            s_isEnabled = enabled;
        }

        public FormworkAreasUpdater(AddInId activeAddinId)
            : base(activeAddinId, new Guid("CF417519-E4B0-48B6-BAB3-7353081C9770"), "BrareRio Formwork Areas Updater")
        {
        }

        protected override string subGetAdditionalInformation()
        {
            return "";
        }

        protected override ChangePriority subGetChangePriority()
        {
            return ChangePriority.InteriorWalls;
        }

        /// <summary>
        /// Recalculate all formwork parameters
        /// </summary>
        protected override void subExecute(UpdaterData data)
        {
            // Returns without touching the document while the flag is off, whether it was switched
            // off through setEnabled or by a run already in progress.
            if (s_isEnabled == false)
                return;

            s_isEnabled = false; //If this is not done, Revit will collapse because a new transaction is started

            using (SubTransaction transaction = new SubTransaction(RevitDocument))
            {
                try
                {
                    transaction.Start();
                    Application.instance().logMessage("FormworkAreasUpdater: Starting Update");

                    // Each modified id is resolved through DocumentHelper; ids that give no
                    // element are skipped.
                    foreach (ElementId elemId in data.GetModifiedElementIds())
                    {
                        Element elem = DocumentHelper.getElement(RevitDocument, elemId);
                        if (elem != null)
                        {
                            clearFormworkParameters(elem);
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception exc)
                {
                    // Leaving the using rolls back the clearing done before the exception.
                    Application.instance().logError("FormworkAreasUpdater: An excpetion occured during the transaction:" + Environment.NewLine + exc.Message);
                }
            }

            //Now all formwork parameters are reseted. The local FormworkCalculator will
            //recalulate and update them in its own context.
            s_isEnabled = true;
        }

        private void clearFormworkParameters(Element tElement)
        {
            Document tDocument = tElement.Document;
            // Parameters are cleared only when checkShareParameters approves the document.
            if (FormworkCalculator.checkShareParameters(tDocument))
            {
                SharedParameter parameterSideHelper = new SharedParameter(tDocument, SharedParameter.Parameter.BrareRio_FormworkArea_Side);
                Parameter senkrecht = parameterSideHelper.getElementParameter(tElement);

                SharedParameter parameterBottomHelper = new SharedParameter(tDocument, SharedParameter.Parameter.BrareRio_FormworkArea_Bottom);
                Parameter waagerecht = parameterBottomHelper.getElementParameter(tElement);

                //set to zero, doesn't fire the updater again; types of these categories have no areas
                if (senkrecht != null && !BrareRio.Utils.Math.isAlmostEqualTo(0.0, senkrecht.AsDouble(), 0.001))
                    senkrecht.Set(0.0);

                if (waagerecht != null && !BrareRio.Utils.Math.isAlmostEqualTo(0.0, waagerecht.AsDouble(), 0.001))
                    waagerecht.Set(0.0);
            }
        }

        private static bool s_isEnabled = true;
    }
}
