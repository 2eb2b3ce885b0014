/*
 * Serializable store for Sybase module options, reached through Instance, which casts the object
 * that ModuleSettings.GetInstance returns for this type. It holds the default column type and
 * length used by SybaseConfigControl. It also keeps flags for system keys, system folders and
 * print statements, a table of script settings, and the script delimiter. ScriptDelimiter never
 * returns null, because both its getter and its setter replace null with "go".
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;
using Quest.Toad.Settings;
using Quest.Toad.Settings.Encoding;

namespace Quest.Toad.SAP.Settings {
    /// <summary>
    /// Base settings for SybaseConfigControl component.
    /// </summary>
    [Serializable]
    public sealed class SybaseSettings : ModuleSettings
    {
        #region Constants

        /// <summary>Setting Identifier</summary>
        public const string SettingId = "Sybase";

        #endregion

        #region Fields

        /// <summary>
        /// The field initializers set these starting values; the DefaultValue attributes below only
        /// record the same values as metadata.
        /// </summary>
        private string defColumnDataType = "varchar";
        private int defColumnLength = 20;

        private bool _useSysKeysInformation = false;
        /// <summary>
        /// Starts empty, but the setter accepts any value, including null.
        /// </summary>
        private Hashtable _scriptSettings = new Hashtable();
        private bool _showPrintStatement = false;
        /// <summary>
        /// Null means not set; the ScriptDelimiter getter turns it into "go" the first time it is
        /// read.
        /// </summary>
        private string _scriptDelimiter = null;

        #endregion

        #region Properties

        [DefaultValue("varchar")]
        public string DefaultColumnDataType
        {
            get { return this.defColumnDataType; }
            set { this.defColumnDataType = value; }
        }

        [DefaultValue(20)]
        public int DefaultColumnLength
        {
            get { return this.defColumnLength; }
            set { this.defColumnLength = value; }
        }


        public bool UseSysKeysInformation
        {
            get { return this._useSysKeysInformation; }
            set { this._useSysKeysInformation = value; }
        }

        public Hashtable ScriptSettings
        {
            get { return this._scriptSettings; }
            set { this._scriptSettings = value; }
        }

        /// <summary>
        /// Has no explicit backing field, unlike the other flags; it starts false.
        /// </summary>
        public bool UseSystemFolders { get; set; }

        public bool ShowPrintStatement
        {
            get { return this._showPrintStatement; }
            set { this._showPrintStatement = value;  }
        }

        /// <summary>
        /// Script delimiter for SybaseASE database
        /// </summary>
        [DefaultValue("go")]
        public string ScriptDelimiter
        {
            // Fills in "go" lazily, so a new instance whose field is still null returns "go".
            get {
                if (this._scriptDelimiter == null)
                {
                    this._scriptDelimiter = "go";
                }
                return this._scriptDelimiter;
            }
            set
            {
                // Only null is replaced; an empty string is stored and returned as it is.
                if (value == null)
                {
                    this._scriptDelimiter = "go";
                }
                else
                {
                    this._scriptDelimiter = value;
                }
            }
        }

        /// <summary>
        /// Gets the singleton instance of the module settings.
        /// </summary>
        public static SybaseSettings Instance
        {
            get
            {
                // The explicit cast throws if the shared instance kept for this type is not a
                // SybaseSettings.
                return (SybaseSettings)ModuleSettings.GetInstance(typeof(SybaseSettings));
            }
        }

        #endregion

        #region ~Constructor(s)

        public SybaseSettings()
            : base()
        {
            // Nop
        }

        /// <summary>
        /// Serialization constructor; restoring state is left entirely to the base constructor.
        /// </summary>
        public SybaseSettings(SerializationInfo sinfo, StreamingContext sc)
            : base(sinfo, sc)
        {
            // Nop
        }

        #endregion

    }

}
