// Own code: the engine's resource string lookup (the key itself when a string is missing).
using System;
using System.Reflection;
using System.Resources;

namespace DorleRia.General.Sys
{
    /// <summary>Strings of an assembly's resource file.</summary>
    public class ResourceHelper
    {
        private readonly ResourceManager m_manager;
        public ResourceHelper(Assembly assembly, string baseName)
        {
            if (baseName != null && baseName.EndsWith(".resources", StringComparison.Ordinal))
                baseName = baseName.Substring(0, baseName.Length - ".resources".Length);
            m_manager = new ResourceManager(baseName, assembly);
        }
        public string GetString(string key) { try { return m_manager.GetString(key) ?? key; } catch (MissingManifestResourceException) { return key; } }
        /// <summary>The string for the key (the key itself when missing), formatted with args when given.</summary>
        public string GetResString(string key, params object[] args)
        {
            string s = GetString(key);
            return args == null || args.Length == 0 ? s : string.Format(s, args);
        }
    }
}
