// Own code: the engine's resource string lookup (the key itself when a string is missing; a type's name by any of its names).
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using DorleRia.Schema.Common.PlInterfaces;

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
        public string GetString(string key) { try { return m_manager.GetString(key) ?? OtherTypeName(key) ?? key; } catch (MissingManifestResourceException) { return key; } }

        /// <summary>
        /// A type's name ("SQLObject_" plus a name of the enum) without a string of its own: the string of another name the
        /// enum gives the same type (a type's name is whichever of its names the runtime picks).
        /// </summary>
        private string OtherTypeName(string key)
        {
            const string prefix = "SQLObject_";
            string name = key.StartsWith(prefix, StringComparison.Ordinal) ? key.Substring(prefix.Length) : null;
            if (name == null || !Enum.IsDefined(typeof(SQLObject), name)) return null;
            object type = Enum.Parse(typeof(SQLObject), name);
            return Enum.GetNames(typeof(SQLObject)).Where(n => Enum.Parse(typeof(SQLObject), n).Equals(type))
                .Select(n => m_manager.GetString(prefix + n)).FirstOrDefault(s => s != null);
        }

        /// <summary>The string for the key (the key itself when missing), formatted with args when given.</summary>
        public string GetResString(string key, params object[] args)
        {
            string s = GetString(key);
            return args == null || args.Length == 0 ? s : string.Format(s, args);
        }
    }
}
