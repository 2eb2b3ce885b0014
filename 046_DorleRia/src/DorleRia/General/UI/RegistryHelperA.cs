// Own code: the compare tool's settings in the current user's registry.
using Microsoft.Win32;

namespace DorleRia.General.Sys
{
    public static class RegistryHelperA
    {
        public static bool KeyExists(string key)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k != null;
        }

        public static void CreateKey(string key)
        {
            using (Registry.CurrentUser.CreateSubKey(key)) { }
        }

        public static object GetValue(string key, string valueName, object defaultValue)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k == null ? defaultValue : k.GetValue(valueName, defaultValue);
        }

        /// <summary>Sets the value, creating the key first when bCreate is set (else only under an existing key).</summary>
        public static void SetValue(string key, string valueName, object value, bool bCreate)
        {
            if (!bCreate && !KeyExists(key))
                return;
            SetValue(key, valueName, value);
        }

        public static void SetValue(string key, string valueName, object value)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
                k.SetValue(valueName, value);
        }
    }
}
