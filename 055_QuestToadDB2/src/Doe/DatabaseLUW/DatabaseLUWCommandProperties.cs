/*
 * Holds the settings for one DB2 LUW database or instance command (activate, deactivate, quiesce,
 * unquiesce, backup, restore, roll forward) and turns them into script text. The command kind, set
 * through the constructor or Command, decides which General properties PropertyFilter passes and
 * which clauses GetScript builds. GetScript starts from GetCommand's verb and object name, then
 * adds credential, access, timing and option clauses; backup, restore and roll forward also read
 * BackupOptions, RestoreOptions and RollForwardOptions, which must be assigned first. Its
 * hidePassword flag chooses between a display form (masked password, CONNECT or ATTACH lead-in,
 * line-broken clauses, closing terminator) and a runnable form with the decrypted password. The
 * result is a list of commands, each tagged with a DB2CLPServer.Required value, which is split per
 * partition for restores and for backups on instances older than V97.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.DB2.Doe.DatabaseLUW.ReorgCommand;
using Quest.Toad.DB2.Utilities.Backup;
using Quest.Toad.DB2.Utilities.RollForward;
using Quest.Toad.DB2.Utilities.Restore;
using Quest.Toad.DB2.Doe;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Connections;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2Wrapper;
using Encryption = Quest.Toad.Util.Encryption;

namespace Quest.Toad.DB2.Doe.DatabaseLUW
{
    #region Database LUW Command Properties

    /// <summary>
    /// Summary description for DatabaseLUWCommandProperties.
    /// </summary>
    public sealed class DatabaseLUWCommandProperties : GlobalizedObject
    {
	    /// <summary>
	    /// The kind of command built; GetCommand maps each member to its verb, and GetScript and
	    /// PropertyFilter branch on it.
	    /// </summary>
	    public enum CommandTypeEnum
	    {
		    /// <summary>
		    /// ACTIVATE DB
		    /// </summary>
		    ActivateDB,
		    /// <summary>
		    /// DEACTIVATE DB
		    /// </summary>
		    DeactivateDB,
		    /// <summary>
		    /// QUIESCE DATABASE
		    /// </summary>
		    QuiesceDB,
		    /// <summary>
		    /// UNQUIESCE DATABASE
		    /// </summary>
		    UnquiesceDB,
		    /// <summary>
		    /// QUIESCE INSTANCE
		    /// </summary>
		    QuiesceInstance,
		    /// <summary>
		    /// UNQUIESCE INSTANCE
		    /// </summary>
		    UnquiesceInstance,
            /// <summary>
            /// BACKUP DATABASE
            /// </summary>
            BackupDB,
            /// <summary>
            /// RESTORE DATABASE
            /// </summary>
            RestoreDB,
            /// <summary>
            /// ROLLFORWARD DATABASE
            /// </summary>
            RollForwardDB
	    }

        /// <summary>
        /// Options for BackupDB; GetBackupOptions and the partition step in GetScript dereference
        /// it, so it must be set before a backup script is built.
        /// </summary>
        public BackupCmdProps backupProps;
        /// <summary>
        /// Required for RestoreDB, whose branch in GetScript reads RestoreType, options and
        /// partitions from it.
        /// </summary>
        private RestoreCmdProps restoreProps;
        /// <summary>
        /// Required for RollForwardDB, and for RestoreDB when the restore options ask for a roll
        /// forward.
        /// </summary>
        private RollForwardCmdProps rollforwardProps;


        /// <summary>
        /// Written in place of the password whenever hidePassword is true, so the shown length
        /// never reveals the real one.
        /// </summary>
        const string passwordString  = "********";
        private static readonly string strNL = Environment.NewLine;
        /// <summary>
        /// Two-space indent placed before clause lines in GetBackupOptions.
        /// </summary>
        private static string Indent2 = "  ";
        /// <summary>
        /// Appended as the last line of every backup options block.
        /// </summary>
        private static string Prompting = "WITHOUT PROMPTING";
        /// <summary>
        /// Start of the per-partition lead-in; GetScript appends the partition number and the
        /// statement terminator.
        /// </summary>
        private static string SetClient = "SET CLIENT CONNECT_DBPARTITIONNUM ";
        /// <summary>
        /// Drives the verb in GetCommand, the clause choice in GetScript and the visibility rules
        /// in PropertyFilter.
        /// </summary>
        CommandTypeEnum m_command;
	    [Browsable(false)]
	    public CommandTypeEnum Command
	    {
		    get 
		    {
			    return m_command;
		    }
		    set 
		    {
                m_command = value;
		    }
	    }

	    /// <summary>
	    /// Database or instance name; every time it goes into the script it is passed through
	    /// RealObjectName and SingleQuote.
	    /// </summary>
	    string m_name;
	    [Browsable(false)]
	    public string Name
	    {
		    get 
		    {
			    return m_name;
		    }
		    set 
		    {
                m_name = value;
		    }
	    }

        /// <summary>
        /// When null or empty, no USER clause is written anywhere and the password is ignored, even
        /// if one is stored.
        /// </summary>
        string m_userID;
	    [Browsable(false)]
	    public string UserID
	    {
		    get 
		    {
			    return m_userID;
		    }
		    set 
		    {
                m_userID = value;

		    }
	    }

        /// <summary>
        /// Holds only the encrypted form; GetScript tests this encrypted value for emptiness and
        /// decrypts it only for the unmasked script.
        /// </summary>
        string m_password;
	    [Browsable(false)]
	    public string Password
	    {
		    get 
		    {
			    // Decrypts on every read, so the caller gets back the plain text that was
			    // assigned.
			    return Encryption.Decrypt(m_password);
		    }
		    set 
		    {
                // Encrypts at assignment; nothing else in this class writes m_password.
                m_password = Encryption.Encrypt(value);
		    }
	    }

        [Browsable(false)]
        public BackupCmdProps BackupOptions
        {
            get 
            {
                return backupProps;
            }
            set 
            {
                backupProps = value;
            }
	    }

        [Browsable(false)]
        public RollForwardCmdProps RollForwardOptions
        {
            get 
            {
                return rollforwardProps;
            }
            set 
            {
                rollforwardProps = value;
            }
	    }

        [Browsable(false)]
        public RestoreCmdProps RestoreOptions
        {
            get 
            {
                return restoreProps;
            }
            set 
            {
                restoreProps = value;
            }
	    }

		/// <summary>
		/// Chooses DEFER over IMMEDIATE for quiesce commands and, through PropertyFilter, decides
		/// whether Timeout is offered.
		/// </summary>
		bool m_deferred;
		/// <summary>
		/// Deferred and AllowAccess are the two properties marked PropertyChange(true), and they
		/// are the values PropertyFilter reads to show Timeout, User and Group.
		/// </summary>
		[GlobalizedCategory("\tGeneral")]
		[GlobalizedName("Deferred"), GlobalizedDescription("Keyword: DEFER")]
		[PropertyChange(true)]
		[PropertyOrder(1)]
		public bool Deferred
		{
			get 
			{
				return m_deferred;
			}
			set 
			{
				m_deferred = value;
			}
	    }

		/// <summary>
		/// Null is shown as Default and writes no timeout clause; a value is used only when
		/// Deferred is set, e.g. 30 gives "DEFER WITH TIMEOUT 30".
		/// </summary>
		int? m_deferredTimeout;
		[GlobalizedCategory("\tGeneral")]
		[GlobalizedName("Timeout"), GlobalizedDescription("Keyword: WITH TIMEOUT"), GlobalizedNullAs("Default")]
		[PropertyOrder(2)]
		public int? Timeout
		{
			get 
			{
				return m_deferredTimeout;
			}
			set 
			{
				m_deferredTimeout = value;
			}
	    }

		/// <summary>
		/// Adds FORCE CONNECTIONS, but only to QuiesceDB and QuiesceInstance scripts.
		/// </summary>
		bool m_force;
		[GlobalizedCategory("\tGeneral")]
		[GlobalizedName("Force connections"), GlobalizedDescription("Keyword: FORCE CONNECTIONS")]
		[PropertyOrder(3)]
		public bool Force
		{
			get 
			{
				return m_force;
			}
			set 
			{
                m_force = value;
			}
	    }
		/// <summary>
		/// Only User and Group produce a clause in GetScript, and only for quiesce commands; any
		/// other value adds nothing.
		/// </summary>
		AllowAccessEnum m_access;

	    [GlobalizedCategory("\tGeneral")]
	    [GlobalizedName("Allow access to"), GlobalizedDescription("Keyword: USER/GROUP")]
		[PropertyChange(true)]
		[PropertyOrder(4)]
        public AllowAccessEnum AllowAccess
		{
			get 
			{
				return m_access;
			}
			set 
			{
				m_access = value;
			}
	    }

		/// <summary>
		/// Used only when AllowAccess is User and the value is non-empty; m_group follows the same
		/// rule for Group.
		/// </summary>
		string m_user;
		[GlobalizedCategory("\tGeneral")]
		[GlobalizedName("User"), GlobalizedDescription("Keyword: USER")]
		[PropertyOrder(5)]
		public string User
		{
			get 
			{
				return m_user;
			}
			set 
			{
				m_user = value;
			}
	    }

		string m_group;
		[GlobalizedCategory("\tGeneral")]
		[GlobalizedName("Group"), GlobalizedDescription("Keyword: GROUP")]
		[PropertyOrder(6)]
		public string Group
		{
			get 
			{
				return m_group;
			}
			set 
			{
				m_group = value;
			}
	    }

	    /// <summary>
	    /// Leaves m_command at its default value, ActivateDB, the first enum member.
	    /// </summary>
	    public DatabaseLUWCommandProperties()
	    {
	    }

        public DatabaseLUWCommandProperties(CommandTypeEnum command)
        {
            m_command = command;
        }


        /// <summary>
        /// Answers per property name; any name not listed passes. AllowAccess passes only for
        /// QuiesceInstance, while Deferred and Force pass for both quiesce commands. Timeout, User
        /// and Group depend only on Deferred and AllowAccess, not on the command. For example,
        /// QuiesceInstance with Deferred set and access Group passes AllowAccess, Deferred, Force,
        /// Timeout and Group, but not User.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor property)
        {
            switch (property.Name)
            {
                case "AllowAccess":
                    return m_command == CommandTypeEnum.QuiesceInstance;
                case "Deferred":
                case "Force":
                    return m_command == CommandTypeEnum.QuiesceDB ||
                        m_command == CommandTypeEnum.QuiesceInstance;
                case "Timeout":
                    return m_deferred;
                case "User":
                    return m_access == AllowAccessEnum.User;
                case "Group":
                    return m_access == AllowAccessEnum.Group;
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Concatenates the text of every command from the masked script, so the string never
        /// contains the real password.
        /// </summary>
        public override string ToString()
        {
            string sSQL = String.Empty;

            foreach (DatabaseLUWCommandForm.DatabaseLUWCommand cmd in this.GetScript(true))
            {
                sSQL += cmd.Command;
            }
            return sSQL;
        }

        /// <summary>
        /// Builds the command list in order: an optional CONNECT or ATTACH command, then the main
        /// command or its per-partition copies. With hidePassword true the text is meant for
        /// display: the password is masked, clauses go on indented lines and a terminator is
        /// ensured. With false, the password is decrypted, clauses are joined by spaces and no
        /// lead-in is added.
        /// </summary>
        public List<DatabaseLUWCommandForm.DatabaseLUWCommand> GetScript(bool hidePassword)
        {
            List<DatabaseLUWCommandForm.DatabaseLUWCommand> cmds = new List<DatabaseLUWCommandForm.DatabaseLUWCommand>();

            // Stays None unless a quiesce or unquiesce branch, or the no-partition fallback, sets
            // it.
            DB2CLPServer.Required dbName = DB2CLPServer.Required.None;
            string sSQL = String.Empty;

           // The terminator comes from the shared settings instance, so every statement built here
           // follows the user's choice.
           string stateTerminator = DB2Settings.Instance.StatementTerminator;

            if (hidePassword)
            {
                // Print connection statement only once, not for every partition
                if (m_command == CommandTypeEnum.QuiesceDB || m_command == CommandTypeEnum.UnquiesceDB)
                {
                    sSQL += "CONNECT TO " + DB2TrlParser.SingleQuote(TrlUtil.RealObjectName(m_name));
                    if (!String.IsNullOrEmpty(m_userID))
                    {
                        sSQL += " USER " + m_userID;

                        if (!String.IsNullOrEmpty(m_password))
                        {
                            sSQL += " USING " + passwordString;
                        }
                    }
                    sSQL += stateTerminator + strNL + strNL;
                }
                else if (m_command == CommandTypeEnum.QuiesceInstance || m_command == CommandTypeEnum.UnquiesceInstance)
                {
                    sSQL += "ATTACH TO " + DB2TrlParser.SingleQuote(TrlUtil.RealObjectName(m_name));
                    if (!String.IsNullOrEmpty(m_userID))
                    {
                        sSQL += " USER " + m_userID;

                        if (!String.IsNullOrEmpty(m_password))
                        {
                            sSQL += " USING " + passwordString;
                        }
                    }
                    sSQL += stateTerminator + strNL + strNL;
                }

                // Adds the lead-in as its own command with Required.None, and only when one of the
                // two branches above produced text.
                if (sSQL != null && sSQL != string.Empty)
                {
                    cmds.Add(new DatabaseLUWCommandForm.DatabaseLUWCommand(DB2CLPServer.Required.None, sSQL));
                }
            }

            // sSQL now holds only the verb and, for most commands, the quoted name; every clause
            // below is appended to it.
            sSQL = this.GetCommand();

            // The display form puts each clause on a new line indented by two spaces; the runnable
            // form joins clauses with one space.
            string itemSep = hidePassword ? strNL + "  " : " ";

            // USER / GROUP
            if (m_command == CommandTypeEnum.QuiesceDB ||
                m_command == CommandTypeEnum.QuiesceInstance )
            {
                // Comes before the timing clauses, so a quiesce reads verb, USER or GROUP,
                // IMMEDIATE or DEFER, then FORCE CONNECTIONS.
                switch (m_access)
                {
                    case AllowAccessEnum.User:
                        if (!String.IsNullOrEmpty(m_user))
                        {
                            sSQL += itemSep + "USER " + DB2TrlParser.SingleQuote(TrlUtil.RealObjectName(m_user));
                        }
                        break;
                    case AllowAccessEnum.Group:
                        if (!String.IsNullOrEmpty(m_group))
                        {
                            sSQL += itemSep + "GROUP " + DB2TrlParser.SingleQuote(TrlUtil.RealObjectName(m_group));
                        }
                        break;
                    default:
                        break;
                }
            }

            switch (m_command)
            {
                case CommandTypeEnum.ActivateDB:
                case CommandTypeEnum.DeactivateDB:
                    // For ACTIVATE and DEACTIVATE the password is appended as it is, while the
                    // restore, backup and roll forward branches wrap it with SingleQuote.
                    if (!String.IsNullOrEmpty(m_userID))
                    {
                        sSQL += itemSep + "USER " + m_userID;

                        if (!String.IsNullOrEmpty(m_password))
                        {
                            sSQL += " USING ";

                            if (hidePassword)
                            {
                                sSQL += passwordString;
                            }
                            else
                            {
                                sSQL += Quest.Toad.Util.Encryption.Decrypt(m_password);
                            }
                        }
                    }
                    break;
                case CommandTypeEnum.RestoreDB:
                    // CONTINUE and ABORT restores get no credentials and no chained roll forward,
                    // only the text from GetRestoreOptions.
                    if (restoreProps.RestoreType != RestoreCmdProps.eRestoreType.CONTINUE &&
                        restoreProps.RestoreType != RestoreCmdProps.eRestoreType.ABORT
                       )
                    {
                        // The USER clause is built only when m_userID is set, and goes before
                        // the restore options. The same text is reused for the
                        // chained ROLLFORWARD so both commands run under one identity.
                        string extraOptions = String.IsNullOrEmpty(m_userID) ? String.Empty : itemSep + "USER " + m_userID;
                        // USING is added only when both a user ID and a stored password exist;
                        // with a password but no user ID, neither is written.
                        if (!String.IsNullOrEmpty(m_userID) && !String.IsNullOrEmpty(m_password))
                        {
                            extraOptions += " USING ";

                            if (hidePassword)
                            {
                                extraOptions +=DB2TrlParser.SingleQuote( passwordString );
                            }
                            else
                            {
                                extraOptions += DB2TrlParser.SingleQuote(Quest.Toad.Util.Encryption.Decrypt(m_password));
                            }
                        }
                        sSQL += extraOptions + restoreProps.GetRestoreOptions();
                        // Removes every ###TOADTSLIST### marker from the command text built so
                        // far, including the restore options.
                        sSQL = sSQL.Replace("###TOADTSLIST###", "");


                        // The roll forward is chained only when RollForward is Yes and
                        // GetRollForwardOptions returns non-null text; it is joined by a semicolon
                        // and a blank line to the restore text, inside the same command.
                        if (restoreProps.RollForward == NoYesEnum.Yes)
                        {
                            string rfOptions = rollforwardProps.GetRollForwardOptions();
                            if (rfOptions != null)
                            {
                                sSQL += ";" + strNL + strNL + "ROLLFORWARD DATABASE " + DB2TrlParser.SingleQuote(TrlUtil.RealObjectName(m_name))
                                    + extraOptions + rfOptions;
                            }
                        }
                    }
                    else
                    {
                        sSQL += restoreProps.GetRestoreOptions();
                    }
                    break;
                case CommandTypeEnum.BackupDB:
                case CommandTypeEnum.RollForwardDB:
                    // Without a user ID, BACKUP and ROLLFORWARD get no credentials, but their
                    // options are still appended to the command from GetCommand.
                    if (!String.IsNullOrEmpty(m_userID))
                    {

                        string extraOptions = itemSep + "USER " + m_userID;
                        if ( !String.IsNullOrEmpty(m_password))
                        {
                            extraOptions += " USING ";

                            if (hidePassword)
                            {
                                extraOptions += DB2TrlParser.SingleQuote( passwordString);
                            }
                            else
                            {
                                extraOptions += DB2TrlParser.SingleQuote(Quest.Toad.Util.Encryption.Decrypt(m_password));
                            }
                        }
                        sSQL += extraOptions;
                    }

                    // Backup options come from GetBackupOptions on this class; roll forward
                    // options come from the RollForwardCmdProps object.
                    if( m_command == CommandTypeEnum.BackupDB)
                    {
                        sSQL += GetBackupOptions();
                    }
                    else if( m_command == CommandTypeEnum.RollForwardDB)
                    {
                        sSQL += rollforwardProps.GetRollForwardOptions();
                    }
                   break;
                case CommandTypeEnum.QuiesceDB:
                case CommandTypeEnum.QuiesceInstance:
                    // IMMEDIATE is written whenever Deferred is false, so a quiesce always carries
                    // one of IMMEDIATE or DEFER.
                    if (!m_deferred)
                        sSQL += itemSep + "IMMEDIATE";
                    else
                    {
                        sSQL += itemSep + "DEFER";
                        if (m_deferredTimeout.HasValue)
                            sSQL += " WITH TIMEOUT " + m_deferredTimeout;
                    }
                    if (m_force)
                        sSQL += itemSep + "FORCE CONNECTIONS";

                   // QuiesceDB and UnquiesceDB are tagged OSCommand, while QuiesceInstance and
                   // UnquiesceInstance are tagged CLP; this tag travels with the main command.
                   dbName = m_command == CommandTypeEnum.QuiesceDB ? DB2CLPServer.Required.OSCommand : DB2CLPServer.Required.CLP;
                    break;
                case CommandTypeEnum.UnquiesceDB:
                    dbName = DB2CLPServer.Required.OSCommand;
                    break;
                case CommandTypeEnum.UnquiesceInstance:
                    dbName = DB2CLPServer.Required.CLP;
                    break;
                default:
                    break;
            }


            //if Hiding password on GUI then add a semicolon if the script has been modified
            if (hidePassword)
            {
                // Compares the final character with the terminator and appends the terminator when
                // they differ; with a terminator of ";", text already ending in ";" is left as it
                // is.
                if (sSQL.TrimEnd(new char[]{}).Substring(sSQL.Length - 1) != stateTerminator)
                {
                    sSQL += stateTerminator;
                }
            }

            // Fans out per partition for every restore, and for backups only when the instance
            // version is known and below V97; newer backups name their partitions in the ON
            // DBPARTITIONNUMS clause instead.
            if ((Command == CommandTypeEnum.BackupDB 
                    && backupProps.DB2InstanceVersion != null && backupProps.DB2InstanceVersion < Constants.Versions.V97)  
                    ||  (Command == CommandTypeEnum.RestoreDB))
            {
                // Stays null when the offline partition list is null or blank, which leads to the
                // single CLP command below.
                string[] partitions = null;
                if (Command == CommandTypeEnum.BackupDB)
                {
                    if (backupProps.PartitionsOffline != null && backupProps.PartitionsOffline.Trim() != string.Empty)
                    {
                        partitions = backupProps.PartitionsOffline.Trim().Split(',');
                    }
                }
                else
                {
                    if (restoreProps.PartitionsOffline != null && restoreProps.PartitionsOffline.Trim() != string.Empty)
                    {
                        partitions = restoreProps.PartitionsOffline.Trim().Split(',');
                    }
                }

                if (partitions != null)
                {

                    foreach (string partition in partitions)
                    {
                        // Blank entries are skipped; e.g. "0,1," gives "0", "1" and "", so four
                        // commands are added: a SET CLIENT and the main command for each of the
                        // two partitions.
                        if (partition.Trim() != string.Empty)
                        {
                            // Each SET CLIENT lead-in is tagged None and is followed by the same
                            // main command, tagged with dbName.
                            cmds.Add(new DatabaseLUWCommandForm.DatabaseLUWCommand(DB2CLPServer.Required.None, strNL + SetClient + partition + stateTerminator + strNL));
                            cmds.Add(new DatabaseLUWCommandForm.DatabaseLUWCommand(dbName, sSQL + strNL));
                        }
                    }
                }
                else // need to do it for all of them.  
                {
                    // With no partition list, the single command is tagged CLP, whatever tag the
                    // switch above chose.
                    dbName = DB2CLPServer.Required.CLP;
                    cmds.Add(new DatabaseLUWCommandForm.DatabaseLUWCommand(dbName, sSQL + strNL));
                }
            }
            else
            {
                // Every other command is added once, with no trailing newline.
                cmds.Add(new DatabaseLUWCommandForm.DatabaseLUWCommand(dbName, sSQL));
            }

            return cmds;
        }

	    /// <summary>
	    /// Returns the verb for m_command followed by the quoted name, with no trailing terminator.
	    /// </summary>
	    public string GetCommand()
	    {
		    string sSQL = string.Empty;
		    switch (m_command)
		    {
			    case CommandTypeEnum.ActivateDB:
				    sSQL += "ACTIVATE DB";
				    break;
			    case CommandTypeEnum.DeactivateDB:
				    sSQL += "DEACTIVATE DB";
				    break;
                case CommandTypeEnum.QuiesceDB:
				    sSQL += "QUIESCE DB";
				    break;
                case CommandTypeEnum.QuiesceInstance:
				    sSQL += "QUIESCE INSTANCE";
				    break;
			    case CommandTypeEnum.UnquiesceDB:
				    sSQL += "UNQUIESCE DB";
				    break;
			    case CommandTypeEnum.UnquiesceInstance:
				    sSQL += "UNQUIESCE INSTANCE";
				    break;
                case CommandTypeEnum.BackupDB:
                    sSQL += "BACKUP DATABASE";
                    break;
                case CommandTypeEnum.RestoreDB:
                    sSQL += "RESTORE DATABASE";
                    break;
                case CommandTypeEnum.RollForwardDB:
                    sSQL += "ROLLFORWARD DATABASE";
                    break;
            }

		    // QUIESCE DB and UNQUIESCE DB carry no name; in the masked script the preceding
		    // CONNECT TO supplies the database.
		    if (m_command != CommandTypeEnum.QuiesceDB &&
			    m_command != CommandTypeEnum.UnquiesceDB)
		    {
                sSQL += " " + DB2TrlParser.SingleQuote(TrlUtil.RealObjectName(m_name));
		    }

		    return sSQL;
	    }

        /// <summary>
        /// Builds the backup clauses in a fixed order, each on its own line: partitions,
        /// tablespace, online, incremental, output target, sessions, buffers, parallelism,
        /// compression, priority, logs and WITHOUT PROMPTING.
        /// </summary>
        public string GetBackupOptions()
        {
            StringBuilder sScript = new StringBuilder();

            // The partition clause is skipped when UseDB2All is set; otherwise a null or empty
            // list gives ON ALL DBPARTITIONNUMS, a non-blank list such as "0,2" gives ON
            // DBPARTITIONNUMS(0,2), and a whitespace-only list adds nothing.
            if (!BackupOptions.UseDB2All)
            {
                if (BackupOptions.PartitionsOffline == string.Empty || BackupOptions.PartitionsOffline == null)
                {
                    sScript.Append(strNL + Indent2 + "ON ALL DBPARTITIONNUMS");
                }
                else if (BackupOptions.PartitionsOffline.Trim() != string.Empty)
                {
                    sScript.Append(strNL + Indent2 + "ON DBPARTITIONNUMS" + "(" + BackupOptions.PartitionsOffline + ")");
                }
            }

            if (BackupOptions.NoTablespace)
            {
                sScript.Append(strNL + Indent2 + "NO TABLESPACE");
            }

            // Only ONLINE is written; any other method adds no clause.
            if (BackupOptions.Method == BackupCmdProps.eBackupMethod.ONLINE)
            {
                sScript.Append(strNL + BackupOptions.Method.ToString());
            }

            // FULL adds nothing and INCREMENTAL is written alone; any other image type named X is
            // written as "INCREMENTAL X".
            if (BackupOptions.ImageType != BackupCmdProps.eImageType.FULL)
            {
                if (BackupOptions.ImageType == BackupCmdProps.eImageType.INCREMENTAL)
                {
                    sScript.Append(strNL + Indent2 + BackupOptions.ImageType.ToString());
                }
                else
                {
                    sScript.Append(strNL + Indent2 + BackupCmdProps.eImageType.INCREMENTAL.ToString() + " "
                        + BackupOptions.ImageType.ToString());
                }
            }

            // TO needs a non-null path, and LOAD always writes its library in quotes. SNAPSHOT
            // adds LIBRARY only when a snapshot library is given. Any other method is written as
            // "USE" plus its enum name.
            switch (BackupOptions.DBOutputMethod)
            {
                case BackupCmdProps.eDBOutputv97.TO:
                    if (BackupOptions.OutputPath != null)
                    {
                        sScript.Append(strNL + BackupOptions.DBOutputMethod.ToString() + " '" + BackupOptions.OutputPath + "'");
                    }
                    break;
                case BackupCmdProps.eDBOutputv97.LOAD:
                    sScript.Append(strNL + BackupOptions.DBOutputMethod.ToString() + " '" + BackupOptions.LoadLib + "'");
                    break;
		

                case BackupCmdProps.eDBOutputv97.SNAPSHOT:
                    sScript.Append(strNL + " USE " + BackupOptions.DBOutputMethod.ToString());
                    if (BackupOptions.SnapshotLoadLib != string.Empty && BackupOptions.SnapshotLoadLib != null)
                    {
                        sScript.Append(" LIBRARY '" + BackupOptions.SnapshotLoadLib + "'");
                    }

                    break;
			
                default:
                    sScript.Append(strNL + " USE " + BackupOptions.DBOutputMethod.ToString() + " ");
                    break;
            }

            // Sessions are written only for TSM or LOAD with a count above zero, and OPTIONS only
            // together with a session count.
            if (BackupOptions.DBOutputMethod == BackupCmdProps.eDBOutputv97.TSM
                || BackupOptions.DBOutputMethod == BackupCmdProps.eDBOutputv97.LOAD)
            {
                if (BackupOptions.OpenSessions > 0)
                {
                    sScript.Append(strNL + " OPEN " + BackupOptions.OpenSessions.ToString() + " SESSIONS");
                    if (BackupOptions.Options != null)
                    {
                        sScript.Append(strNL + " OPTIONS ");
                        // An options value starting with a double quote is written as it is; any
                        // other value is prefixed with "@".
                        if (BackupOptions.Options.StartsWith("\""))
                        {
                            sScript.Append(BackupOptions.Options);
                        }
                        else
                        {
                            sScript.Append("@" + BackupOptions.Options);
                        }						
                    }
                }
            }

            // Each of the three tuning values is written only when non-blank; BUFFER follows WITH
            // BUFFERS on the same line.
            if (BackupOptions.NumBuffers != null && BackupOptions.NumBuffers != string.Empty
                && BackupOptions.NumBuffers.Trim().Length > 0)
            {
                sScript.Append(strNL + " WITH " + BackupOptions.NumBuffers + " BUFFERS");
            }

            if (BackupOptions.BuffSize != null && BackupOptions.BuffSize != string.Empty
                && BackupOptions.BuffSize.Trim().Length > 0)
            {
                sScript.Append(" BUFFER " + BackupOptions.BuffSize);
            }

            if (BackupOptions.ParallelNum != null && BackupOptions.ParallelNum != string.Empty
                && BackupOptions.ParallelNum.Trim().Length > 0)
            {
                sScript.Append(strNL + " PARALLELISM " + BackupOptions.ParallelNum);
            }

            // COMPRLIB is written whenever CompressLib is non-null, and EXCLUDE follows it when
            // the library is not to be included in the image.
            if (BackupOptions.Compress)
            {
                sScript.Append(strNL + " COMPRESS ");
                if (BackupOptions.CompressLib != null)
                {
                    sScript.Append(strNL + Indent2 + " COMPRLIB " + BackupOptions.CompressLib);
                    if (!BackupOptions.CompressInclLib)
                    {
                        sScript.Append(strNL + Indent2 + " EXCLUDE ");
                    }
                }

                if (BackupOptions.CompressOpts != null && BackupOptions.CompressOpts != string.Empty)
                {
                    sScript.Append(strNL + Indent2 + " COMPROPTS '" + BackupOptions.CompressOpts + "'");
                }
            }

            if (BackupOptions.UtilityImpact)
            {
                sScript.Append(strNL + " UTIL_IMPACT_PRIORITY " + BackupOptions.UtilityImpactLevel.ToString());
            }

            // One of INCLUDE LOGS or EXCLUDE LOGS is written on every call.
            if (BackupOptions.IncLogs)
            {
                sScript.Append(strNL + " INCLUDE LOGS");
            }
            else
            {
                sScript.Append(strNL + " EXCLUDE LOGS");
            }

            sScript.Append(strNL + Prompting);

            return sScript.ToString();
        }
    }
    #endregion
}
