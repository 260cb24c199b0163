/*
 * Startup code for a Revit external application that loads native and managed add-in assemblies
 * from the add-in folder and then builds a ribbon panel of command buttons. subOnStartup picks a
 * bitness suffix and builds the three assembly paths. It creates the resource provider, registers
 * the resolver and points the DLL search directory at the folder, then loads the assemblies in a
 * fixed order and resets the directory. Only after that does it create the tab and call
 * createRibbonItems. Every button stores the main assembly's path and a full class name; the icons
 * come from PNGs embedded in this loader assembly, and the labels from m_resourceProvider.
 */
using System;
using System.IO;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using System.Reflection;

using BrareRio;

namespace Bimtools.Loader
{
    /// <summary>
    /// BasePath, RevitUiApplication, SetDllDirectory, registerAssemblyResolver, loadAndInitAssembly
    /// and createRibbonTab are not declared here and are used unqualified, so they come from
    /// ExternalApplicationBase.
    /// </summary>
    [TransactionAttribute(Autodesk.Revit.Attributes.TransactionMode.Automatic)]
    class BimtoolsLoader : ExternalApplicationBase
    {
        /// <summary>
        /// Used as the tab name, the panel name, the start of the panel title and the title of
        /// every failure dialog.
        /// </summary>
        private const string tabName = "BiMTOOLS";

        /// <summary>
        /// Stays null until subOnStartup assigns it, so createRibbonItems must not run before that
        /// assignment, because every label and tooltip lookup goes through this field.
        /// </summary>
        private ResourceProvider m_resourceProvider = null;

        /// <summary>
        /// The steps must stay in this order: the resource provider is needed by the ribbon code,
        /// the resolver and the DLL directory must be in place before the loads, and the directory
        /// is reset only after the last load. Every exit reports Result.Succeeded, while individual
        /// button failures are shown or logged inside createRibbonItems.
        /// </summary>
        protected override Result subOnStartup()
        {
            // check for 64 bit process
            string suffix = CurrentProcess.Information.Is64Bit() ?
                "_x64" : "";

            // construct path to addin .dlls
            string rvtBaseDllPath = Path.Combine(
                BasePath,
                "melvoza_base_cpp_bimtools" + suffix + ".dll");

            // The two native libraries carry the "_x64" suffix in a 64-bit process. For example,
            // "melvoza_bimtools_cpp_x64.dll" is used there, and "melvoza_bimtools_cpp.dll"
            // otherwise.
            string rvtCppDllPath = Path.Combine(
                BasePath,
                "melvoza_bimtools_cpp" + suffix + ".dll");

            // The managed assembly has no suffix, so the same file is used for both bitnesses.
            // This path matches the one createRibbonItems gives to every button.
            string rvtDllPath = Path.Combine(
                BasePath,
                "melvoza_bimtools.dll");

            // The base name refers to the loader's own Resources class, looked up in the loader's
            // assembly rather than in the loaded add-in assemblies.
            m_resourceProvider = ResourceProvider.create(
                "Bimtools.Loader.Properties.Resources",
                Assembly.GetExecutingAssembly());

            // register assembly resolver
            registerAssemblyResolver(BasePath);

            // prepare native environment
            string brarerioDllPath = getBrarerioDllPath();

            // The search directory is the folder returned by getBrarerioDllPath, so native
            // dependencies pulled in by the following loads can be found there.
            bool result = SetDllDirectory(brarerioDllPath);
            Debug.rvt_assert(result);

            // The three loads run one after another while the search directory is set; the native
            // base library first, then the C++ library, then the managed assembly.
            loadAndInitAssembly(rvtBaseDllPath);
            loadAndInitAssembly(rvtCppDllPath);

            loadAndInitAssembly(rvtDllPath);

            // reset environment
            result = SetDllDirectory(null);
            // The directory is reset right after the loads, so later library loads in the process
            // do not search the add-in folder.
            Debug.rvt_assert(result);

            // add the ribbon tab and the respective commands
            bool tabCreated = createRibbonTab(tabName);
            // Whether the tab could be created decides where the panel goes: in its own tab or in
            // Revit's Add-Ins tab.
            createRibbonItems(tabCreated);

            return Result.Succeeded;
        }

