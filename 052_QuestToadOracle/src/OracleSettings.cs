/*
 * Holds the Oracle module's user settings as plain fields with defaults, exposed through
 * properties, and keeps a new-connection SQL script available on disk. Both constructors run the
 * field initializers first, so a deserialized instance starts from the same defaults before
 * ModuleSettings.CustomDeserializer overwrites them. The script getter copies the bundled template
 * to the configured path whenever that path is missing. Instance returns the shared object through
 * ModuleSettings.GetInstance.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using Quest.Toad.Settings;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle
{
	[Serializable]
	public sealed class OracleSettings : ModuleSettings
	{
		public const string SettingId = "Oracle";
		
		/// <summary>
		/// Relative to Global.ApplicationDirectory, and combined with it into both script paths
		/// below.
		/// </summary>
		const string relativePathForNewConnScript = "Templates\\Scripts\\InitialOracle.Sql";

		#region Data Members
		
		string newConnectionScript = Path.Combine(Global.ApplicationDirectory, relativePathForNewConnScript);
		/// <summary>
		/// Source of the copy in CheckNewConnectionScript; NewConnectionScript can be changed, but
		/// this path cannot.
		/// </summary>
		string newConnectionScriptBinPath = Path.Combine(Global.ApplicationDirectory, relativePathForNewConnScript);

		bool newConnectionScriptEnabled = false;

		string defColumnDataType = "VARCHAR2";
		int defColumnLength = 30;

		bool allowNoInfoDebug = false;
		bool showSystemObjects = false;
		bool formatOptionSql = true;
		bool navigatorCollapsed = false;

		string sqlPlusCommand = Global.ApplicationDirectory + "\\QSR\\qsr.exe";

		/// <summary>
		/// The {0} placeholder sits inside quotes, so a substituted value containing spaces stays
		/// one argument.
		/// </summary>
		string sqlPlusCommandParameters = "%username%/%password%@%hostname% @\"{0}\"";
		string sqlPlusCommandCaption = "Quest Script Runner";

		int navigatorWidth = 225;
		int queryFetchSize = 2000;
		#endregion

		#region Constructor(s)
		public OracleSettings()
		{
			PopulateScriptSettings();
			CheckNewConnectionScript();
		}

		/// <summary>
		/// Copies only when the bundled file exists and the configured file does not. Both paths
		/// start out equal, so a copy happens only after NewConnectionScript is set elsewhere.
		/// Creates the target directory first, because File.Copy fails if it is missing.
		/// </summary>
		void CheckNewConnectionScript()
		{
			if (File.Exists(newConnectionScriptBinPath))
			{
				if (!Directory.Exists(Path.GetDirectoryName(newConnectionScript)))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(newConnectionScript));
				}

				if (!File.Exists(newConnectionScript))
				{
					File.Copy(newConnectionScriptBinPath, newConnectionScript);
				}
			}
		}

		/// <summary>
		/// Serialization constructor; it does not call CheckNewConnectionScript, so the
		/// NewConnectionScript getter does that on first read.
		/// </summary>
		public OracleSettings(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}
		#endregion

		public static OracleSettings Instance
		{
			get => (OracleSettings)GetInstance(typeof(OracleSettings));
		}

		#region Public Properties
		[DefaultValue(false)]
		public bool NewConnectionScriptEnabled
		{
			get { return newConnectionScriptEnabled; }
			set { newConnectionScriptEnabled = value; }
		}
		
		/// <summary>
		/// Has no DefaultValue attribute because its default is built from the application
		/// directory at run time.
		/// </summary>
		public String NewConnectionScript
		{
			get
			{
				// Runs on every read, so a deleted script is restored before its path is returned.
				CheckNewConnectionScript();
				return newConnectionScript;
			}
			set { newConnectionScript = value; }
		}

		/// <summary>
		/// Has no DefaultValue attribute for the same reason as NewConnectionScript.
		/// </summary>
		public string SqlPlusCommand
		{
			get
			{
				return sqlPlusCommand;
			}
			set { sqlPlusCommand = value; }
		}

		[DefaultValue(@"%username%/%password%@%hostname% @""{0}""")]
		public string SqlPlusCommandParameters
		{
			get
			{
				return sqlPlusCommandParameters;
			}
			set { sqlPlusCommandParameters = value; }
		}

		[DefaultValue("Quest Script Runner")]
		public string SqlPlusCommandCaption
		{
			get
			{
				return sqlPlusCommandCaption;
			}
			set { sqlPlusCommandCaption = value; }
		}


		[DefaultValue(false)]
		public bool ShowSystemObjects
		{
			get { return showSystemObjects; }
			set { showSystemObjects = value; }
		}

		[DefaultValue("VARCHAR2")]
		public string DefaultColumnDataType
		{
			get { return defColumnDataType; }
			set { defColumnDataType = value; }
		}

		[DefaultValue(30)]
		public int DefaultColumnLength
		{
			get { return defColumnLength; }
			set { defColumnLength = value; }
		}

		[DefaultValue(false)]
		public bool AllowNoInfoDebug
		{
			get { return allowNoInfoDebug; }
			set { allowNoInfoDebug = value; }
		}

		[DefaultValue(true)]
		public bool FormatOptionSQl
		{
			get { return formatOptionSql; }
			set { formatOptionSql = value; }
		}

		[DefaultValue(false)]
		public bool NavigatorCollapsed
		{
			get { return navigatorCollapsed; }
			set { navigatorCollapsed = value; }
		}

		[DefaultValue(225)]
		public int NavigatorWidth
		{
			get { return navigatorWidth; }
			set { navigatorWidth = value; }
		}

		[DefaultValue(2000)]
		public int QueryFetchSize
		{
			get { return queryFetchSize; }
			set { queryFetchSize = value; }
		}
		#endregion

		#region Private Methods
		static void PopulateScriptSettings()
		{
		}
		#endregion
	}
}
