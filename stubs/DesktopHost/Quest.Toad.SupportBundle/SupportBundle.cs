// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Win32;
using System.Text;

namespace Quest.Toad.SupportBundle
{
    /// <summary>The support bundle: facts about the installation a user sends with a problem report.</summary>
    public static partial class SupportBundle
    {
        /// <summary>The values under a registry key, one "name = value" a line, sub-keys indented (empty for a missing key).</summary>
        public static string GetRegistryInfo(RegistryKey key)
        {
            var sb = new StringBuilder();
            if (key != null) Append(sb, key, string.Empty);
            return sb.ToString();
        }

        private static void Append(StringBuilder sb, RegistryKey key, string indent)
        {
            sb.AppendLine(indent + key.Name);
            foreach (string name in key.GetValueNames())
                sb.AppendLine(indent + "  " + name + " = " + key.GetValue(name));
            foreach (string sub in key.GetSubKeyNames())
                using (RegistryKey child = key.OpenSubKey(sub))
                    if (child != null) Append(sb, child, indent + "  ");
        }
    }
}
