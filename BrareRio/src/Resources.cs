using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace BrareRio
{
    /// <summary>Reads the strings of an assembly's embedded resources in the add-in's language.</summary>
    public sealed class ResourceProvider
    {
        private readonly ResourceManager m_resourceManager;

        private ResourceProvider(ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        public static ResourceProvider create(string baseName, Assembly assembly)
        {
            return new ResourceProvider(new ResourceManager(baseName, assembly));
        }

        public string GetString(string key)
        {
            return m_resourceManager.GetString(key, ResourceHelper.getCurrentCulture());
        }

        public string GetString(string key, string fallback)
        {
            return GetString(key) ?? fallback;
        }
    }

    public static class ResourceHelper
    {
        /// <summary>Reads an image embedded in the assembly under the given manifest name.</summary>
        public static System.Drawing.Image GetEmbeddedPng(Assembly assembly, string manifestName)
        {
            using (Stream stream = assembly.GetManifestResourceStream(manifestName))
            {
                if (stream == null)
                    throw new ArgumentException("No embedded image " + manifestName + " in " + assembly.GetName().Name + ".");
                return readImage(stream);
            }
        }

        /// <summary>Reads an image into memory, so that the stream may be closed.</summary>
        public static System.Drawing.Image readImage(Stream stream)
        {
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                return new System.Drawing.Bitmap(image);
        }

        /// <summary>The add-in's language codes and their cultures.</summary>
        private static readonly string[,] s_languages = { { "0", "de-DE" }, { "1", "en-GB" }, { "2", "en-US" }, { "3", "fr-FR" } };

        /// <summary>The culture of the language the user set, or the user interface culture for an unknown setting.</summary>
        public static CultureInfo getCurrentCulture()
        {
            return getCultureForBrarerioLanguage(Registry.readBrarerioLanguage());
        }

        public static CultureInfo getCultureForBrarerioLanguage(string code)
        {
            for (int i = 0; i < s_languages.GetLength(0); i++)
            {
                if (s_languages[i, 0] == code)
                    return new CultureInfo(s_languages[i, 1]);
            }
            return CultureInfo.CurrentUICulture;
        }

        /// <summary>
        /// The add-in's language code for a culture: the code of the same culture, else of the
        /// first one of the same language, else the given default.
        /// </summary>
        public static string getBrarerioLanguageForCulture(CultureInfo culture, string defaultCode)
        {
            for (int i = 0; i < s_languages.GetLength(0); i++)
            {
                if (s_languages[i, 1] == culture.Name)
                    return s_languages[i, 0];
            }
            for (int i = 0; i < s_languages.GetLength(0); i++)
            {
                if (s_languages[i, 1].StartsWith(culture.TwoLetterISOLanguageName + "-"))
                    return s_languages[i, 0];
            }
            return defaultCode;
        }
    }

    /// <summary>The strings of the base library.</summary>
    public sealed class PureMgdUtilsResourceMgr
    {
        private static PureMgdUtilsResourceMgr s_instance;

        private readonly ResourceProvider m_provider;

        private PureMgdUtilsResourceMgr()
        {
            m_provider = ResourceProvider.create("BrareRio.Properties.Resources", typeof(PureMgdUtilsResourceMgr).Assembly);
        }

        public static PureMgdUtilsResourceMgr instance()
        {
            if (s_instance == null)
                s_instance = new PureMgdUtilsResourceMgr();

            return s_instance;
        }

        public ResourceProvider getProvider()
        {
            return m_provider;
        }
    }

    public static class Tools
    {
        /// <summary>
        /// Opens the manual "productName_code.pdf" of the current language code from the folder.
        /// Returns false when that file does not exist.
        /// </summary>
        public static bool openManualForCurrentCulture(string productName, string folder)
        {
            string code = ResourceHelper.getBrarerioLanguageForCulture(ResourceHelper.getCurrentCulture(), "1");
            string path = Path.Combine(folder, string.Format("{0}_{1}.pdf", productName, code));
            if (!File.Exists(path))
            {
                Application.instance().logError(string.Format("Tools.openManualForCurrentCulture: The manual {0} does not exist.", path));
                return false;
            }

            openFile(path);
            return true;
        }

        /// <summary>
        /// Opens the file with the program registered for its type. Mono cannot shell-execute a
        /// document, so outside Windows the desktop's opener (xdg-open) is started with it.
        /// </summary>
        public static void openFile(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                Process.Start(path);
            else
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });
        }
    }
}
