/*
 * Registers four updaters, including OpeningUpdater, under the running add-in's id from the base
 * initializer's load hook.
 */
using Autodesk.Revit.UI;

namespace VelsaTix.Toolbox
{
    /// <summary>
    /// Registers the toolbox's updaters once the loader has loaded this assembly.
    /// </summary>
    public class AssemblyInitializer : BrareRio.AssemblyInitializerBase
    {
        protected override void subOnAssemblyLoaded(UIControlledApplication application)
        {
            // The first updater comes from the BrareRio library; the other three come from this
            // toolbox's namespaces. All four use the same add-in id.
            BrareRio.Toolbox.Commands.ChangeAnalyticalProjectionCmd.registerUpdater(application.ActiveAddInId);
            Formwork.FormworkAreasUpdater.registerUpdater(application.ActiveAddInId);
            Opening.OpeningUpdater.registerUpdater(application.ActiveAddInId);
            Positioning.PositioningUpdater.registerUpdater(application.ActiveAddInId);
        }
    }
}
