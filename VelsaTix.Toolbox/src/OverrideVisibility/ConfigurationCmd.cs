using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using BrareRio;
using BrareRio.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using BrareRio.DBUtils;

namespace VelsaTix.Toolbox.OverrideVisibility
{
    internal static class Helper
    {
        /// <summary>
        /// A missing file gives five default categories. A read error gives an empty list, so
        /// callers never receive null.
        /// </summary>
        public static void readCategoriesXMLFile(out List<BuiltInCategory> categories)
        {
            try
            {
                categories = new List<BuiltInCategory>();
                string path = getCategoriesXMLPath();
                if (File.Exists(path))
                {
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(path))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<BuiltInCategory>));
                        // Deserialising replaces the empty list, so the file's contents fully
                        // determine the categories.
                        categories = (List<BuiltInCategory>)serializer.Deserialize(reader);
                        reader.Close();
                    }
                }
                else
                {
                    categories.Add(BuiltInCategory.OST_CLines);
                    categories.Add(BuiltInCategory.OST_ReferenceLines);
                    categories.Add(BuiltInCategory.OST_Levels);
                    categories.Add(BuiltInCategory.OST_VolumeOfInterest);
                    categories.Add(BuiltInCategory.OST_Elev);
                }
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to read categories file.", e);
                categories = new List<BuiltInCategory>();
            }
        }

        public static void writeCategoriesXMLFile(IList<BuiltInCategory> categories)
        {
            try
            {
                string path = getCategoriesXMLPath();
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // The file is overwritten as a whole in the user's application data folder. Errors
                // are logged and not passed on.
                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(path))
                {
                    System.Xml.Serialization.XmlSerializer lSerializer = new System.Xml.Serialization.XmlSerializer(typeof(List<BuiltInCategory>));
                    lSerializer.Serialize(writer, categories);
                    writer.Close();
                }
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to write categories file.", e);
            }
        }

        public static string getCategoriesXMLPath()
        {
            return Path.Combine(VelsaTix.Plugin.instance().getUserAppDataPath(), "override_visibility_categories.xml");
        }
    }

    // Transactions:
    // The Revit API restricts view modifications to an API external event, a macro, a dialog callback,
    // or a transaction. The following methods require a transaction to execute: 
    // View.EnableRevealHiddenMode
    // View.DisableTemporaryViewMode
    // View.IsolateCategory
    // View.IsolateCategoryTemporary
    // View.SetVisibility
    // View.UnhideElements
    // If no transaction is active when calling such a method, an exception will be thrown.
    //
    [TransactionAttribute(TransactionMode.Manual)]
    class ConfigurationCmd : ExternalCommandBase
    {
        /// <summary>
        /// <para>Lets the user specify categories to hide or unhide in a dialog.</para>
        /// <para>Reads the categories list from XML file.</para>
        /// </summary>
        protected override Result subExecute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            // Dialog
            DialogData dialogData = default(DialogData);
            // DialogData is a value type here. Passing the field with out fills the list inside
            // this local copy.
            Helper.readCategoriesXMLFile(out dialogData.categories);
            // The dialog edits the same list object, so after Accept dialogData.categories holds
            // the user's choice.
            using (MainDialog mainDialog = new MainDialog(dialogData))
            {
                if (mainDialog.exec() != BrareRio.UI.Qt.Result.Accepted)
                {
                    return Result.Cancelled;
                }
            }

            // Store chosen builtInCategories in the XML file
            Helper.writeCategoriesXMLFile(dialogData.categories);

            return Result.Succeeded;
        }

    }

    // Transactions:
    // The Revit API restricts view modifications to an API external event, a macro, a dialog callback,
    // or a transaction. The following methods require a transaction to execute: 
    // View.EnableRevealHiddenMode
    // View.DisableTemporaryViewMode
    // View.IsolateCategory
    // View.IsolateCategoryTemporary
    // View.SetVisibility
    // View.UnhideElements
    // If no transaction is active when calling such a method, an exception will be thrown.
    //
    [TransactionAttribute(TransactionMode.Manual)]
    class ToggleVisibilityCmd : ExternalCommandBase
    {
        public ToggleVisibilityCmd()
            : base("BiMTOOLS Toggle Visibility")
        {
        }

        /// <summary>
        /// <para>Toggles the visibility of categories specified in a dialog. Hides categories if visible, shows categories if hidden.</para>
        /// </summary>
        protected override Result subExecute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            // Retrieve entity
            Schema schema = SchemaProvider.instance().getSchema(SchemaProvider.Schema.OverrideVisibility);

            // The stored map decides the direction of the toggle. An empty or missing map hides
            // the categories, and a non-empty map shows them again.
            Entity entity = RevitDocument.ProjectInformation.GetEntity(schema);
            IDictionary<string, string> view2Categories = null;
            try
            {
                if (entity.IsValid())
                {
                    // Format:  {<View UniqueId>, <Base64-encoded List<BuiltInCategory>>}
                    view2Categories = entity.Get<IDictionary<string, string>>("View2Categories");
                }
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Failed to read OverrideVisibility entity.", e);
            }

            // A missing, unreadable or empty map all count as nothing hidden, so this call hides
            // the categories listed in the XML file.
            if (view2Categories == null || view2Categories.Count == 0)
            {
                // Nothing is overridden
                List<BuiltInCategory> lBuiltInCategories;
                Helper.readCategoriesXMLFile(out lBuiltInCategories);
                enableOverriding(lBuiltInCategories, out view2Categories);
            }
            else
            {
                // Some categories are overridden
                disableOverriding(ref view2Categories);
            }

            // Update entity
            entity = new Entity(schema);
            // The entity is rewritten on every run. An empty map afterwards means the next run
            // will hide the categories again.
            entity.Set<IDictionary<string, string>>("View2Categories", view2Categories);
            RevitDocument.ProjectInformation.SetEntity(entity);

            // Update button state
            VelsaTix.Plugin.instance().refreshOverrideVisibilityButton(RevitUIApplication, RevitDocument);

            return Result.Succeeded;
        }

        /// <summary>
        /// Makes the passed in categories invisible in all views where they are visible.
        /// </summary>
        private void enableOverriding(/*in*/IList<BuiltInCategory> builtIncategories, out IDictionary<string,string> view2BuiltInCategoriesString)
        {
            // Only views where at least one category was actually hidden end up in the map. An
            // empty input gives an empty map.
            view2BuiltInCategoriesString = new Dictionary<string,string>();

            if (builtIncategories == null || builtIncategories.Count == 0)
            {
                return;
            }

            CategorySet categories = getExistentCategoriesInProject(RevitDocument, builtIncategories);
            IList<Element> elements = Filtering.getElementsOfClassAndCategory(typeof(View), BuiltInCategory.OST_Views, RevitDocument, true);

            Dictionary<string, List<BuiltInCategory>> view2BuiltInCategories = new Dictionary<string, List<BuiltInCategory>>();
            foreach(Element elem in elements)
            {
                View view = elem as View;
                if (view == null)
                {
                    Debug.rvt_assert(false);
                    Application.instance().logError("Element is supposed to be a view, but is not.");
                    continue;
                }
                List<BuiltInCategory> overriddenCategories = new List<BuiltInCategory>();
                foreach(Category cat in categories)
                {
                    // Only categories that are visible and can be set are hidden, so the map
                    // records only what this command itself changed.
                    if (view.canVisibilityBeSet((BuiltInCategory)cat.Id.IntegerValue)
                    && view.getVisibility(cat) == ViewHelper.Visibility.VISIBLE)
                    {
                        // Category supports visiblity and is visible
                        bool success = view.setVisibility(cat, false);
                        if (!success)
                        {
                            // Categories whose visibility could not be set are left out of the
                            // map, so they are not restored later.
                            continue;
                        }
                        overriddenCategories.Add((BuiltInCategory)cat.Id.IntegerValue);
                    }
                }
                view2BuiltInCategories[elem.UniqueId] = overriddenCategories;
            }

            view2BuiltInCategoriesString.Clear();
            foreach (KeyValuePair<string, List<BuiltInCategory>> kvp in view2BuiltInCategories)
            {
                string key = kvp.Key;
                List<BuiltInCategory> value = kvp.Value;

                if (value.Count == 0)
                {
                    continue;
                }

                // The value stored for each view is a Base64-encoded list of the hidden
                // categories.
                string valueString = value.SerializeToBase64();
                if (string.IsNullOrWhiteSpace(valueString))
                {
                    Debug.rvt_assert(false);
                    Application.instance().logError("Failed to encode category list.");
                    continue;
                }
                view2BuiltInCategoriesString[key] = valueString;
            }
        }

        /// <summary>
        /// Makes the stored categories visible again in the views they were hidden in.
        /// </summary>
        private void disableOverriding(ref IDictionary<string, string> view2BuiltInCategories)
        {
            var view2Categories = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> kvp in view2BuiltInCategories)
            {
                string viewId = kvp.Key;
                string categoriesString = kvp.Value;

                // Get View
                View view = RevitDocument.getElement<View>(viewId);
                // Stored views that no longer exist are dropped from the map.
                if (view == null)
                {
                    continue;
                }

                // Decode categories string
                List<BuiltInCategory> categories = null;
                try
                {
                    // Undecodable entries are logged and dropped, so one bad value does not block
                    // the others.
                    categories = categoriesString.DeserializeFromBase64<List<BuiltInCategory>>();
                }
                catch (Exception)
                {
                    categories = null;
                }
                if (categories == null)
                {
                    Debug.rvt_assert(false);
                    Application.instance().logError("Failed to decode category list.");
                    continue;
                }

                // Get categories that exist in the document
                CategorySet existentCategories = getExistentCategoriesInProject(RevitDocument, categories);

                // Loop through categories from the project
                foreach (Category catElem in existentCategories)
                {
                    try
                    {
                        view.SetVisibility(catElem, true);
                        // A category is removed from the list only after it has been successfully
                        // made visible again.
                        categories.Remove((BuiltInCategory)catElem.Id.IntegerValue);
                    }
                    catch (Exception)
                    {
                        Debug.rvt_assert(false);
                        Application.instance().logWarning(string.Format("Failed to unhide category with id {0} in view with id {1}.", catElem.Id, view.Id));
                    }
                }
                
                // Categories that could not be unhidden, or that no longer exist in the project,
                // stay in the map. Because the map is then not empty, the next toggle retries
                // showing them.
                if (categories.Count > 0)
                {
                    Debug.rvt_assert(false);
                    categoriesString = categories.SerializeToBase64();
                    view2Categories[viewId] = categoriesString;
                }
            }

            view2BuiltInCategories = view2Categories;
        }

        #region Helper functions

        /// <summary>
        /// Converts the pasedIn list into a list of categories that exist in the current project.
        /// </summary>
        private static CategorySet getExistentCategoriesInProject(Document doc, /*in*/IList<BuiltInCategory> builtIncategories)
        {
            // Fill final list
            CategorySet lReturnCategories = new CategorySet();
            // Built-in categories that have no category in this document are skipped silently.
            foreach (BuiltInCategory lBuiltcat in builtIncategories)
            {
                Category lCategory = doc.getCategoryForBuiltIn(lBuiltcat);
                if (lCategory == null) { continue; }
                lReturnCategories.Insert(lCategory);
            }
            return lReturnCategories;
        }

        #endregion
    }
}
