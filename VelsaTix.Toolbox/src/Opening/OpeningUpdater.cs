/*
 * Re-checks openings after model edits. An updater, registered once, watches doors, windows and
 * generic models. On each change it gathers the added or modified family instances that carry the
 * parameters AltitudeOfOpenings checks for. It then builds the inverse project-location and
 * base-point transforms once and passes them, with each opening whose host has a valid category,
 * to AltitudeOfOpenings.CheckValues. A static flag, switched through setEnabled, turns the whole
 * update into a no-op.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.Opening
{
    public class OpeningUpdater : BrareRio.DynamicUpdaterBase
    {
        /// <summary>
        /// The constructor is private, so instances come only from registerUpdater. The fixed GUID,
        /// together with the add-in id, forms the updater id that registration and the triggers
        /// look up.
        /// </summary>
        private OpeningUpdater(AddInId addinId)
            : base(addinId, new Guid("2AB0AED1-098A-4FCF-98EC-1A614FA2A43A"), "BrareRio Opening Updater")
        {
        }

        /// <summary>
        /// Shared by every instance; it starts true and is read at the top of each subExecute call.
        /// </summary>
        private static bool s_isEnabled = true;

        public static void registerUpdater(AddInId addinId)
        {
            try
            {
                OpeningUpdater updater = new OpeningUpdater(addinId);
                // Returning here keeps a second call from registering the updater or adding its
                // triggers twice.
                if (UpdaterRegistry.IsUpdaterRegistered(updater.GetUpdaterId()))
                {
                    return;
                }

                // Register Updater (if not already registered)
                try
                {
                    BrareRio.Application.instance().logMessage("OpeningUpdater: Registering Updater");
                    UpdaterRegistry.RegisterUpdater(updater);
                }
                catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                {
                    // Revit throws this when the updater is already registered, and that case is
                    // also treated as done.
                    BrareRio.Application.instance().logMessage("OpeningUpdater: Updater has already been registered for this document");
                    return; // Updater has already been registered for this document
                }

                // Update Updater on changes
                List<ElementFilter> filter_stack = new List<ElementFilter>();
                filter_stack.Add(new ElementCategoryFilter(BuiltInCategory.OST_Doors));
                filter_stack.Add(new ElementCategoryFilter(BuiltInCategory.OST_Windows));
                filter_stack.Add(new ElementCategoryFilter(BuiltInCategory.OST_GenericModel));
                // The OR filter matches an element in any of the three categories.
                LogicalOrFilter filter = new LogicalOrFilter(filter_stack);
                UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), filter, Element.GetChangeTypeAny());

                // Update Updater on new objects
                UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), filter, Element.GetChangeTypeElementAddition());


            }
            catch (Exception ex)
            {
                // Any other registration error is logged with its message only and is not
                // rethrown, so the caller continues without the updater.
                BrareRio.Application.instance().logError("OpeningUpdater: An exception occurred while registering the updater:" + Environment.NewLine + ex.Message);
            }
        }

        public static void setEnabled(bool enabled)
        {
            s_isEnabled = enabled;
        }

        #region Virtual functions of base class

        protected override string subGetAdditionalInformation()
        {
            return "";
        }

        protected override ChangePriority subGetChangePriority()
        {
            // This priority decides where the updater runs among other updaters in the same
            // update.
            return ChangePriority.FloorsRoofsStructuralWalls;
        }

        protected override void subExecute(UpdaterData data)
        {
            if (!s_isEnabled) { return; }

            Document Document = data.GetDocument();
            // Family documents are skipped; only project documents are checked.
            if (Document.IsFamilyDocument) { return; }

            BrareRio.Application.instance().logMessage("OpeningUpdater: Starting Update");


            IList<FamilyInstance> eles = new List<FamilyInstance>();

            foreach (ElementId Id in data.GetModifiedElementIds())
            {
                Element Element = RevitDocument.getElement(Id);
                FamilyInstance Opening = Element as FamilyInstance;
                // Elements that are not family instances, or that lack the AltitudeOfOpenings
                // parameters, are dropped here.
                if (Opening != null && AltitudeOfOpenings.hasParameters(Element))
                {
                    eles.Add(Opening);
                }
            }

            foreach (ElementId Id in data.GetAddedElementIds())
            {
                Element Element = RevitDocument.getElement(Id);
                FamilyInstance Opening = Element as FamilyInstance;
                if (Opening != null && AltitudeOfOpenings.hasParameters(Element))
                {
                    eles.Add(Opening);
                }
            }

            // With nothing to check, the transforms below are not computed.
            if (eles.Count == 0)
            {
                return;
            }


            Transform basePointInverse = ListOfCoordinates.getBasePointTransformation(RevitDocument);

            var proj = RevitDocument.ActiveProjectLocation;
            Transform projectLocationInverse;
            // Without an active project location, the base point inverse is used for both
            // transforms.
            if (proj == null)
            {
                BrareRio.Debug.rvt_assert(false, "Error getting Project location!!");
                projectLocationInverse = basePointInverse;
            }
            else
            {
                projectLocationInverse = proj.GetTransform().Inverse;
            }

            foreach (var opening in eles)
            { 
                // Only openings whose host category id is in AltitudeOfOpenings.s_validCategories
                // are checked; openings without a host are skipped.
                if (opening.Host != null && AltitudeOfOpenings.s_validCategories.Contains(opening.Host.Category.Id.IntegerValue))
                {
                    BrareRio.Application.instance().logMessage(string.Format("OpeningUpdater: Starting update for element {0}", opening.Id.ToString()));
                    try
                    {
                        // A false result is only logged here, as a changed level.
                        bool still = AltitudeOfOpenings.CheckValues(projectLocationInverse, basePointInverse, opening);
                        if (!still)
                        {
                            BrareRio.Application.instance().logMessage("OpeningUpdater: OpeningLevel has changed.");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Each element has its own try block, so an exception for one opening is
                        // logged and the remaining openings are still checked.
                        BrareRio.Application.instance().logError("OpeningUpdater: An exception occurred while comparing states:" + Environment.NewLine + ex.Message);
                    }
                }
            }

        }

        #endregion
    }
}