        /// <summary>
        /// Builds one panel and adds the commands to it in a fixed order, each followed by a
        /// separator. Most buttons are wrapped in their own try block, so a failure shows a dialog
        /// and the next button is still added. The "Other Commands" pull-down at the end has no
        /// such guard.
        /// </summary>
        private void createRibbonItems(bool tabCreated)
        {
            // The same file as rvtDllPath in subOnStartup. Revit loads the named command class
            // from this assembly when the button is used, not when it is added.
            string dllAssemblyPath = Path.Combine(BasePath, "melvoza_bimtools.dll");
            Assembly execAssembly = this.GetType().Assembly;

            RibbonPanel panel = null;
            if (tabCreated)
            {
                // The panel takes the tab's name as its own, so it would read "BiMTOOLS" in the
                // "BiMTOOLS" tab.
                panel = RevitUiApplication.CreateRibbonPanel(tabName, tabName);
            }
            else
            {
                // Fallback when createRibbonTab reported false; the panel then sits among other
                // add-ins under the same name.
                panel = RevitUiApplication.CreateRibbonPanel(Tab.AddIns, tabName);
            }


            // change name of panel to indicate that test environment is active
            panel.Title = panel.Name;
            // Only the visible title changes; panel.Name stays tabName, so code that finds the
            // panel by name is unaffected.
            if (Registry.isExperimentalModeEnabled())
            {
                panel.Title += " - EXPERIMENTAL MODE";
            }

            // ---- change font ----
            //
            PushButtonData changeFontData = new PushButtonData(
                "PushButtonChangeFont",
                m_resourceProvider.GetString("Change_Font"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.ChangeFontCmd.ChangeFontCmd"
                );
            // Each button gets a localized tooltip plus a 16-pixel image and a 32-pixel large
            // image; Revit shows one or the other depending on the button size.
            changeFontData.ToolTip = m_resourceProvider.GetString("Change_font_attributes");
            changeFontData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.change_font_16.png");
            changeFontData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.change_font_32.png");

            // A failed AddItem shows a dialog titled tabName and does not stop startup.
            try
            {
                panel.AddItem(changeFontData);
            }
            catch
            {
                TaskDialog.Show(tabName, "Failed to add PushButton");
            }

            // The separator is added even when the button before it failed, so a failure can leave
            // two separators next to each other.
            panel.AddSeparator();

            // ---- list of coordinates ----
            //
            PushButtonData listOfCoordinatesData = new PushButtonData(
                "PushButtonListOfCoordinates",
                m_resourceProvider.GetString("List_Of_Coordinates"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.ListOfCoordinates"
                );
            listOfCoordinatesData.ToolTip = m_resourceProvider.GetString("Creates_a_list_of_element_coordinates");
            listOfCoordinatesData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.listOfCoordinates_16.png");
            listOfCoordinatesData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.listOfCoordinates_32.png");

            try
            {
                panel.AddItem(listOfCoordinatesData);
            }
            catch
            {
                TaskDialog.Show(tabName, "Failed to add PushButton");
            }

            panel.AddSeparator();

            // ---- section view ----
            //
            PushButtonData sectionViewData = new PushButtonData(
                "PushButtonSectionView",
                m_resourceProvider.GetString("Section_View"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.Commands.SectionViewCmd");
            sectionViewData.ToolTip = m_resourceProvider.GetString("Create_a_section_view");
            sectionViewData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.section_view_16.png");
            sectionViewData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.section_view_32.png");

            try
            {
                panel.AddItem(sectionViewData);
            }
            catch
            {
                TaskDialog.Show(tabName, "Failed to add PushButton");
            }
            panel.AddSeparator();

            // ---- positioning ----
            //
            PushButtonData positioningData = new PushButtonData(
                "PushButtonPositioning",
                m_resourceProvider.GetString("Positioning"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.Positioning.PositioningCmd");
            positioningData.ToolTip = m_resourceProvider.GetString("Create_position_numbers");
            positioningData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.positioning_16.png");
            positioningData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.positioning_32.png");

            try
            {
                panel.AddItem(positioningData);
            }
            catch
            {
                TaskDialog.Show(tabName, "Failed to add PushButton");
            }
            panel.AddSeparator();

            // ---- Family Generator -----
            // 
            PushButtonData familyGeneratorData = new PushButtonData(
                "PushButtonFamilyGenerator",
                m_resourceProvider.GetString("Family_Generator_Cmd_Name"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.FamilyGenerator.FamilyGeneratorCmd");
            familyGeneratorData.ToolTip = m_resourceProvider.GetString("Family_Generator_Cmd_Tooltip");
            familyGeneratorData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.family_generator_16.png");
            familyGeneratorData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.family_generator_32.png");

            try
            {
                panel.AddItem(familyGeneratorData);
            }
            catch
            {
                TaskDialog.Show(tabName, "Failed to add PushButton");
            }
            panel.AddSeparator();

            // ---- dimensioning ----
            //
            PushButtonData dimensioningButtonData = new PushButtonData(
                "PushButtonDimensioning",
                m_resourceProvider.GetString("Dimensioning"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.Dimensioning.Command");
            dimensioningButtonData.ToolTip = m_resourceProvider.GetString("Automatic_dimensioning_of_multiple_elements");
            dimensioningButtonData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.dimensioning_16.png");
            dimensioningButtonData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.dimensioning_32.png");

            try
            {
                panel.AddItem(dimensioningButtonData);
            }
            catch
            {
                TaskDialog.Show(tabName, "Failed to add PushButton");
            }
            panel.AddSeparator();

            // ---- override visibility ----
            //
            SplitButtonData overrideVisibilitySplitButtonData = new SplitButtonData(
                "Override_Visibility_SplitButton",
                "Override Visibility"
                );
            // The toggle button gets no tooltip, unlike its configuration sibling.
            PushButtonData overrideVisibilityToggleButtonData = new PushButtonData(
                "Override_Visibility_Toggle_Button",
                m_resourceProvider.GetString("Override_Visibility_On_Off"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.OverrideVisibility.ToggleVisibilityCmd"
                );
            // The toggle starts with the "off" icons.
            overrideVisibilityToggleButtonData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.override_visibility_off_16.png");
            overrideVisibilityToggleButtonData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.override_visibility_off_32.png");

            PushButtonData overrideVisibilityConfigButtonData = new PushButtonData(
                "PushButtonOverrideVisibility",
                m_resourceProvider.GetString("Override_Visibility_Configuration"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.OverrideVisibility.ConfigurationCmd");
            overrideVisibilityConfigButtonData.ToolTip = m_resourceProvider.GetString("Choose_Categories_To_Hide_Show");
            overrideVisibilityConfigButtonData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.override_visibility_config_16.png");
            overrideVisibilityConfigButtonData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.override_visibility_config_32.png");

            // Adding the split button and both of its entries share one try block, so any failure
            // there gives the same single dialog.
            try
            {
                // If AddItem returned something other than a SplitButton, the cast gives null and
                // the next line throws; the catch below reports that as well.
                SplitButton overrideVisibilitySplitButton = panel.AddItem(overrideVisibilitySplitButtonData) as SplitButton;
                overrideVisibilitySplitButton.AddPushButton(overrideVisibilityToggleButtonData);
                overrideVisibilitySplitButton.AddPushButton(overrideVisibilityConfigButtonData);
                // With false, the split button keeps its first entry, the toggle, as the face
                // button instead of switching to whichever entry was used last.
                overrideVisibilitySplitButton.IsSynchronizedWithCurrentItem = false;
            }
            catch
            {
                TaskDialog.Show(tabName, "Failed to add PushButton");
            }
            panel.AddSeparator();

            // ---- Element Tagging -------
            PushButtonData elementTaggingData = new PushButtonData(
                "PushButtonElementTagging",
                m_resourceProvider.GetString("Element_Tagging"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.ElementTagger.ElementTaggerCmd"
                );

            elementTaggingData.ToolTip = m_resourceProvider.GetString("Automatic_tagging_of_multiple_elements");
            elementTaggingData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.element_tagging_16.png");
            elementTaggingData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.element_tagging_32.png");
            // Same pattern as the earlier buttons: failure shows a dialog and the following
            // separator is still added.
            try
            {
                panel.AddItem(elementTaggingData);
            }
            catch
            {
                TaskDialog.Show(tabName, "Failed to add PushButton");
            }
            panel.AddSeparator();

            // ---- Altitudes of openings ----
            //
            PushButtonData altitudesOfOpeningsData = new PushButtonData(
                "AltitudesOfOpenings",
                m_resourceProvider.GetString("Altitudes_of_openings"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.AltitudeOfOpenings");
            altitudesOfOpeningsData.ToolTip = m_resourceProvider.GetString("Stores_altitudes_of_openings_into_Parameters");
            altitudesOfOpeningsData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.Höhenkoten_16.png");
            altitudesOfOpeningsData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.Höhenkoten_32.png");

            try
            {
                panel.AddItem(altitudesOfOpeningsData);
            }
            catch
            {
                TaskDialog.Show(tabName, "Failed to add PushButton");
            }
            panel.AddSeparator();

            // ---- Formwork areas ----
            //
            PushButtonData formworkData = new PushButtonData(
                "PushButtonFormwork",
                m_resourceProvider.GetString("Formwork_areas"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.Formwork.FormworkCmd");
            formworkData.ToolTip = m_resourceProvider.GetString("FormworkAreas_toolTip");
            formworkData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.Schalflächen_16.png");
            formworkData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.Schalflächen_32.png");

            try
            {
                panel.AddItem(formworkData);
            }
            catch
            {
                TaskDialog.Show(tabName, "Failed to add PushButton");
            }
            panel.AddSeparator();

            // ---- Hidden lines ----
            //
            try
            {
                PushButtonData hiddenLinesData = new PushButtonData(
                        "ZALLALIN_BiMTOOLS_PushButtonHiddenLines",
                        m_resourceProvider.GetString("HIDDEN_LINES_CMD_NAME"),
                        dllAssemblyPath,
                        "VelsaTix.Toolbox.HiddenLinesCmd");
                hiddenLinesData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.bimtools_hidden_lines_16.png");
                hiddenLinesData.LargeImage = ResourceHelper.GetEmbeddedPng(
                    execAssembly,
                    "Bimtools.Loader.images.bimtools_hidden_lines_32.png");

                panel.AddItem(hiddenLinesData);
                panel.AddSeparator();
            }
            catch (Exception ex)
            {
                // The assertion comes before the log call, so the exception is also logged when
                // that assertion does not stop execution.
                Debug.rvt_assert(false);
                Application.instance().logError("BiMTOOLS Loader: Unexpected Exception while adding push button.", ex);
            }

            // ---- other commands ----
            //
            PulldownButton pullDownButtonOtherCommands = (PulldownButton)panel.AddItem(
                    new PulldownButtonData(
                        "Other Commands",
                        m_resourceProvider.GetString("MISC_COMMANDS_BTN_NAME")
                        ));


            // The pull-down above is added outside any try block, so an exception there propagates
            // out of createRibbonItems and out of subOnStartup.
            PushButtonData showHelpData = new PushButtonData(
                "PushButtonShowHelp",
                m_resourceProvider.GetString("Help_Cmd"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.ShowHelp.ShowHelpCmd");

            showHelpData.ToolTip = m_resourceProvider.GetString("Show_Help_Cmd_Tooltip");
            showHelpData.Image = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.pdf_help_16.png");
            showHelpData.LargeImage = ResourceHelper.GetEmbeddedPng(
                execAssembly,
                "Bimtools.Loader.images.pdf_help_32.png");
            // The settings entry is added before Help, so it appears first in the pull-down. It
            // has no tooltip or images.
            pullDownButtonOtherCommands.AddPushButton(new PushButtonData(
                "User Settings",
                m_resourceProvider.GetString("USER_SETTINGS_BTN_NAME"),
                dllAssemblyPath,
                "VelsaTix.Toolbox.ShowOptionDialog.ShowOptionDialogCmd"
                ));
            pullDownButtonOtherCommands.AddPushButton(showHelpData);
        }

        /// <summary>
        /// Returns the same folder the assemblies are loaded from, so the DLL search directory and
        /// the assembly paths always point to one place.
        /// </summary>
        private string getBrarerioDllPath()
        {
            return BasePath;
        }
    }
}
