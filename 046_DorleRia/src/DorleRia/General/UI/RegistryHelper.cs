// Own code: opens the compare tool's keys in the current user's registry and writes a key to a .reg file.
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace DorleRia.General.Sys
{
    public static class RegistryHelper
    {
        public static RegistryKey OpenKey(string key)
        {
            return Registry.CurrentUser.OpenSubKey(key);
        }
    }

    public static class RegistryExporter
    {
        /// <summary>Writes the key, its values and its subkeys in the registry editor's text format.</summary>
        public static void ExportFile(RegistryKey key, string file)
        {
            StringBuilder sb = new StringBuilder("Windows Registry Editor Version 5.00\r\n");
            if (key != null)
                Write(key, sb);
            File.WriteAllText(file, sb.ToString(), Encoding.Unicode);
        }

        private static void Write(RegistryKey key, StringBuilder sb)
        {
            sb.Append("\r\n[").Append(key.Name).Append("]\r\n");
            foreach (string name in key.GetValueNames())
            {
                object value = key.GetValue(name);
                string label = string.IsNullOrEmpty(name) ? "@" : "\"" + name.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
                if (value is int)
                    sb.Append(label).Append("=dword:").Append(((int)value).ToString("x8")).Append("\r\n");
                else
                    sb.Append(label).Append("=\"").Append(System.Convert.ToString(value).Replace("\\", "\\\\").Replace("\"", "\\\"")).Append("\"\r\n");
            }
            foreach (string sub in key.GetSubKeyNames())
                using (RegistryKey child = key.OpenSubKey(sub))
                    if (child != null)
                        Write(child, sb);
        }
    }
}
