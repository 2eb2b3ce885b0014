using Quest.Toad.Db;
using Quest.Toad.SqlServer.Doe.Common.Enums;

namespace Quest.Toad.SqlServer.Doe.Base
{
    /// <summary>
    /// What a generated script includes: dependent types, rules and defaults, their bindings,
    /// extended properties, and how passwords and the format are written.
    /// </summary>
    public class ScriptOptions
    {
        public ScriptOptions()
        {
            ExtendedPropertiesEnabled = true;
            BindingsEnabled = true;
            ScriptFormatType = EnumScriptFormatTypes.Default;
        }

        public bool ScriptUddtsEnabled { get; set; }
        public bool ScriptRulesEnabled { get; set; }
        public bool ScriptDefaultsEnabled { get; set; }
        public bool BindingsEnabled { get; set; }
        public bool ExtendedPropertiesEnabled { get; set; }
        /// <summary>Passwords are written as given (true) or as a placeholder / hash (false).</summary>
        public bool ShowPasswordOpenly { get; set; }
        /// <summary>The script is for the object's Script tab (no execution settings around it).</summary>
        public bool ScriptForScriptPage { get; set; }
        public EnumScriptFormatTypes ScriptFormatType { get; set; }

        public ScriptOptions Clone()
        {
            return (ScriptOptions)MemberwiseClone();
        }

        /// <summary>The options for the text the Reverse engineering reads: object only, script-page form.</summary>
        public static ScriptOptions GetScriptOptionsForRecreateSource(IConnection connection = null)
        {
            return new ScriptOptions { ScriptForScriptPage = true, ShowPasswordOpenly = false };
        }
    }
}
