/*
 * Reads and writes registry settings. GetKeyValue32 calls advapi32 through P/Invoke to read a
 * value from HKEY_LOCAL_MACHINE in the 32-bit view: one query gets the size, a second fills a
 * buffer of that size. The language and experimental-mode readers use Microsoft.Win32 on the
 * current user hive. When a value is missing or an exception is caught, they fall back to "1" and
 * false. writeBrarerioLanguage creates the subkey that readBrarerioLanguage opens, so the two
 * round-trip.
 */
using System;
using System.Runtime.InteropServices;

namespace BrareRio
{
    public static class Registry
    {
        /// <summary>
        /// Relative to the current user hive, and shared by the language reader and writer so a
        /// stored value is read back from the same place.
        /// </summary>
        private const string LanguageKey = "Software\\BrareRio\\BiMTOOLS\\2014\\General\\Konfiguration";

        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyEx")]
        private static extern int RegOpenKeyEx_DllImport(UIntPtr hKey, String subKey, uint options, int sam, out IntPtr phkResult);

        /// <summary>
        /// DllImport for RegQueryValueEx
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueEx")]
        private static extern int RegQueryValueEx_DllImport(IntPtr hKey, string lpValueName, int lpReserved, out uint lpType, System.Text.StringBuilder lpData, ref uint lpcbData);

        [DllImport("advapi32.dll", EntryPoint = "RegCloseKey")]
        private static extern int RegCloseKey_DllImport(IntPtr hKey);

        /// <summary>
        /// Read specific key value in registry
        /// </summary>
        /// <param name="strSubKey">Key location</param>
        /// <param name="strKey">Key to lookup</param>
        /// <returns>Key value</returns>
        public static string GetKeyValue32(string strSubKey, string strKey)
        {
            const UInt32 HKEY_LOCAL_MACHINE = 0x80000002;
            const int KEY_QUERY_VALUE = 1;
            // OR-ed with KEY_QUERY_VALUE this gives an access mask of 0x0201: read-only access
            // through the 32-bit registry view, even from a 64-bit process.
            const int KEY_WOW64_32KEY = 0x0200;
            IntPtr subKey;
            UInt32 type = 0;
            UInt32 value = 0;
            int Ret = 0;
            UIntPtr headKey = new UIntPtr(HKEY_LOCAL_MACHINE);
            string strValue = string.Empty;

            try
            {
                // A return of 0 means success; on any other code no handle was opened, so nothing
                // is queried or closed and the empty string is returned.
                Ret = RegOpenKeyEx_DllImport(headKey, strSubKey, 0, KEY_QUERY_VALUE | KEY_WOW64_32KEY, out subKey);
                if (Ret == 0)
                {
                    // With a null buffer the call only writes the value's size in bytes into
                    // value, which sizes the buffer below.
                    Ret = RegQueryValueEx_DllImport(subKey, strKey, 0, out type, null, ref value);
                    if (Ret == 0)
                    {
                        System.Text.StringBuilder s = new System.Text.StringBuilder(((int)(value)));
                        // Same key and name again, now with a buffer whose capacity comes from the
                        // size reported above.
                        Ret = RegQueryValueEx_DllImport(subKey, strKey, 0, out type, s, ref value);
                        strValue = s.ToString();
                    }
                    // Closed whenever the open succeeded, whether or not the queries did.
                    RegCloseKey_DllImport(subKey);
                }
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false);
                Application.instance().logError("Registry.GetKeyValue32: Unexpected exception.", e);
                // An exception gives the same empty result as a missing key or value.
                strValue = "";
            }

            return strValue;
        }

        /// <summary>
        /// Reads the language setting from the registry.
        /// </summary>
        /// <returns></returns>
        public static string readBrarerioLanguage()
        {
            try
            {
                // OpenSubKey returns null when the subkey does not exist, which leads to the
                // default below.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(LanguageKey);
                if (key != null && key.GetValue("Language") != null)
                {
                    // ToString turns any value kind into text, so a DWORD 2 is returned as "2".
                    return key.GetValue("Language").ToString();
                }
                else
                {
                    // BrareRio English by default
                    return "1";
                }
            }
            catch (Exception e)
            {
                Debug.rvt_assert(false, e.Message);
                return "1"; // BrareRio English by default
            }
        }

        /// <summary>
        /// Stores the language setting that readBrarerioLanguage reads.
        /// </summary>
        public static void writeBrarerioLanguage(string language)
        {
            // CreateSubKey opens the subkey if it exists and creates it otherwise; a string
            // argument is stored with the String value kind.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(LanguageKey))
            {
                key.SetValue("Language", language);
            }
        }

        /// <summary>
        /// Reads whether experimental mode is activated.
        /// </summary>
        /// <returns></returns>
        public static bool isExperimentalModeEnabled()
        {
            // Looks directly under Software\BrareRio in the current user hive.
            return isExperimentalModeEnabled("Software\\BrareRio");
        }

        /// <summary>
        /// Reads whether experimental mode is activated.
        /// </summary>
        /// <returns></returns>
        public static bool isExperimentalModeEnabled(string strkey)
        {
            try
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strkey))
                {
                    if (key != null && key.GetValue("Experimental") != null)
                    {
                        // Only String "1" or DWord 1 enable the mode; for example String "true",
                        // DWord 2 or a QWord value all give false.
                        if (key.GetValueKind("Experimental") == Microsoft.Win32.RegistryValueKind.String)
                        {
                            string value = (string)key.GetValue("Experimental");
                            return value == "1";
                        }
                        else if (key.GetValueKind("Experimental") == Microsoft.Win32.RegistryValueKind.DWord)
                        {
                            // A DWord value comes back from GetValue boxed as an int, so this cast
                            // matches it.
                            int value = (int)key.GetValue("Experimental");
                            return value == 1;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Non-experimental mode by default
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, such as access being denied, leaves experimental mode off.
                Debug.rvt_assert(false, e.Message);
                return false; // Non-experimental mode by default
            }
        }
    }
}
