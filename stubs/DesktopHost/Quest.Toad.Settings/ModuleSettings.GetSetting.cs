// Stand-in for the desktop application host framework (not in the repository): the host's option lookup by module and name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Quest.Toad.Settings
{
    public partial class ModuleSettings
    {
        private static readonly Dictionary<string, ModuleSettings> _modules = new Dictionary<string, ModuleSettings>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            // the host's option defaults for what the plug-ins read before any options page is saved
            { "|QuoteIdentifiers", false },
            { "DB2|AdvancedAlterPreserveData", false },
            { "DB2|GenerateSyncpoints", false },
            { "DB2|StatementTerminator", ";" },
            { "DB2LUW|RunstatsSettings.IncKeyCols", false },
            { "DB2LUW|RunstatsSettings.IncDistr", false },
            { "DB2LUW|RunstatsSettings.IncIx", false },
            { "DB2LUW|RunstatsSettings.IncIxDtld", false },
            { "DB2LUW|RunstatsSettings.ShrLevel", 0 },
            { "DB2ZOS|ReorgSettingsZOS.EnableCopyB4Reorg", false },
            { "DB2ZOS|ReorgSettingsZOS.ValidatePages", false },
            { "DB2ZOS|ReorgSettingsZOS.DoCopyLclPrimary", false },
            { "DB2ZOS|ReorgSettingsZOS.DoCopyLclSecondary", false },
            { "DB2ZOS|ReorgSettingsZOS.DoCopyRmtPrimary", false },
            { "DB2ZOS|ReorgSettingsZOS.DoCopyRmtSecondary", false },
        };

        /// <summary>Makes a module's options object the one GetSetting reads for that module.</summary>
        public static void RegisterModule(string module, ModuleSettings settings)
        {
            lock (_modules) _modules[module ?? string.Empty] = settings;
        }

        public static void SetSetting(string module, string name, object value)
        {
            lock (_values) _values[(module ?? string.Empty) + "|" + name] = value;
        }

        /// <summary>Reads an option ("Group.Name" walks properties) from the module's options object, else the stored value.</summary>
        public static object GetSetting(string module, string name)
        {
            ModuleSettings settings;
            lock (_modules) _modules.TryGetValue(module ?? string.Empty, out settings);
            if (settings != null)
            {
                object current = settings;
                foreach (string part in name.Split('.'))
                {
                    PropertyInfo pi = current == null ? null : current.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
                    if (pi == null) { current = null; break; }
                    current = pi.GetValue(current, null);
                }
                if (current != null)
                    return current;
            }
            object value;
            lock (_values) _values.TryGetValue((module ?? string.Empty) + "|" + name, out value);
            return value;
        }
    }
}
