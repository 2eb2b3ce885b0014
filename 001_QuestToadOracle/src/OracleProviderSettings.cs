/*
 * Serializable module settings stored under the id 'OracleProvider', holding the name of the
 * default ODBC driver and whether that driver is 64-bit.
 */
using System;
using System.Runtime.Serialization;

using Quest.Toad.Settings;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle
{
    [Serializable]
    public sealed class OracleProviderSettings: ModuleSettings
    {
        public const string SettingId = "OracleProvider";

        private string defaultOdbcDriver;
        private bool isDefaultODBC64Bit;

        public string DefaultOdbcDriver
        {
            get
            {
                return defaultOdbcDriver;
            }
            set
            {
                defaultOdbcDriver = value;
            }
        }

        public bool IsDefaultODBC64Bit
        {
            get
            {
                return isDefaultODBC64Bit;
            }
            set
            {
                isDefaultODBC64Bit = value;
            }
        }

        public OracleProviderSettings()
        {
        }

        /// <summary>
        /// Deserialization constructor that hands the serialization data to ModuleSettings; this
        /// class reads nothing itself.
        /// </summary>
        public OracleProviderSettings(SerializationInfo sinfo, StreamingContext sc)
            : base(sinfo, sc)
        {
        }

        /// <summary>
        /// Hides the base Instance with a typed version that casts the object GetInstance returns
        /// for this type.
        /// </summary>
        public static new OracleProviderSettings Instance
        {
            get
            {
                return (OracleProviderSettings)GetInstance(typeof(OracleProviderSettings));
            }
        }
    }
}
