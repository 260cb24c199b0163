/*
 * Loads the tagging settings stored in the project, or defaults when none are stored, and lets the
 * user edit them in a dialog. Cancelling returns before any transaction is opened. On acceptance
 * it opens its own transaction, which the parameterless base never provides. In that transaction
 * it saves the settings back and tags every target view. A failure to load, save or tag one
 * element is logged and skipped rather than aborting the command.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using BrareRio;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.ElementTagger
{
    /// <summary>
    /// Tags the elements of the enabled categories in the current view or in the chosen views,
    /// one tag per element, with the settings of the dialog, which the project keeps.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class ElementTaggerCmd : ExternalCommandBase
    {
        protected override Result subExecute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            DialogData data = loadDialogDataFromProject();
            if (data == null)
            {
                data = new DialogData();
            }

            using (MainDialog dlg = new MainDialog())
            {
                // The dialog edits the same DialogData object, which getData fills back after
                // acceptance.
                dlg.setData(data);
                if (dlg.exec() != BrareRio.UI.Qt.Result.Accepted)
                {
                    return Result.Cancelled;
                }
                dlg.getData(data);
            }

            using (Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(RevitDocument, "Element tagging"))
            {
                trans.Start();
                // Saving inside this transaction makes the stored settings commit together with
                // the new tags; a save failure is only logged and tagging still runs.
                saveDialogDataToProject(data);
                foreach (View view in getViews(data))
                {
                    tagElements(view, data);
                }
                trans.Commit();
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// The chosen views; with none chosen, the current view.
        /// </summary>
        private IList<View> getViews(DialogData data)
        {
            List<View> views = new List<View>();
            // A null or empty list of view ids falls back to the active view alone.
            if (data.ViewGUIDs == null || data.ViewGUIDs.Count == 0)
            {
                views.Add(RevitDocument.ActiveView);
                return views;
            }

            foreach (string guid in data.ViewGUIDs)
            {
                // Views are looked up by their stored unique id; deleted views are skipped, so the
                // list may end up empty and then nothing is tagged.
                View view = RevitDocument.GetElement(guid) as View;
                if (view == null)
                {
                    Application.instance().logWarning("The view to tag no longer exists: " + guid);
                    continue;
                }
                views.Add(view);
            }
            return views;
        }

        /// <summary>
        /// Creates one tag for each element of the enabled categories that the view shows.
        /// </summary>
        private void tagElements(View view, DialogData data)
        {
            // Read once per view and only consulted when SelectedElementsOnly is set.
            ElementSet selection = RevitUIDocument.Selection.Elements;
            List<Element> candidates = new List<Element>();
            foreach (KeyValuePair<BuiltInCategory, CategorySettings> entry in data.CategorySettings)
            {
                if (!entry.Value.TagsEnabled)
                {
                    continue;
                }
                // The view-scoped collector yields only instances the view shows. Each category
                // key appears once in the dictionary, so an element is gathered at most once.
                foreach (Element elem in new FilteredElementCollector(RevitDocument, view.Id).OfCategory(entry.Key).WhereElementIsNotElementType())
                {
                    if (!data.SelectedElementsOnly || selection.Contains(elem))
                    {
                        candidates.Add(elem);
                    }
                }
            }

            IList<ElementId> concealed = new List<ElementId>();
            // The default empty list means nothing is skipped when the analysis is off or there
            // are no candidates.
            if (data.IgnoreConcealedElements && candidates.Count > 0)
            {
                IConcealmentAnalyzer analyzer = new ConcealmentAnalyzer2();
                concealed = analyzer.findEntirelyConcealedElements(new List<Element>(candidates), view);
            }

            foreach (Element elem in candidates)
            {
                if (concealed.Contains(elem.Id))
                {
                    continue;
                }

                // Candidates came only from keys of this dictionary, so the element's category id
                // converts back to an existing key.
                CategorySettings settings = data.CategorySettings[(BuiltInCategory)elem.Category.Id.IntegerValue];
                try
                {
                    ITagPositioner positioner = new TagPositioner(settings);
                    XYZ point = positioner.getInsertionPoint(view, elem);
                    if (settings.LeaderEnabled)
                    {
                        // With a leader, the tag head moves Length along the leader direction. For
                        // example, top-right alignment gives the normalized sum of right and up,
                        // so the head sits diagonally beyond the box's corner.
                        point = point + positioner.getLeaderDirection(view, elem) * settings.Length;
                    }
                    IndependentTag tag = RevitDocument.Create.NewTag(view, elem, settings.LeaderEnabled, TagMode.TM_ADDBY_CATEGORY, settings.TagOrientation, point);
                    // The tag is first created with the category's default type and only switched
                    // when a configured type exists and differs.
                    Element tagType = settings.TagTypeGUID == null ? null : RevitDocument.GetElement(settings.TagTypeGUID);
                    if (tagType != null && tagType.Id != tag.GetTypeId())
                    {
                        tag.ChangeTypeId(tagType.Id);
                    }
                }
                catch (Exception e)
                {
                    // The catch covers one element, so later elements are still tagged. If
                    // ChangeTypeId fails, the already created tag keeps its default type.
                    Application.instance().logError("Failed to tag the element " + elem.Id + " in the view " + view.Name + ".", e);
                }
            }
        }

        /// <summary>
        /// Loads the dialog data from the ElementTagger entity in the project information element,
        /// or null when none is stored.
        /// </summary>
        private DialogData loadDialogDataFromProject()
        {
            try
            {
                Schema schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.ElementTagger);
                Entity entity = RevitDocument.ProjectInformation.GetEntity(schema);
                // No stored entity yields null, and the caller then uses default settings.
                if (!entity.IsValid())
                {
                    return null;
                }
                return LabUtils.DeserializeFromBase64<DialogData>(entity.Get<string>("DialogData"));
            }
            catch (Exception e)
            {
                // Any failure, such as an unreadable stored string, also yields null, so the
                // command continues with defaults.
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to load Element Tagger dialog data.", e);
                return null;
            }
        }

        /// <summary>
        /// Stores the dialog data in the ElementTagger entity in the project information element.
        /// </summary>
        private void saveDialogDataToProject(DialogData data)
        {
            try
            {
                Schema schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.ElementTagger);
                // A fresh entity replaces whatever was stored before. SetEntity changes the
                // document, which is why this runs inside the open transaction.
                Entity entity = new Entity(schema);
                entity.Set<string>("DialogData", LabUtils.SerializeToBase64<DialogData>(data));
                RevitDocument.ProjectInformation.SetEntity(entity);
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to save Element Tagger dialog data.", e);
            }
        }
    }
}
