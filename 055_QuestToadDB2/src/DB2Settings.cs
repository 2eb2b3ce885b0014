/*
 * Holds the DB2 module's user options as a serializable settings object. The options cover
 * debugging, SQL and template generation, Advanced Alter, data unload, recovery scripts, ODBC
 * export and session values. Each option is a private field behind a public property, and the
 * field's initial value usually matches the property's DefaultValue attribute. Folder paths are
 * stored with folder macros inserted and are returned with the macros expanded. The z/OS and LUW
 * sub-settings are read lazily from their own singletons, and the shared instance of this class
 * comes from ModuleSettings.GetInstance.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Quest.Toad.Settings;
using Quest.Toad.Util;
using Quest.Toad.DB2.Settings;
using Quest.Toad.Parser;
using Quest.Toad.Controls;
using Quest.Toad.NativeInterops;
using Quest.Toad.Loading;
using Quest.Toad.Db;
using System.Windows.Forms;
using System.Data;
using Quest.Toad.DB2.Settings.LUW;
using System.Xml.XPath;
using Quest.Toad.VirtualViews;
using Db2 = IBM.Data.DB2;
using Quest.QP5;
using System.Data.Common;
using Quest.Toad.Db.ConnectionProviders;
using Quest.Toad.Trl;
using Quest.Toad.ConnectionExplorer;
using Quest.FastData;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Subroutine;

namespace Quest.Toad.DB2
{
    [Serializable]
	public sealed class DB2Settings : ModuleSettings
	{
		public const string SettingId = "DB2";
        private bool commitAfterDebugExecution = false;
        private bool removeSQLComments = false;
        private bool generateSyncpoints = false;
        private bool omitDefaults = false;
        DefaultTemplateOptions defaultTemplateOption = DefaultTemplateOptions.ObjectType;
        private bool useLoadUtil = false;
        private bool useIxfFormat = false;
        private bool generateRecoveryScript = false;
        private string recoveryPath;
        private string defaultOdbcDriver;

        /// <summary>
        /// Initial value ";" matches the DefaultValue attribute on the property, so a fresh
        /// instance and the declared default agree.
        /// </summary>
        private string statementTerminator = ";";
        [DefaultValue(";")]
        public string StatementTerminator
		{
			get { return statementTerminator; }
			set { statementTerminator = value; }
		}

        /// <summary>
        /// Starts at 300, the same value declared by the DefaultValue attribute below.
        /// </summary>
        private int debuggerTimeout = 300;
        [DefaultValue(300)]
        public int DebuggerTimeout
        {
            get { return debuggerTimeout; }
            set { debuggerTimeout = value; }
        }

        /// <summary>
        /// Starts at 4553, but unlike its neighbours the property carries no DefaultValue
        /// attribute.
        /// </summary>
        private int debuggerPortNumber = 4553;
        public int DebuggerPortNumber
        {
            get { return debuggerPortNumber; }
            set { debuggerPortNumber = value; }
        }

        /// <summary>
        /// The session values start as empty strings rather than null, so the getters return ""
        /// until something assigns them.
        /// </summary>
        private string sessionUser = "";
        public string SessionUser
        {
            get { return sessionUser; }
            set { sessionUser = value; }
        }

        private string isolationLevel = "";
        public string IsolationLevel
        {
            get { return isolationLevel; }
            set { isolationLevel = value; }
        }

        private string lockTimeout = "";
        public string LockTimeout
        {
            get { return lockTimeout; }
            set { lockTimeout = value; }
        }

        /// <summary>
        /// Filled on first read of ZOSSettings and then kept, so later reads return the cached
        /// reference even if DB2SettingsZOS.Instance changes.
        /// </summary>
        DB2SettingsZOS zOSSettings;
        public DB2SettingsZOS ZOSSettings
        {
            get
            {
                // Lazy lookup: the singleton is fetched only when the property is first read.
                if (zOSSettings == null)
                    zOSSettings = DB2SettingsZOS.Instance;
                return zOSSettings;
            }
        }

        /// <summary>
        /// Cached the same way as zOSSettings, from DB2SettingsLUW.Instance on first read.
        /// </summary>
        DB2SettingsLUW luwSettings;
        public DB2SettingsLUW LUWSettings
        {
            get
            {
                if (luwSettings == null)
                    luwSettings = DB2SettingsLUW.Instance;
                return luwSettings;
            }
        }

        // debugger stuff
        [DefaultValue(false)]
        public bool CommitAfterDebugExecution
        {
            get { return commitAfterDebugExecution; }
            set { commitAfterDebugExecution = value; }
        }

        #region SQL

        [DefaultValue(true)]
        public bool OutputPerConnection
        {
            get { return outputPerConnection; }
            set { outputPerConnection = value; }
        }
        /// <summary>
        /// The backing field is declared after its property; its initial true matches
        /// DefaultValue(true).
        /// </summary>
        private bool outputPerConnection = true;

        /// <summary>
        /// Stored in macro form, for example %APPDATADIR%\Templates\DOE; the getter expands it and
        /// the setter converts an expanded path back, so the field always holds the macro form.
        /// </summary>
        private string defaultTemplatesFolder = @"%APPDATADIR%\Templates\DOE";
        public string DefaultTemplatesFolder
        {
            get { return Global.ReplaceFolderMacros(defaultTemplatesFolder); }
            set { defaultTemplatesFolder = Global.InsertFolderMacros(value); }
        }

        private bool useDefaultTemplates = true;
        [DefaultValue(true)]
        public bool UseDefaultTemplates
        {
            get { return useDefaultTemplates; }
            set { useDefaultTemplates = value; }
        }


        [DefaultValue(false)]
        public bool RemoveSQLComments
        {
            get { return removeSQLComments; }
            set { removeSQLComments = value; }
        }

        [DefaultValue(false)]
        public bool GenerateSyncpoints
        {
            get { return generateSyncpoints; }
            set { generateSyncpoints = value; }
        }

        [DefaultValue(false)]
        public bool OmitDefaults
        {
            get { return omitDefaults; }
            set { omitDefaults = value; }
        }

        [DefaultValue(DefaultTemplateOptions.ObjectType)]
        public DefaultTemplateOptions DefaultTemplateOption
        {
            get { return defaultTemplateOption; }
            set { defaultTemplateOption = value; }
        }

        /// <summary>
        /// True, when Advanced Alter should alter table in preserving data mode.
        /// </summary>
        [DefaultValue(true)]
        public bool AdvancedAlterPreserveData
        {
            get { return advancedAlterPreserveData; }
            set { advancedAlterPreserveData = value; }
        }
        /// <summary>
        /// The initial true matches the DefaultValue attribute on AdvancedAlterPreserveData.
        /// </summary>
        private bool advancedAlterPreserveData = true;

        /// <summary>
        /// True, when log of table changes on Recreate should be shown.
        /// </summary>
        [DefaultValue(true)]
        public bool LogTableChangesOnRecreate
        {
            get { return logTableChangesOnRecreate; }
            set { logTableChangesOnRecreate = value; }
        }
        private bool logTableChangesOnRecreate = true;

        /// <summary>
        /// True, when DML statements generation should always run even for tables for which the data cannot be preserved.
        /// </summary>
        [DefaultValue(false)]
        public bool AlwaysGenerateDmlComands { get; set; }

        /// <summary>
        /// Specifies preparation data method
        /// </summary>
        [DefaultValue(PreserveDataMethodEnum.TemporaryTables)]
        public PreserveDataMethodEnum PreserveDataMethod
        {
            get { return preserveDataMethod; }
            set { preserveDataMethod = value; }
        }
        /// <summary>
        /// Initial TemporaryTables matches the DefaultValue attribute on PreserveDataMethod.
        /// </summary>
        private PreserveDataMethodEnum preserveDataMethod = PreserveDataMethodEnum.TemporaryTables;
        #endregion
        #region Data Unload

        [DefaultValue(false)]
        public bool UseLoadUtil
        {
            get { return useLoadUtil; }
            set { useLoadUtil = value; }
        }

        /// <summary>
        /// No DefaultValue attribute is declared here; the field starts false.
        /// </summary>
        public bool UseIxfFormat
        {
            get { return useIxfFormat; }
            set { useIxfFormat = value; }
        }

        [DefaultValue(false)]
        public bool GenerateRecoveryScript
        {
            get { return generateRecoveryScript; }
            set { generateRecoveryScript = value; }
        }

        /// <summary>
        /// Kept in macro form like defaultTemplatesFolder, with expansion on read and macro
        /// insertion on write.
        /// </summary>
        private string defaultRecoveryPath = @"%APPDATADIR%\Recovery Scripts";
        public string DefaultRecoveryPath
        {
            get { return Global.ReplaceFolderMacros(defaultRecoveryPath); }
            set { defaultRecoveryPath = Global.InsertFolderMacros(value); }
        }

        /// <summary>
        /// Unlike DefaultRecoveryPath, the recoveryPath field has no initial value and stays unset
        /// until assigned.
        /// </summary>
        public string RecoveryPath
        {
            get { return Global.ReplaceFolderMacros(recoveryPath); }
            set { recoveryPath = Global.InsertFolderMacros(value); }
        }
        #endregion

        #region ODBC export

        public string DefaultOdbcDriver
        {
            get { return defaultOdbcDriver; }
            set { defaultOdbcDriver = value; }
        }
        #endregion

        /// <summary>
        /// Leaves every option at its field initializer.
        /// </summary>
        public DB2Settings()
		{
		}

        /// <summary>
        /// Field initializers run before the base constructor, so the defaults are already assigned
        /// before the base works with sinfo.
        /// </summary>
        public DB2Settings(SerializationInfo sinfo, StreamingContext sc)
			: base(sinfo, sc)
		{
        }

        /// <summary>
        /// Hides the base Instance and casts the shared object that GetInstance returns for this
        /// type.
        /// </summary>
        public static new DB2Settings Instance => (DB2Settings)ModuleSettings.GetInstance(typeof(DB2Settings));
    }
}
