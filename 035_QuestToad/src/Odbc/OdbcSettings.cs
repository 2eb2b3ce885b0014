/*
 * Holds ODBC module settings, reached through the shared ModuleSettings instance registry and
 * serialisable through the standard serialisation constructor. Its single option controls whether
 * debug statements go to the output window and is off by default.
 */
using System;
using Quest.Toad.Util;
using Quest.Toad.Settings;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace Quest.Toad.Odbc
{
    [Serializable()]
    public sealed class OdbcSettings : ModuleSettings
    {
        public const string SettingId = "Odbc";

        public OdbcSettings() : base()
        {
        }

        public OdbcSettings(SerializationInfo sinfo, StreamingContext sc)
            : base(sinfo, sc)
        {
        }

        public static new OdbcSettings Instance
       {
           get { return (OdbcSettings)ModuleSettings.GetInstance(typeof(OdbcSettings)); }
       }

		[DefaultValue(false)]
		public bool SendDebugStatementsToOutputWindow { get; set; }
    }
}
