// Own code: the DDL scripter's option values (unset switches are off; the statement terminator is ";").
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;

namespace DorleRia.Schema.Common.Pl.Scripter
{
    /// <summary>
    /// Keeps the scripter's own options, indexed by ScripterOptionInd, in a dictionary of its own.
    /// They are separate from the PlOptionIdx options of the settings it derives from.
    /// </summary>
    [Serializable]
    public class ScripterPlSettings : CNSPLSettings, IScripterPlSettings
    {
        /// <summary>
        /// Holds only the options set through SetOption; GetOption supplies defaults for all the
        /// others.
        /// </summary>
        private readonly Dictionary<ScripterOptionInd, object> m_scripterOptions = new Dictionary<ScripterOptionInd, object>();

        public ScripterPlSettings()
        {
        }

        /// <summary>The model's own settings the scripter was made for.</summary>
        public ICNSPLSettings BasePlSettings { get; set; }

        public void SetOption(ScripterOptionInd index, object value)
        {
            // Overwrites any earlier value. There is no removal, so once an option is set it never
            // falls back to its default again.
            m_scripterOptions[index] = value;
        }

        /// <summary>The option's value; an unset switch reads as false, an unset terminator as ";".</summary>
        public object GetOption(ScripterOptionInd index)
        {
            object v;
            // A stored value wins over the default, even when that stored value is null.
            if (m_scripterOptions.TryGetValue(index, out v)) return v;
            switch (index)
            {
                case ScripterOptionInd.StatementDelimiter:
                case ScripterOptionInd.StatementTerminator:
                case ScripterOptionInd.STATEMENT_TERMINATOR_:
                case ScripterOptionInd.Terminator:
                case ScripterOptionInd.TERMINATOR_CHAR:
                case ScripterOptionInd.TerminationString:
                case ScripterOptionInd.OPT_TERMINATOR:
                    return ";";
                case ScripterOptionInd.QUOTING_TYPE_:
                    return QuotingTypeInd.Actual;
                case ScripterOptionInd.DEFAULT_SCHEMA:
                case ScripterOptionInd.DEFAULT_PATH:
                case ScripterOptionInd.DEFAULT_QUALIFIER:
                case ScripterOptionInd.RecoverPath:
                case ScripterOptionInd.ScriptRecoverysFolder:
                    // Schema, path and folder options have no default value.
                    return null;
            }
            // Every other unset option, including any not named above, reads as false.
            return false;
        }

        public bool GetBoolean(ScripterOptionInd index)
        {
            object v = GetOption(index);
            // Only a stored true gives true. A terminator string or a null value reads as false.
            return v is bool && (bool)v;
        }
    }
}
