using System;
using System.Collections.Generic;
using System.IO;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace VelsaTix
{
  public sealed partial class Plugin : BrareRio.ApplicationPlugin
  {
    public static int BRARERIO_DLL_VERSION = 30;

    private static Plugin s_instance = null;

    /// <summary>
    /// Lazily creates the single shared plugin on first call; the check is not locked, so two
    /// threads calling first at once could each build one.
    /// </summary>
    public static Plugin instance()
    {
      if (s_instance == null)
        s_instance = new Plugin();

      return s_instance;
    }

    /// <summary>
    /// Exceptions are caught here so a failed button refresh never escapes a document switch; they
    /// are asserted in debug builds and logged.
    /// </summary>
    public sealed override void subOnDocumentSwitched(UIApplication uiApp, Document current_doc)
    {
      try
      {
        refreshOverrideVisibilityButton(uiApp, current_doc);
      }
      catch (Exception e)
      {
        BrareRio.Debug.rvt_assert(false);
        BrareRio.Application.instance().logError("Exception in Plugin::OnDocumentSwitched: " + e.Message);
      }
    }

    public string getImagePath()
    {
      return Path.Combine(base.BasePath, "data\\images");
    }

    public string getFamilyTemplatePath()
    {
      return Path.Combine(base.BasePath, "content\\german\\family_templates");
    }

    public string getUserAppDataPath()
    {
      // Per-user data goes to the roaming application data folder, e.g.
      // ...\BrareRio\BiMTOOLS\2014_X64 in a 64-bit process or ...\2014 in a 32-bit one.
      string result = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      result = Path.Combine(result, "BrareRio");
      result = Path.Combine(result, "BiMTOOLS");
      string versionFolder = "2014";
      if (BrareRio.CurrentProcess.Information.Is64Bit())
        versionFolder += "_X64";

      return Path.Combine(result, versionFolder);
    }

    /// <summary>
    /// Shows the toggle button in its "on" state while the document has categories overridden,
    /// and in its "off" state otherwise.
    /// </summary>
    public void refreshOverrideVisibilityButton(UIApplication uiApp, Document doc)
    {
      SplitButton splitButton = getOverrideVisibilitySplitButton(uiApp);
      if (splitButton == null)
        return;

      bool overridden = false;
      if (doc != null && doc.ProjectInformation != null)
      {
        Autodesk.Revit.DB.ExtensibleStorage.Entity entity = doc.ProjectInformation.GetEntity(
          BrareRio.SchemaProvider.instance().getSchema(BrareRio.SchemaProvider.Schema.OverrideVisibility));
        overridden = entity.IsValid() && entity.Get<IDictionary<string, string>>("View2Categories").Count > 0;
      }

      string state = overridden ? "on" : "off";
      foreach (PushButton button in splitButton.GetItems())
      {
        if (button.Name == "Override_Visibility_Toggle_Button")
        {
          button.Image = readImage(string.Format("override_visibility_{0}_16.png", state));
          button.LargeImage = readImage(string.Format("override_visibility_{0}_32.png", state));
          splitButton.CurrentButton = button;
        }
      }
    }

    private System.Drawing.Image readImage(string fileName)
    {
      using (Stream stream = File.OpenRead(Path.Combine(getImagePath(), fileName)))
        return BrareRio.ResourceHelper.readImage(stream);
    }

    /// <summary>
    /// Returns null when no panel named "BiMTOOLS" exists or it holds no item with the split
    /// button's name.
    /// </summary>
    private SplitButton getOverrideVisibilitySplitButton(UIApplication uiApp)
    {
      // set the default result
      SplitButton result = null;

      // get the toolchest ribbon panels
      IList<RibbonPanel> panels = uiApp.GetRibbonPanels("BiMTOOLS");

      // ensure that it is not null
      BrareRio.Debug.rvt_assert(panels != null && panels.Count >= 1);

      // extract the toolchest panel
      RibbonPanel panel = null;
      // GetRibbonPanels can return several panels, so the panel is matched by name and the first
      // match wins.
      foreach (RibbonPanel p in panels)
      {
        if (p.Name == "BiMTOOLS")
        {
          panel = p;
          break;
        }
      }

      if (panel != null)
      {
        // get the override visibility button
        IList<RibbonItem> items = panel.GetItems();
        foreach (RibbonItem item in items)
        {
          if (item.Name == "Override_Visibility_SplitButton")
          {
            // get the button we're interested in
            result = item as SplitButton;

            // ensure that it is not null
            BrareRio.Debug.rvt_assert(result != null);

            // stop searching
            if (result != null)
              break;
          }
        }
      }
      return result;
    }
  }
}

namespace VelsaTix.bimtools_cpp
{
  public class AssemblyInitializer : BrareRio.AssemblyInitializerBase
  {
    private string m_path;

    public AssemblyInitializer()
    {
      m_path = Path.GetDirectoryName(GetType().Assembly.Location);
    }

    protected override void subOnAssemblyLoaded(UIControlledApplication application)
    {
      // The plugin must be registered before translators are installed so its singleton exists for
      // later callbacks.
      BrareRio.Application.instance().addPlugin(Plugin.instance());

      //setup the qt translator
      BrareRio.UI.Qt.QtInitializer.initializeQtApp("BiMTOOLS");  // needed for QTranslator

      // Any language code other than "0", "1", "2" or "3" falls back to "1", so the file names
      // below only ever see those four values.
      string lang = BrareRio.ResourceHelper.getBrarerioLanguageForCulture(BrareRio.ResourceHelper.getCurrentCulture(), "1");
      if (lang != "0" && lang != "1" && lang != "2" && lang != "3")
        lang = "1";

      string path = getBrarerioDllPath();

      // The add-in's own translation file is loaded from the assembly folder, e.g.
      // sof_rvt_bimtools_1.qm for code "1".
      BrareRio.UI.Qt.QtInitializer.installTranslator(Path.Combine(this.m_path, string.Format("sof_rvt_bimtools_{0}.qm", lang)));

      string QT_translator_path = Path.Combine(path, "qt_en.qm");

      // Code "2" has no branch of its own and keeps the qt_en.qm default.
      if (lang == "0")
        QT_translator_path = Path.Combine(path, "qt_de.qm");
      else if (lang == "1")
        QT_translator_path = Path.Combine(path, "qt_en.qm");
      else if (lang == "3")
        QT_translator_path = Path.Combine(path, "qt_fr.qm");

      BrareRio.UI.Qt.QtInitializer.installTranslator(QT_translator_path); // needed for QTranslator

      // The shared translation files carry the DLL version in their names, e.g.
      // sof_bimtools_qt30_1.qm and sof_bimtools_t30_1.qm for version 30 and code "1".
      BrareRio.UI.Qt.QtInitializer.installTranslator(Path.Combine(path, string.Format("sof_bimtools_qt{0}_{1}.qm", Plugin.BRARERIO_DLL_VERSION, lang)));
      BrareRio.UI.Qt.QtInitializer.installTranslator(Path.Combine(path, string.Format("sof_bimtools_t{0}_{1}.qm", Plugin.BRARERIO_DLL_VERSION, lang)));

      bool success;
      int lang_number = 0;
      // After the fallback the code is always numeric, so parsing is expected to succeed; the
      // numeric code is passed on only if it does.
      success = Int32.TryParse(lang, out lang_number);
      BrareRio.Debug.rvt_assert(success);
      if (success)
      {
        Module1.sof_put_ctrl(108, lang_number);
      }
    }

    private string getBrarerioDllPath()
    {
      return this.m_path;
    }
  }
}
