namespace VelsaTix {
    public sealed partial class Plugin : BrareRio.ApplicationPlugin {
        /// <summary>
        /// Created lazily on first call with no locking, so it assumes calls come from one thread.
        /// </summary>
        public static Plugin instance() {
            if (s_instance == null) {
                s_instance = new Plugin();
            }
            return s_instance;
        }

        /// <summary>
        /// Errors while refreshing the button are logged instead of rethrown, so switching
        /// documents never fails because of it.
        /// </summary>
        public sealed override void subOnDocumentSwitched(Autodesk.Revit.UI.UIApplication uiApp, Autodesk.Revit.DB.Document doc) {
            try {
                this.refreshOverrideVisibilityButton(uiApp, doc);
            } catch (System.Exception ex) {
                BrareRio.Debug.rvt_assert(false);
                BrareRio.Application.instance().logError("Exception in Plugin::OnDocumentSwitched: " + ex.Message);
            }
        }

        public string getImagePath() {
            return System.IO.Path.Combine(this.BasePath, "data\\images");
        }

        public string getFamilyTemplatePath() {
            return System.IO.Path.Combine(this.BasePath, "content\\german\\family_templates");
        }

        /// <summary>
        /// The per-user folder name gets a "_X64" suffix in a 64-bit process, keeping 32-bit and
        /// 64-bit data apart.
        /// </summary>
        public string getUserAppDataPath() {
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            path = System.IO.Path.Combine(path, "Structix");
            path = System.IO.Path.Combine(path, "BiMTOOLS");
            string text = "2014";
            if (BrareRio.CurrentProcess.Information.Is64Bit()) {
                text += "_X64";
            }
            return System.IO.Path.Combine(path, text);
        }

        /// <summary>
        /// Returns null when the "BiMTOOLS" panel or the split button is missing, or when the item
        /// with that name is not a split button.
        /// </summary>
        private Autodesk.Revit.UI.SplitButton getOverrideVisibilitySplitButton(Autodesk.Revit.UI.UIApplication uiApp) {
            System.Collections.Generic.IList<Autodesk.Revit.UI.RibbonPanel> ribbonPanels = uiApp.GetRibbonPanels("BiMTOOLS");
            BrareRio.Debug.rvt_assert(ribbonPanels != null && ribbonPanels.Count >= 1);
            Autodesk.Revit.UI.RibbonPanel ribbonPanel = null;
            foreach (Autodesk.Revit.UI.RibbonPanel current in ribbonPanels) {
                if (current.Name == "BiMTOOLS") {
                    ribbonPanel = current;
                    break;
                }
            }
            if (ribbonPanel != null) {
                foreach (Autodesk.Revit.UI.RibbonItem current2 in ribbonPanel.GetItems()) {
                    if (current2.Name == "Override_Visibility_SplitButton") {
                        Autodesk.Revit.UI.SplitButton splitButton = (Autodesk.Revit.UI.SplitButton)((object)current2 as Autodesk.Revit.UI.SplitButton);
                        BrareRio.Debug.rvt_assert(splitButton != null);
                        if (splitButton != null) {
                            return splitButton;
                        }
                    }
                }
            }
            return null;
        }

        public static int BRARERIO_DLL_VERSION = 30;
        private static Plugin s_instance = null;
    }
}
