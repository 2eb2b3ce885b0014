// Own code: the compare engine's options (one value per option index, with the defaults the engine reads).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DorleRia.General.SysInterfaces;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl
{
    [Serializable]
    public class CNSPLSettings : ICNSPLSettings
    {
        private readonly Dictionary<PlOptionIdx, object> m_options = new Dictionary<PlOptionIdx, object>();

        /// <summary>Values an option has until it is set: quoting as needed, ";" ends statements, constraints go with their table; other switches are off.</summary>
        private static readonly Dictionary<PlOptionIdx, object> s_defaults = new Dictionary<PlOptionIdx, object>
        {
            { PlOptionIdx.Quoting, QuotingTypeInd.Actual },
            { PlOptionIdx.QuotingType, QuotingTypeInd.Actual },
            { PlOptionIdx.QuotingForScript, QuotingTypeInd.Actual },
            { PlOptionIdx.QuoteName, QuotingTypeInd.Actual },
            { PlOptionIdx.SQLQuotesStyle, QuotingTypeInd.Actual },
            { PlOptionIdx.MainPanel_QuotingType, QuotingTypeInd.Actual },
            { PlOptionIdx.Delimiter, ";" },
            { PlOptionIdx.StatementDelimiter, ";" },
            { PlOptionIdx.MainPanel_StatementDelimiter, ";" },
            { PlOptionIdx.OPT_STATEMENT_TERMINATOR, ";" },
            { PlOptionIdx.Common_TextEncProg, Encoding.UTF8 },
            { PlOptionIdx.SrcDestEncoding, Encoding.UTF8 },
            // A table's constraints belong to it: they count in its comparison, and a table that
            // is dropped and created again gets its unchanged keys and checks back in the script.
            { PlOptionIdx.bolIndexConstraints, true },
            // Data-movement scripts (export, import, load of a recreated table's data) read the LUW utility template:
            // a new template of the DB2 utility library (a part above this core), its files in the temp folder.
            { PlOptionIdx.UtilTemplateSettings, NewUtilTemplate() },
            // Their "replace the table's rows" switch (also named CreatemReplaceTabElements, Option_ReplaceData,
            // IsEmtyTableTarget), read as bool: off (INSERT INTO the recreated table).
            { PlOptionIdx.Subpanel_UDB_DataReplaceRows, false },
        };

        private static object NewUtilTemplate()
        {
            Type type = Type.GetType("Quest.Toad.DB2Utility.UtilTemplateSettings, Quest.Toad.DB2Utility");
            if (type == null) return null;
            object template = Activator.CreateInstance(type);
            type.GetProperty("ExportDataDirectory").SetValue(template, Path.GetTempPath(), null);
            return template;
        }

        public void SetOption(PlOptionIdx index, object value)
        {
            m_options[index] = value;
        }

        public object GetOption(PlOptionIdx index)
        {
            object v;
            if (m_options.TryGetValue(index, out v)) return v;
            return s_defaults.TryGetValue(index, out v) ? v : null;
        }

        /// <summary>An option's switch (off when unset).</summary>
        public bool GetBoolean(PlOptionIdx index)
        {
            object v = GetOption(index);
            return v is bool ? (bool)v : v != null && Convert.ToBoolean(v);
        }

        public bool ContainsOption(PlOptionIdx index)
        {
            return m_options.ContainsKey(index);
        }

        public IEnumerable<PlOptionIdx> GetOptionsIndexes()
        {
            return m_options.Keys.ToList();
        }

        /// <summary>
        /// The options set, in index order (every option applies to each DBMS here); a list kept in the settings (the objects
        /// the wizard migrates, for its project file) is no option of a DBMS.
        /// </summary>
        public SortedList<PlOptionIdx, object> GetOptionsIndexes(DBInd indDB)
        {
            var indexedOptions = new SortedList<PlOptionIdx, object>();
            foreach (var kv in m_options) if (!(kv.Value is System.Collections.IList)) indexedOptions[kv.Key] = kv.Value;
            return indexedOptions;
        }

        /// <summary>The type of an option's value (object when it has none).</summary>
        public Type TypeOfOption(PlOptionIdx index)
        {
            object v = GetOption(index);
            return v == null ? typeof(object) : v.GetType();
        }

        /// <summary>Whether the option matters in that mode (every option is used in each mode here).</summary>
        public bool IsOptionUsedIn(PlOptionIdx index, ManageModeInd mode)
        {
            return true;
        }

        public ICNSPLSettings Clone()
        {
            var c = new CNSPLSettings();
            foreach (var kv in m_options) c.m_options[kv.Key] = kv.Value is ICloneable ? ((ICloneable)kv.Value).Clone() : kv.Value;
            return c;
        }

        public void LogOptions(ICNSPLLogger logger)
        {
            if (logger == null) return;
            foreach (var kv in m_options.OrderBy(k => k.Key.ToString()))
                logger.LogInfo(kv.Key + " = " + kv.Value);
        }

        /// <summary>Logs the options that differ from the old settings (all of them when there are none).</summary>
        public void LogOptions(ILogger logger, DBInd indDB, ICNSPLSettings oldSettings)
        {
            if (logger == null) return;
            foreach (var kv in m_options.OrderBy(k => k.Key.ToString()))
            {
                if (oldSettings != null && Equals(oldSettings.GetOption(kv.Key), kv.Value)) continue;
                logger.Log(kv.Key + " = " + kv.Value);
            }
        }
    }
}
