/*
 * Provides tree nodes for automation scripts on a cloud database connection.
 * CloudAutomationScriptTrl stands for one script: it exposes child nodes for information, logs,
 * connections and, where the server supports bind variables, variables. It also builds drop and
 * rename SQL, and keeps tags, lock and enabled state in a TeamServerObjectCache shared through the
 * live cache. CloudAutomationScriptVariableTrl queries a script's variables by owner and script
 * name, relabels the result columns and converts type names, and ScriptGridViewControl shows that
 * result with three columns hidden. CloudCreatedByFolderListTrl loads user names once into its
 * list cache and prefixes every folder path with each user name. Several members derive the owner
 * by removing a leading "data_" from the schema.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.CloudDB.DOE;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.CloudDB.WCFClient;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Exceptions;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>
    /// One automation script node; the status string picks its icon, folder information is loaded
    /// lazily on first use, and tags, lock and enabled flags live in the shared cache object
    /// returned by CachedObject.
    /// </summary>
    public class CloudAutomationScriptTrl : ObjectTrl, ITrlDrop, ITrlDropOption, ITrlRALLEREXFolder, ITrlTypeExtended, ITrlType, ITrlTags, ITrlComment, ITrlOwner, ITrlLockable, ICloneable, ITrlRename, ITrlPostRename
    {
        /// <summary>
        /// Name comes from the object part of the URI, and the status from the last recorded
        /// execution, so a node built this way (as Clone does) shows the current result icon.
        /// </summary>
        public CloudAutomationScriptTrl(string uri, IConnection conn) : base(uri, conn)
        {
            TrlParser p = new TrlParser(uri);
            Name = p.DatabaseObject;
            nextRefresh = System.DateTime.Now;
            script_status = CloudDefaultFolderListTrl.GetLastExecutionStatus(uri);
        }
        /// <summary>
        /// Here the status is supplied by the caller, and "DONE" falls to the default icon.
        /// nextRefresh is left at its default, but IsRunning still queries on first use because
        /// isRunning starts as null.
        /// </summary>
        public CloudAutomationScriptTrl(string uri, IConnection conn, string displayName, string status = "DONE") : base(uri, conn)
        {
            TrlParser p = new TrlParser(uri);
            this.script_status = status;

            // Inside this branch, the bare name displayName refers to the parameter, so Name
            // receives the full string while the field receives the shortened one.
            if (!string.IsNullOrEmpty(displayName) && displayName.StartsWith(CloudDBFolderTrl.ProjectIdentifier))
            {
                // RALLEREX89-846 - remove project and folder information to get just the truncated name
                string resultName = CloudDBScheme.StripProjectAndFolderName(displayName);

                // Drops the extension after stripping, so a remaining "report.sql" is shown as
                // "report".
                this.displayName = Path.GetFileNameWithoutExtension(resultName);
                Name = displayName;
            }
            else
            {
                Name = displayName;
                this.displayName = displayName;
            }
        }

        /// <summary>
        /// Each child node's path is this node's TRL plus a fixed suffix; the variables child is
        /// added only when the server supports bind variables.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            TrlCollection result = new TrlCollection();
            result.Add(new CloudAutomationScriptInfoTrl(Parser.Trl + "/INFORMATION", Connection));
            
            result.Add(new CloudAutomationScriptLogsTrl(Parser.Trl + "/LOGS", Connection));

            result.Add(new CloudAutomationScriptConnectionsTrl(Parser.Trl + "/CONNECTIONS", Connection));
            
            if (CloudDBConnection.IsTeamServerWithBindVariables(Connection))
            {
                result.Add(GetVariableTrl());
            }

            return result;
        }

        /// <summary>
        /// Minimum gap between server checks in IsRunning.
        /// </summary>
        private const int refreshDelay = 5; // seconds
        /// <summary>
        /// Time after which the cached isRunning value is treated as stale.
        /// </summary>
        private DateTime nextRefresh;
        /// <summary>
        /// Null until the first server check, which forces IsRunning to query at least once.
        /// </summary>
        private bool? isRunning = null;
        protected string displayName;
        /// <summary>
        /// Null means the folder has not been loaded yet; one GetFolderDirectory call fills both
        /// this field and currentFolderIdent.
        /// </summary>
        private string folderPath;
        private int? currentFolderIdent;
        /// <summary>
        /// An empty array is stored as null; the getter turns null back into an empty array.
        /// </summary>
        private string[] allFolders;
        /// <summary>
        /// Tooltip text built once by Comment and then reused.
        /// </summary>
        protected string comment;
        /// <summary>
        /// Execution status string; only "RUNNING", "ERROR" and "INTERRUPTED" change the icon.
        /// </summary>
        string script_status = string.Empty;
        internal static void Init()
        {
        }

        public override string Description
        {
            // DisplayName already falls back to Name, so the base description is used only when
            // both of them are null.
            get { return DisplayName ?? base.Description; }
        }
        public override int ImageIndex
        {
            get
            {
                // Starts from the base image; running adds one overlay, while error and
                // interrupted share another. Any other value, including "DONE" or an empty string,
                // keeps the plain image.
                int runningImageIndex = 742;

                switch (script_status)
                {
                    case "RUNNING":
                        runningImageIndex = CompositeImageManager.CompositeImageIndex(443, 742);
                        break;
                    case "ERROR":
                        runningImageIndex = CompositeImageManager.CompositeImageIndex(356, 742);
                        break;
                    case "INTERRUPTED":
                        runningImageIndex = CompositeImageManager.CompositeImageIndex(356, 742);
                        break;
                    default:
                        runningImageIndex = 742;
                        break;
                }
                return runningImageIndex;
            }
        }

        #region ITrlDrop Members


        /// <summary>
        /// The options argument is not read. The owner is the schema with a leading "data_"
        /// removed, so schema "data_ann" gives owner "ann". The owner and the object name are both
        /// quoted by the connection's scheme before being placed in the CALL.
        /// </summary>
        public virtual string GetDropSql(object options)
        {
            string dropstmt;
            dropstmt = $"CALL _toad_automation.toad_auto_drop_script ({Connection.Scheme.Quote(Connection, (Parser.Schema.StartsWith("data_") ? Parser.Schema.Substring(5) : Parser.Schema), false)}, {Connection.Scheme.Quote(Connection, Parser.DatabaseObject, false)})";
            return dropstmt;
        }

        /// <summary>
        /// No extra nodes are dropped together with the script; null is returned rather than an
        /// empty array.
        /// </summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
        #endregion

        #region ITrlDropOption Members
        /// <summary>
        /// Builds a new options object on every read, with both deleting files and cancelling a
        /// running script switched on.
        /// </summary>
        public virtual object DropOptions => new CloudScriptDropOptions() { DeleteFile = true, KillRunningScript = true };
        #endregion

        #region IGenerateSqlDropOption Members

        public object GenerateSqlDropOptions => DropOptions;
        #endregion

        #region ITrlRALLEREXObject Members

        /// <summary>
        /// Removes the extension from the stored name. If the rest is a GUID in 32-hex-digit form
        /// with no hyphens and a display name is set, the display name is returned instead, so
        /// "&lt;32 hex digits&gt;.sql" shows its friendly name.
        /// </summary>
        public override string Name
        {
            get
            {
                string nameWithoutExtension = Path.GetFileNameWithoutExtension(base.Name);
                Guid guid = Guid.Empty;
                if (!string.IsNullOrEmpty(displayName) && Guid.TryParseExact(nameWithoutExtension, "N", out guid))
                {
                    return displayName;
                }
                return nameWithoutExtension;
            }
        }


        /// <summary>
        /// Prefers the display name field, otherwise falls back to the Name logic above.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(displayName))
                    return displayName;
                else
                    return Name;
            }
        }
        #endregion

        #region ITrlRALLEREXFolder Members

        public bool AvailableInSchema(string schema)
        {
            return true; // show always since we cache even schemas without DB objects
        }

        public bool SupportsAllSchemas
        { 
            get { return true; }
        }

        public bool SupportsColumnCategories
        {
            get { return false; }
        }

        public string SubFolderSplitter
        {
            get { return CloudDBScheme.FolderSeparator; }
        }

        /// <summary>
        /// CurrentFolder and CurrentFolderIdentifier share folderPath as their "loaded" flag, so
        /// reading either one fills both. If the lookup returns a null path, it is repeated on each
        /// read.
        /// </summary>
        public string CurrentFolder
        {
            get
            {
                if (folderPath == null)
                {
                    folderPath = CloudDBScheme.GetFolderDirectory((Connection)Connection, Parser.Schema, Parser.DatabaseObject, out currentFolderIdent);
                }
                return folderPath;
            }
        }


        public int? CurrentFolderIdentifier
        {
            get
            {
                if (folderPath == null)
                {
                    folderPath = CloudDBScheme.GetFolderDirectory((Connection)Connection, Parser.Schema, Parser.DatabaseObject, out currentFolderIdent);
                }
                return currentFolderIdent;
            }
        }

        private bool inSecuredFolder;
        public bool InSecuredFolder
        {
            get { return inSecuredFolder; }
            set { inSecuredFolder = value; }
        }

        /// <summary>
        /// Never returns null to callers; an assigned empty array is normalised to null so both
        /// cases read back the same way.
        /// </summary>
        public string[] AllFolders
        {
            get { return allFolders ?? new string[0]; }
            set
            {
                if (value != null && value.Length == 0)
                    allFolders = null;
                else
                    allFolders = value;
            }
        }

        /// <summary>
        /// Loads tags from the server only while the cache has none; the getter does not call
        /// CacheData, but the setter stores the value and persists the cache.
        /// </summary>
        public string[] Tags
        {
            get
            {
                if (CachedObject.Tags == null)
                {
                    CachedObject.Tags = CloudDBScheme.GetTags((Connection)Connection, Parser.Schema, Parser.DatabaseObject);
                }
                return CachedObject.Tags;

            }

            set
            {
                CachedObject.Tags = value;
                CacheData(CachedObject);
            }

        }

        #endregion

        #region ITrlOwner Members

        /// <summary>
        /// Same "data_" stripping as the drop SQL, so "data_ann" reports owner "ann".
        /// </summary>
        public string Owner
        {
            get
            {
                if (Parser.Schema.StartsWith("data_"))
                    return Parser.Schema.Substring(5);
                else
                    return Parser.Schema;
            }
            // Assignments are ignored.
            set { } // we can't change the owner now
        }
        #endregion

        #region ITrlLockable Members

        /// <summary>
        /// Queries the server only while the cached value is null. A lock that is found is returned
        /// without being cached, so each read repeats the query while the object stays locked.
        /// Finding no lock caches an empty string, which skips later queries until the setter
        /// changes the value.
        /// </summary>
        public string LockedBy
        {
            get
            {
                if (CachedObject.LockedBy == null)
                {
                    using (IDataReader reader = (Connection as Connection).Query(ConnectionType.System, "select locked_by, locked_at from hub_information_schema.hub_get_objects " +
                        " WHERE database_name = ? AND object_name = ?", new object[] { Parser.Schema, Parser.DatabaseObject }))
                    {
                        while (reader.Read())
                        {
                            if (!reader.IsDBNull(0) && !string.IsNullOrEmpty(reader.GetString(0)))
                            {
                                // Produces "user at time"; LockObject relies on this exact " at "
                                // form to recognise its own lock.
                                return reader.GetString(0) + " at " + reader.GetString(1);
                            }
                        }
                    }

                    CachedObject.LockedBy = string.Empty;
                }

                return CachedObject.LockedBy;
            }
            set
            {
                CachedObject.LockedBy = value;
            }
        }

        /// <summary>
        /// Always queries the server, ignoring the cache, and matches locked_by exactly against the
        /// connection's user name.
        /// </summary>
        public bool IsLockedByThisUser()
        {
            using (IDataReader reader = (Connection as Connection).Query(ConnectionType.System, "select locked_by from hub_information_schema.hub_get_objects " +
                    " WHERE database_name = ? AND object_name = ?", new object[] { Parser.Schema, Parser.DatabaseObject }))
            {
                while (reader.Read())
                {
                    if (!reader.IsDBNull(0) && !string.IsNullOrEmpty(reader.GetString(0)) &&
                        reader.GetString(0) == Connection.ConnectOptions.UserName)

                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool AlreadyLocked
        {
            get
            { return CachedObject.AlreadyLocked; }
            set { CachedObject.AlreadyLocked = value; }
        }
        /// <summary>
        /// Returns true when the current user already holds the lock, and false after taking a new
        /// lock. For user "bob", "bob at" followed by a time returns true with no new lock; an
        /// empty value locks and returns false; "ann at" followed by a time throws.
        /// </summary>
        public bool LockObject()
        {
            string lockedByUser = LockedBy;

            bool lockedByThisUser = lockedByUser.StartsWith(Connection.ConnectOptions.UserName + " at ");

            if (!lockedByThisUser && !string.IsNullOrEmpty(lockedByUser))
            {
                throw new InformationException(Global.GetString(
                    "The object {0} is locked by {1}", Name, lockedByUser));
            }

            // The manager privilege check runs even when this user already holds the lock.
            if (!PublishingHelper.IsManager(Parser.Schema, Parser.DatabaseObject, Parser.Type, this))
            {
                throw new InformationException(Global.GetString("You do not have privileges to modify the object named {0}.", Name));
            }

            // Takes a lock only when this user doesn't already hold one, so an existing lock isn't
            // taken twice.
            if (!lockedByThisUser)
            {
                LockUnlock.LockObject(this, new ITrl[] { this }, false);
            }

            return lockedByThisUser;
        }

        public void UnlockObject()
        {
            LockUnlock.UnlockObject(this, new ITrl[] { this }, false);
        }

        #endregion

        #region ITrlRename Members

        /// <summary>
        /// Only allowed on servers that pass the IsTeamServer25 check. The new name must already
        /// equal its cleaned form, or an error is raised. The raw schema, including any "data_"
        /// prefix, is passed to the procedure along with the object name and the new display name.
        /// </summary>
        public string GetRenameSQL(string newName)
        {
            if (CloudDBConnection.IsTeamServer25(Connection, true))
            {
                string validName = PublishingHelper.GetValidRALLEREXObjectName(newName);

                if (!string.Equals(newName, validName))
                    throw new InformationException(Global.GetString("Names can not contain any special characters and must be less than 64 characters."));

                return string.Format("call hub_information_schema.`hub_object_set_display_name`({0}, {1}, {2});",
                     Connection.Scheme.Quote(Connection, Parser.Schema, false), Connection.Scheme.Quote(Connection, Parser.DatabaseObject, false), Connection.Scheme.Quote(Connection, newName, false));
            }
            else
                throw new InformationException("This version of Toad Intelligence Central is unable to rename objects");
        }

        /// <summary>
        /// The clone keeps the same TRL and object name; only the display name changes, which is
        /// also what Name returns for GUID-named objects.
        /// </summary>
        public virtual ITrl GetRenamedTrl(string newName)
        {
            CloudAutomationScriptTrl trl = (CloudAutomationScriptTrl)Clone();
            trl.displayName = newName;
            return trl;
        }

        #endregion

        #region ITrlTags Members

        /// <summary>
        /// Reads from the shared cache object; the setter also persists the cache through
        /// CacheData.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return CachedObject.Enabled;
            }
            set
            {
                CachedObject.Enabled = value;
                CacheData(CachedObject);
            }
        }

        #endregion

        #region ITrlComment Members

        /// <summary>
        /// Built from the first row of the information node's data. Schedule and run lines are
        /// added only when the object name has no backslash, and "Next run" shows "Disabled" when
        /// the status is Disabled. Any exception, such as an empty table or a missing column,
        /// returns an empty string and leaves comment null, so the next read tries again.
        /// </summary>
        public virtual string Comment
        {
            get
            {
                try
                {
                    if (comment == null)
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        CloudAutomationScriptInfoTrl trl = new CloudAutomationScriptInfoTrl(Parser.ToString() + "/INFORMATION", Connection);
                        FastTable table = (FastTable)trl.Data;
                        stringBuilder.AppendLine(Global.GetString("Created at {0}", table.Rows[0]["Created at"]));
                        stringBuilder.AppendLine(Global.GetString("Modified at {0}", table.Rows[0]["Modified at"]));
                        if (table.Rows[0]["Visibility"].ToString() == "SHARED")
                        {
                            stringBuilder.AppendLine(Global.GetString("Users shared with: {0}", table.Rows[0]["Shared With"]));
                        }
                        else
                        {
                            stringBuilder.AppendLine(Global.GetString("Visibility: {0}", table.Rows[0]["Visibility"]));
                        }
                        if (!Parser.DatabaseObject.Contains("\\"))
                        {
                            stringBuilder.AppendLine(Global.GetString("Execution schedule: {0}", table.Rows[0]["Execution schedule"]));
                            stringBuilder.AppendLine(Global.GetString("Last run at {0}", table.Rows[0]["last_executed"]));
                            stringBuilder.AppendLine(Global.GetString("Latest execution result: {0}", table.Rows[0]["Latest execution result"]));
                            stringBuilder.AppendLine(Global.GetString("Next run at {0}", (table.Rows[0]["status"].ToString() == "Disabled" ? "Disabled" : table.Rows[0]["next_execution"])));
                        }
                        comment = stringBuilder.ToString();
                    }
                    return comment;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        /// <summary>
        /// Wraps raw cached data in a TeamServerObjectCache, so that CachedObject's cast below
        /// holds for this node's live cache.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new TeamServerObjectCache(this, data);
        }

        /// <summary>
        /// Tags, LockedBy, Enabled and AlreadyLocked all read and write this one object.
        /// </summary>
        private TeamServerObjectCache CachedObject => (TeamServerObjectCache)GetLiveCache();

        #region Status Trl
        /// <summary>
        /// Asks the server at most once per refreshDelay. A check at time t sets nextRefresh to
        /// t+5s, and reads before then return the stored value.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                if (!isRunning.HasValue || nextRefresh < DateTime.Now)
                {
                    isRunning = ToadAutomationClient.IsScriptRunning(this);

                    nextRefresh = DateTime.Now.AddSeconds(refreshDelay);
                }

                return isRunning.Value;
            }
        }

        #endregion

        #region Script Variables
        public CloudAutomationScriptVariableTrl GetVariableTrl()
        {
            return new CloudAutomationScriptVariableTrl(Parser.Trl + "/VARIABLES", Connection);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Built through the URI-only constructor, so the status is re-read rather than copied.
        /// Reading this.Tags may query the server if no tags are cached yet, and assigning Tags and
        /// Enabled on the clone goes through setters that call CacheData.
        /// </summary>
        public virtual object Clone()
        {
            CloudAutomationScriptTrl trl = new CloudAutomationScriptTrl(Parser.Trl, Connection);
            trl.SubFolder = this.SubFolder;
            trl.InSecuredFolder = this.InSecuredFolder;
            trl.Tags = this.Tags;
            trl.Enabled = this.Enabled;
            trl.displayName = displayName;

            return trl;
        }

        #endregion

        #region ITrlPostRename Members

        /// <summary>
        /// Nothing has to run after a rename.
        /// </summary>
        public string GetPostRenameSQL(string newname)
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Makes the connection-wide object information list fetch its data again, so changes to
        /// this script show up there.
        /// </summary>
        public void AdditionalAction()
        {
            Publishing.RALLEREXAllObjectInfoTrl.InvalidateAndRefetch(this.Connection);
        }
    }

    /// <summary>
    /// Options offered when dropping a script; the attributes supply the category, label and
    /// description text shown for each flag.
    /// </summary>
    public sealed class CloudScriptDropOptions : GlobalizedObject
    {
        [GlobalizedCategory("Drop Options"), GlobalizedName("Delete Files"), GlobalizedDescription("Delete files created during the script execution")]
        public bool DeleteFile { get; set; }

        [GlobalizedCategory("Drop Options"), GlobalizedName("Cancel Running Script"), GlobalizedDescription("Cancel running script")]
        public bool KillRunningScript { get; set; }
    }

    #region Variable Trl

    /// <summary>
    /// Lists a script's variables. The query parameters are the owner (schema without "data_") and
    /// the script's object name, in the order the SQL's placeholders expect.
    /// </summary>
    public class CloudAutomationScriptVariableTrl : ShowTrl
    {
        /// <summary>
        /// Set only by Init; constructors copy it into Sql, so Init has to run before any instance
        /// is created.
        /// </summary>
        private static Sql VariablesSql;

        private string owner;
        private string scriptName;
        public CloudAutomationScriptVariableTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Name = "Variables";
            Description = $"Variables of {Parser.DatabaseObject}";
            Sql = VariablesSql;
            owner = Parser.Schema.StartsWith("data_") ? Parser.Schema.Substring(5) : Parser.Schema;
            scriptName = Parser.DatabaseObject;
            Parameters = new object[] { owner, scriptName };
            // Captions and type conversion are applied after every completed query.
            QueryDone += FormatCaptionsAndDataTypes;
        }

        /// <summary>
        /// Builds the shared query definition from the sql text declared below.
        /// </summary>
        public static void Init()
        {
            VariablesSql = new Sql(typeof(CloudAutomationScriptVariableTrl), "AutoScriptVariable", "Show Variable of Script", sql, "MySQL", "5.0.0");
        }

        /// <summary>
        /// Runs once the query is done. When any columns exist, it labels the seven columns in the
        /// same order as the SELECT list and converts each row's stored type name in column 4 to a
        /// system type name.
        /// </summary>
        private void FormatCaptionsAndDataTypes(object sender, EventArgs e)
        {
            FastTable FRT = FastTable;
            if (FRT != null && FRT.Columns.Count > 0)
            {
                FRT.Columns[0].Caption = "Owner";
                FRT.Columns[1].Caption = "Script ID";
                FRT.Columns[2].Caption = "Name";
                FRT.Columns[3].Caption = "Description";
                FRT.Columns[4].Caption = "Data type";
                FRT.Columns[5].Caption = "Default value";
                FRT.Columns[6].Caption = "Value";

                foreach (FastRow row in FRT)
                {
                    row[4] = PublishingHelper.ConvertRallerexTypeToSystemType(row[4].ToString());
                }
            }
        }
        /// <summary>
        /// Adds a variable through the stored procedure; the owner and script name from the
        /// constructor come first, followed by the five values. The connection is released even
        /// when the call throws.
        /// </summary>
        public void UpdateVariables(object paramName, object desc, object paramType, object defaultValue, object value)
        {
            IDbConnection connection = Connection.Db();
            try
            {
                Connection.Execute(connection, "CALL _toad_automation.toad_auto_add_variable (?, ?, ?, ?, ?, ?, ?)", new object[] { owner, scriptName, paramName, desc, paramType, defaultValue, value });
            }
            finally
            {
                Connection.Release(connection);
            }
        }

        public override System.Windows.Forms.Control Show()
        {
            return Show(null);
        }

        /// <summary>
        /// Reuses the previous control when it is a ScriptGridViewControl. The action extension is
        /// attached only to a newly created control, so a reused one isn't extended twice.
        /// </summary>
        public override System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            ScriptGridViewControl dovControl = previous as ScriptGridViewControl;

            if (dovControl == null)
            {
                dovControl = new ScriptGridViewControl();
            }

            dovControl.Trl = this;
            System.Windows.Forms.ContainerControl result = dovControl;
            if (dovControl != previous)
            {
                new Quest.Toad.ActionManagement.SimpleExtensible(result, Connection);
            }
            return result;
        }

        /// <summary>
        /// Column order here fixes the caption and hiding indexes; the two placeholders take the
        /// owner and then the script id.
        /// </summary>
        private static string sql = @" SELECT
              v.owner,
              v.script_id,
              v.name,
              v.description,
              v.type,
              v.default_value,
              v.value 
          FROM _toad_automation.toad_auto_get_all_variables v
          WHERE v.owner = ? AND v.script_Id = ? ";
    }
    /// <summary>
    /// Grid for the variables node that hides columns once they are populated.
    /// </summary>
    public class ScriptGridViewControl : BaseGridViewControl
    {
        public ScriptGridViewControl()
        {
            grid.ColumnsPopulated += Grid_ColumnsPopulated;
        }

        /// <summary>
        /// Hides owner, script id and value (columns 0, 1 and 6); with fewer than seven columns,
        /// nothing is hidden.
        /// </summary>
        internal void HideRedundantColumns()
        {
            if (Grid.GridView.Columns.Count < 7)
                return;

            Grid.GridView.Columns[0].Visible = false;
            Grid.GridView.Columns[1].Visible = false;
            Grid.GridView.Columns[6].Visible = false;
        }

        private void Grid_ColumnsPopulated(object sender, EventArgs e)
        {
            HideRedundantColumns();
        }
        public override string InvocationPoint
        {
            get { return "CLOUD.AUTOSCRIPT.VARIABLES"; }
        }


        public override ITrl[] GetDataTrls()
        {
            ITrl[] result = new ITrl[] { Trl };
            return result;
        }
    }
    #endregion

    #region Cloud Created By List Trl
    /// <summary>
    /// Groups listed objects under the users who created them; user names become the top folder
    /// level.
    /// </summary>
    public class CloudCreatedByFolderListTrl : CloudDefaultFolderListTrl
    {
        private static Sql cloudCreatedByFolderSql = new Sql(typeof(CloudCreatedByFolderListTrl), "CreatedByFolderSql", "Cloud Specific Database list",
       @"select username from hub_information_schema.hub_get_all_users", "MySQL", "5.0.0");
        public CloudCreatedByFolderListTrl(string trl, IConnection conn) : base(trl, conn)
        {

        }

        public CloudCreatedByFolderListTrl(TrlParser trl, IConnection conn) : base(trl, conn)
        { }


        /// <summary>
        /// Column 4 of the row holds the object type, which becomes the first part of the
        /// subfolder. A type "TABLE" with subfolder "Sales" gives "TABLE", then the separator, then
        /// "Sales".
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            ObjectTrl result = (ObjectTrl)base.CreateTrl(row);

            string mysqlObjectType = (string)row[4];

            if (result == null)
                return null;
            if (String.IsNullOrEmpty(result.SubFolder))
                result.SubFolder = mysqlObjectType;
            else
                result.SubFolder = mysqlObjectType + CloudDBScheme.FolderSeparator + result.SubFolder;

            return result;
        }

        public override string Name
        {
            get { return Global.GetString("Created By"); }
        }

        /// <summary>
        /// Fills the list cache's top folders with user names once, on the same connection, before
        /// the base query runs; later runs reuse the cached names.
        /// </summary>
        protected override void PreExecuteCommand(IDbConnection connection)
        {
            CloudListCache folderCache = (CloudListCache)GetLiveCache();

            if (folderCache.TopFolders == null)
            {
                List<string> topFolders = new List<string>();
                using (IDataReader reader = Connection.Query(connection, cloudCreatedByFolderSql.String(Connection, false)))
                {
                    while (reader.Read())
                    {
                        topFolders.Add(reader.GetString(0));
                    }
                }
                folderCache.TopFolders = topFolders.ToArray();
            }

            base.PreExecuteCommand(connection);
        }

        /// <summary>
        /// Returns nothing until both user names and folder info are cached. It then adds a "No
        /// folder assigned" entry per user, followed by each subfolder under every user. Users ann
        /// and bob with subfolder Reports give ann/No folder assigned, bob/No folder assigned,
        /// ann/Reports, bob/Reports, with the separator between parts.
        /// </summary>
        public override List<TrlFolderInfo> GetFolderList(FilterInfo info)
        {
            CloudListCache folderCache = (CloudListCache)GetLiveCache();

            List<TrlFolderInfo> subfolders = new List<TrlFolderInfo>(folderCache.GetFolderInfo(this));
            List<TrlFolderInfo> result = new List<TrlFolderInfo>();

            if (folderCache.TopFolders == null || !folderCache.HasFolderInfo)
                return result;

            foreach (string schema in folderCache.TopFolders)
            {
                TrlParser childParser = new TrlParser(this);
                childParser.Type = "FOLDER";
                // The folder node's schema carries this list's encoded TRL and its object is
                // "null", which marks objects without a folder.
                childParser.Schema = TrlParser.Encode(Parser.Trl);
                childParser.DatabaseObject = "null";
                childParser.Extra = new string[] { "", "" };
                result.Add(new TrlFolderInfo($"{schema}{CloudDBScheme.FolderSeparator}No folder assigned", new string[] { schema, "No folder assigned" }, Connection.Scheme.ImplementTrl(childParser.Trl, Connection)) { AutoExpand = true });

            }

            foreach (TrlFolderInfo subFolder in subfolders)
            {
                foreach (string schema in folderCache.TopFolders)
                {

                    string[] parts = new string[subFolder.PathParts.Length + 1];
                    parts[0] = schema;
                    subFolder.PathParts.CopyTo(parts, 1);
                    result.Add(new TrlFolderInfo(string.Join(CloudDBScheme.FolderSeparator, parts), parts, subFolder.FolderTrl) { AutoExpand = true });
                }
            }


            return result;

        }
    }


    /// <summary>
    /// Root of the "Created By" view; the folder list is always added, and the user and group list
    /// only on servers that pass the IsTeamServer25 check.
    /// </summary>
    public class CloudCreatedByTypeListTrl : CloudTypeListTrl
    {
        public CloudCreatedByTypeListTrl(string trl, IConnection conn)
            : base(trl, conn) { }

        public override TrlCollection GetTrls()
        {
            TrlCollection result = new TrlCollection();
            TrlParser parser = new TrlParser(this);
            // One parser is reused for both children; each child receives a string snapshot of it,
            // taken before Type changes.
            parser.Type = "CREATEDBYFOLDER";
            result.Add(new CloudCreatedByFolderListTrl(parser.ToString(), Connection));

            if (CloudDBConnection.IsTeamServer25(Connection, true))
            {
                parser.Type = "USERANDGROUPLIST";
                result.Add(new CloudUserAndGroupListTrl(parser.ToString(), Connection));
            }
            return result;
        }

        public override string Name
        {
            get { return Global.GetString("Created By"); }
        }
    }

    /// <summary>
    /// Cache for a database node that does not cascade to children automatically; instead
    /// InvalidateCache clears the TABLE, VIEW and SNAPSHOT lists under its path before clearing
    /// itself.
    /// </summary>
    [Serializable]
    public class CloudDatabaseCache : SimpleObjectCache
    {
        public CloudDatabaseCache(ITrl trl, object data)
            : base(trl, data)
        {
        }

        public override bool InvalidateChilds
        {
            get { return false; }
        }

        public override void InvalidateCache(bool update)
        {
            LiveCache.InvalidateCache(TrlPath + "/TABLE", update);
            LiveCache.InvalidateCache(TrlPath + "/VIEW", update);
            LiveCache.InvalidateCache(TrlPath + "/SNAPSHOT", update);
            base.InvalidateCache(update);
        }
    }

    #endregion
}
