/*
 * Reads and writes hub artifact metadata and automation-script records in MySQL, covering listing,
 * ownership transfer, sharing, tags, schedules, execution status, sample data and snapshot events.
 * Most public methods follow one pattern: build a parameter dictionary or anonymous object keyed
 * by database and object name, usually through ArtifactUtils, then call a stored procedure or run
 * one query through DBHelper. String columns are then normalised with Utils.GetStringValue. Blob,
 * link and property work is handed to ArtifactLinkDAL and ArtifactPropertiesDAL, which are created
 * lazily and receive this instance as their connection info. Script and snapshot schedule updates
 * run in a fixed order: clear the old rows or events, insert each schedule, register or trigger
 * execution, then stamp the modified information. Snapshot schedules also become MySQL CREATE
 * EVENT statements built as text by GetSnapshotEventCreateDDL.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using RALLEREXService.Common;
using RALLEREXService.Common.Extensions;
using RALLEREXService.DBConnector;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.Report;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.Entity.Setting;
using RALLEREXService.IDAL;
using ToadBIIdentityService;

namespace RALLEREXService.MySQLDAL.Artifact
{
    public class ArtifactDAL : BaseDAL, IArtifactDAL
    {
        #region Logger
        /// <summary>
        /// Class-wide log4net logger. In this class only ListArtifactsForTransfer, which logs
        /// elapsed time and SQL text at Info, and ListAndUpdateHubTableMeta, which logs per-table
        /// count failures at Error, write to it.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Backing field for the ArtifactLinkDal property. It stays null until that property is
        /// first read, then holds one ArtifactLinkDAL for the rest of this instance's life, so
        /// every blob and link call shares it.
        /// </summary>
        private IArtifactLinkDAL _artifactLinkDal;
        /// <summary>
        /// Backing field for the ArtifactPropertiesDal property, filled on first read and reused
        /// afterwards, in the same way as _artifactLinkDal.
        /// </summary>
        private IArtifactPropertiesDAL _artifactPropertiesDal;

        /// <summary>
        /// Layout used to turn DateTime values into the text compared with execution_start in the
        /// automation tables: four-digit year, month, day, then 24-hour time, always written with
        /// the invariant culture. For example, half past two in the afternoon becomes "14:30:00",
        /// never "2:30 PM".
        /// </summary>
        public const string DB_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Select list that aliases hub_objects columns to ArtifactEntity property names so the row
        /// maps by name. It assumes hub_objects is aliased o and the object-type table is aliased
        /// t, because ContributorCode comes from t. GetSingle and GetSingleForAutomation use it.
        /// </summary>
        private const string SQL_QUERY_COLUMNS = @"o.database_name as 'Database',
            o.object_name as 'Key',
            t.contributor_name as ContributorCode,
            o.object_type as 'Type',
            o.display_name as 'Name',
            o.description as Description,
            o.visibility as Visibility,
            o.public_can_manage as PublicCanManage,
            o.owner as 'Owner',
            o.created_at as CreatedAt,
            o.modified_by as ModifiedBy,
            o.modified_at as ModifiedAt,
            o.force_update as ForceUpdate,
            o.locked_by as LockedBy";
        /// <summary>
        /// Same select list as SQL_QUERY_COLUMNS but without the contributor column, so it needs
        /// only the alias o. GetArtifactsByFolder uses it because its queries do not join the
        /// object-type table.
        /// </summary>
        private const string OBJECT_COLUMNS = @"o.database_name as 'Database',
            o.object_name as 'Key',
            o.object_type as 'Type',
            o.display_name as 'Name',
            o.description as Description,
            o.visibility as Visibility,
            o.public_can_manage as PublicCanManage,
            o.owner as 'Owner',
            o.created_at as CreatedAt,
            o.modified_by as ModifiedBy,
            o.modified_at as ModifiedAt,
            o.force_update as ForceUpdate,
            o.locked_by as LockedBy";

        /// <summary>
        /// Fixed StatusReason that GetAutomationScriptExceptions writes on every script error row.
        /// Its query reads no reason column for scripts, whereas snapshots and views carry their
        /// own status_reason.
        /// </summary>
        private const string AUTOMATION_ERROR_MESSAGE = "Toad Data Point encountered error when executing  Automation Script.";
        /// <summary>
        /// Maximum number of characters of a snapshot name copied into an event name by
        /// GetSnapshotEventCreateDDL. Longer names are cut to this length before the sequence
        /// suffix is added.
        /// </summary>
        private const int MAX_EVENT_OBJECT_NAME_LENGTH = 48;

        #region Operation artifact with transfer

        /// <summary>
        /// List Artifacts With Transferred Query Info
        /// </summary>
        /// <param name="queryParams"></param>
        /// <returns></returns>
        public ArtifactsTransferList ListArtifactsForTransfer(QueryArtifactTransferParams queryParams)
        {
            // Started before the SQL is built, so the logged time includes SQL construction, the
            // optional count query on page 1, the main query and the folder normalisation.
            Stopwatch sw = Stopwatch.StartNew();

            int totalPages = 0;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // GetListArtifactSQL fills the parameters dictionary as a side effect while it adds
            // WHERE conditions. The same dictionary must then be passed to the main query below,
            // or its @-placeholders would have no values.
            string sql = GetListArtifactSQL(this, queryParams, parameters);

            // Wraps the filtered SQL in a LIMIT clause when valid paging values are given. It
            // reports the real page count only for page 1. For any other page, or when paging is
            // skipped, totalPages comes back as 1.
            sql = AddPagingAndGetTotalPages(this, sql, out totalPages, queryParams);

            ArtifactsTransferList artifacts = new ArtifactsTransferList();
            artifacts.Artifacts = DBHelper.Query<ArtifactTransfer>(sql, parameters, MetaDataDatabaseName);
            // Count is the number of rows on the returned page, not the total number of matching
            // artifacts. TotalPages carries the paging information.
            artifacts.Count = artifacts.Artifacts.Count;
            artifacts.TotalPages = totalPages;

            // Artifacts without a folder come from the LEFT JOIN with no folder id and map to 0 or
            // less. They are rewritten to -1, the root marker that GetArtifactsByFolder also uses
            // for unfiled objects, so callers see one value for "root".
            artifacts.Artifacts.FindAll(x => x.FolderId <= 0).ForEach(x => x.FolderId = -1);

            sw.Stop();
            // Logs the elapsed milliseconds and the complete final SQL text at Info level for
            // every call. Parameter values are not included in the message.
            log.Info("Execute list artifacts query [" + sw.ElapsedMilliseconds.ToString() + "MS]: \n" + sql);

            return artifacts;
        }

        /// <summary>
        /// Transfer Data Script Access
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <param name="oldOwner"></param>
        /// <param name="newOwner"></param>
        public void TransferScriptOwner(string databaseName, string objectName, string oldOwner, string newOwner)
        {
            // Moves a script artifact from its current database to the new owner's personal
            // database and reassigns it in the automation tables, all between START TRANSACTION
            // and COMMIT. Access-history and audit rows move only when their time is at or after
            // the object's created_at, so records older than the current object stay behind.
            // hub_objects is updated after those two statements on purpose: their LEFT JOIN finds
            // created_at through the old database name. If hub_objects moved first, o.created_at
            // would be NULL, the time comparison would fail, and no history would move.
            string sql =
                @"START TRANSACTION;
UPDATE hub_information_schema.ui_folder_object f        SET f.database_name = @new_database_name WHERE f.database_name = @old_database_name AND f.object_name=@object_name;
UPDATE hub_information_schema.hub_object_shares s       SET s.database_name = @new_database_name WHERE s.database_name = @old_database_name AND s.object_name=@object_name;
UPDATE hub_information_schema.hub_object_groups s       SET s.database_name = @new_database_name WHERE s.database_name = @old_database_name AND s.object_name=@object_name;
UPDATE hub_information_schema.hub_object_properties s   SET s.database_name = @new_database_name WHERE s.database_name = @old_database_name AND s.object_name=@object_name;
UPDATE hub_information_schema.hub_object_provenance s   SET s.database_name = @new_database_name WHERE s.database_name = @old_database_name AND s.object_name=@object_name;
UPDATE hub_information_schema.hub_object_access_history h left join hub_information_schema.hub_objects o on h.database_name = o.database_name and h.object_name = o.object_name
                                                        SET h.database_name = @new_database_name WHERE h.database_name = @old_database_name AND h.object_name=@object_name AND h.access_time >= o.created_at;
UPDATE hub_information_schema.hub_audit h left join hub_information_schema.hub_objects o on h.database_name = o.database_name and h.object_name = o.object_name
                                                        SET h.database_name = @new_database_name WHERE h.database_name = @old_database_name AND h.object_name=@object_name AND h.audit_time >= o.created_at;
UPDATE hub_information_schema.ui_tags ui                SET ui.database_name = @new_database_name WHERE ui.database_name = @old_database_name AND ui.object_name=@object_name; 
UPDATE hub_information_schema.hub_objects o             SET o.database_name = @new_database_name, o.owner=@new_owner where o.database_name=@old_database_name and o.object_name=@object_name; 

UPDATE _toad_automation.toad_auto_scripts               SET owner=@new_owner WHERE script_id=@script_id AND owner=@old_owner;
UPDATE _toad_automation.toad_auto_script_variables      SET owner=@new_owner WHERE script_id=@script_id AND owner=@old_owner;
UPDATE _toad_automation.toad_auto_script_schedule       SET owner=@new_owner WHERE script_id=@script_id AND owner=@old_owner;
UPDATE _toad_automation.toad_auto_script_executions     SET owner=@new_owner WHERE script_id=@script_id AND owner=@old_owner;
UPDATE _toad_automation.toad_auto_errors                SET owner=@new_owner WHERE script_id=@script_id AND owner=@old_owner;
UPDATE _toad_automation.toad_auto_script_connection     SET script_owner=@new_owner WHERE script_id=@script_id AND script_owner=@old_owner;

COMMIT;";

            // The target database name is "data_" plus the trimmed new owner, so " u1 " gives
            // "data_u1". This matches the CONCAT('data_', owner) convention in GetRunningScripts.
            // The owner columns themselves receive newOwner as passed, without trimming. The
            // automation rows are matched with the object name as script_id and with the old
            // owner.
            string newDatabaseName = string.Format("data_{0}", newOwner.Trim());
            // The whole multi-statement batch goes through one Execute call, so the START
            // TRANSACTION and COMMIT inside the text wrap every UPDATE on the same connection.
            DBHelper.Execute(sql, new
            {
                new_database_name = newDatabaseName,
                old_database_name = databaseName,
                object_name = objectName,
                new_owner = newOwner,
                script_id = objectName,
                old_owner = oldOwner
            }, UseRallerexAppserverUser);
        }

        /// <summary>
        /// Transfer artifacts Owner
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <param name="newOwner"></param>
        public void TransferArtifactOwner(string databaseName, string objectName, string newOwner)
        {
            // Unlike TransferScriptOwner, only the owner column of the single hub_objects row
            // changes. The artifact stays in its database, and shares, tags, folders and history
            // are not touched.
            string sql =
                @"update hub_information_schema.hub_objects        set owner=@new_owner where database_name=@database_name and object_name=@object_name;";

            DBHelper.Execute(sql, new
            {
                database_name = databaseName,
                object_name = objectName,
                new_owner = newOwner
            }, UseRallerexAppserverUser);
        }

        /// <summary>
        /// Builds the unpaged listing query from the optional filters. Each filter value is
        /// URL-decoded and trimmed before it becomes a parameter, and each filter adds one
        /// condition joined with AND. An empty or null filter adds nothing, except that a missing
        /// type filter adds the exclusion of DATABASE and SCRIPT objects.
        /// </summary>
        private static string GetListArtifactSQL(IConnectionInfo dal, QueryArtifactTransferParams queryParameters, Dictionary<string, object> parameters)
        {
            List<string> cons = new List<string>();

            // The local named owner is reused below to hold the object-name filter and then the
            // type filter. Each time it holds the raw query value before decoding.
            string owner = queryParameters.Owner;
            if (!string.IsNullOrEmpty(owner))
            {
                cons.Add("o.owner = @owner");
                parameters.Add("@owner", HttpUtility.UrlDecode(owner.Trim()));
            }

            owner = queryParameters.ObjectName;
            if (!string.IsNullOrEmpty(owner))
            {
                // RLIKE treats the value as a MySQL regular expression matched anywhere in the
                // text, so "sales" matches both an object_name "q1_sales_v2" and a display name
                // "Sales Q1" under a case-insensitive collation. Regex metacharacters in the input
                // change what matches.
                cons.Add("(o.object_name RLIKE @object_name OR o.display_name RLIKE @object_name)");
                parameters.Add("@object_name", HttpUtility.UrlDecode(owner.Trim()));
            }

            owner = queryParameters.ObjectType;
            if (!string.IsNullOrEmpty(owner))
            {
                cons.Add("o.object_type = @object_type");
                parameters.Add("@object_type", HttpUtility.UrlDecode(owner.Trim()));
            }
            else
            {
                // Exclude internal artifact types.
                cons.Add("o.object_type != 'DATABASE' AND o.object_type != 'SCRIPT'");
            }

            // Artifact visibility.
            string sharedWithUser = queryParameters.SharedWithUser;
            // A comma list of share targets. It restricts results to SHARED artifacts that have at
            // least one hub_object_shares row whose shared_with matches any listed value as a
            // regex.
            if (!string.IsNullOrEmpty(sharedWithUser))
            {
                cons.Add("o.visibility = 'SHARED'");

                // Only the whole string is trimmed, not each piece. "u1, u2" yields "u1" and "
                // u2", and the leading space stays in the second pattern.
                string[] sharedWithList = sharedWithUser.Trim().Split(',');
                string sharedWithCon = string.Empty;
                for (int i = 0; i < sharedWithList.Length; i++)
                {
                    // Each piece gets its own numbered parameter. For "u1,u2" the text becomes "
                    // or os.shared_with RLIKE @shared_with0 or os.shared_with RLIKE
                    // @shared_with1".
                    sharedWithCon = sharedWithCon + " or os.shared_with RLIKE @shared_with" + i;
                    parameters.Add("@shared_with" + i, sharedWithList[i]);
                }
                // Strips the leading " or" (three characters) from the first term, leaving "
                // os.shared_with RLIKE @shared_with0 or ...". Split always returns at least one
                // piece, so there is always a leading " or" to remove.
                sharedWithCon = sharedWithCon.Remove(0, 3);

                // The EXISTS subquery correlates shares to the outer object by database and object
                // name, so an artifact shared with several matching users is still counted once.
                cons.Add("exists (select 1 from hub_object_shares os where o.database_name=os.database_name and o.object_name=os.object_name and (" + sharedWithCon + "))");
            }

            // The INNER JOIN to object types drops objects whose type is not registered. The LEFT
            // JOIN to folder objects keeps unfiled objects with a NULL folder id. DISTINCT removes
            // duplicates the joins can produce. "WHERE 1=1" lets every condition be appended
            // uniformly with a leading AND.
            string sql =
           @"SELECT DISTINCT o.database_name as 'DatabaseName',
    o.object_name as 'ObjectName',
    o.object_type as 'ObjectType',
    o.display_name as 'Name',
    o.visibility as Visibility,
    o.owner as 'Owner',
	ot.contributor_name as ContributorCode,
    fo.folder_id as FolderId
    FROM hub_get_objects AS o 
    INNER JOIN (hub_get_object_types AS ot) ON (o.object_type = ot.object_type) 
    LEFT JOIN (ui_get_folder_objects AS fo) ON (o.object_name = fo.object_name AND o.database_name = fo.database_name) 
    WHERE 1=1 ";
            // Each condition from cons is appended in the order it was added: owner, name, type or
            // type exclusion, then sharing.
            if (cons.Count > 0)
            {
                foreach (string con in cons)
                {
                    sql += " AND " + con;
                }
            }

            return sql;
        }

        /// <summary>
        /// Applies one-based paging. If either value is missing or not an integer, the SQL is
        /// returned unchanged with totalPages 1. A negative page becomes 0, which also skips
        /// paging. A size below 1 becomes 1. Example: page 3, size 20 gives "limit 40,20". On page
        /// 1 with 45 matching rows, totalPages is ceil(45 / 20) = 3.
        /// </summary>
        private string AddPagingAndGetTotalPages(IConnectionInfo dal, string sql, out int totalPages, QueryArtifactTransferParams queryParameters)
        {
            // Default for every path that does not run the count query: paging skipped, invalid
            // input, or any page after the first.
            totalPages = 1;
            string pageNum = queryParameters.PageNum,
                pageSize = queryParameters.PageSize;

            if (string.IsNullOrEmpty(pageNum) || string.IsNullOrEmpty(pageSize))
            {
                return sql;
            }

            int pageNumber;
            int size;
            if (!int.TryParse(pageNum, out pageNumber) || !int.TryParse(pageSize, out size))
            {
                return sql;
            }

            pageNumber = pageNumber < 0 ? 0 : pageNumber;
            // Clamped so the LIMIT offset and row count can never be zero or negative through
            // size. For example, size "0" becomes 1 row per page.
            size = size < 1 ? 1 : size;

            if (pageNumber > 0)
            {
                // The count runs only for the first page, which keeps later page requests to a
                // single query.
                if (pageNumber == 1)
                {
                    // Wraps the complete unpaged query as a derived table, so the count sees the
                    // same DISTINCT rows and filters that the page query returns.
                    string totalCountSql = "select count(*) from (" + sql + ") as re";
                    int totalCount = DBHelper.ExecuteScalar<int>(totalCountSql, null, MetaDataDatabaseName);
                    totalPages = (int)Math.Ceiling((double)totalCount / (double)size);
                }

                // The offset is (page - 1) * size. Page 1 with size 10 gives "limit 0,10", and
                // page 2 gives "limit 10,10".
                return string.Format("select * from ({0}) as re limit {1},{2}", sql, (pageNumber - 1) * size, size);
            }

            return sql;
        }

        #endregion

        #region Operation artifact with blob(workbook or view Data)

        /// <summary>
        /// Lazily creates one ArtifactLinkDAL bound to this instance as its connection info. All
        /// blob and link methods below go through it.
        /// </summary>
        private IArtifactLinkDAL ArtifactLinkDal
        {
            get
            {
                if (_artifactLinkDal == null)
                {
                    _artifactLinkDal = new ArtifactLinkDAL(this);
                }

                return _artifactLinkDal;
            }
        }

        /// <summary>
        /// Get artifact blob by the artifact's object name
        /// </summary>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public List<ArtifactBlob> GetArtifactBlob(string objectName)
        {
            // The blob and link methods in this region forward their argument unchanged to the
            // shared ArtifactLinkDAL and add no checks of their own.
            return ArtifactLinkDal.GetArtifactBlob(objectName);
        }

        /// <summary>
        /// Update artifact blob by the request
        /// </summary>
        /// <param name="artifactBlob"></param>
        public void UpdateArtifactBlob(ArtifactBlob artifactBlob)
        {
            ArtifactLinkDal.UpdateArtifactBlob(artifactBlob);
        }

        /// <summary>
        /// Create artifact blob
        /// </summary>
        /// <param name="artifactBlob"></param>
        public void CreateArtifactBlobStore(ArtifactBlobStore artifactBlob)
        {
            ArtifactLinkDal.CreateArtifactBlobStore(artifactBlob);
        }

        /// <summary>
        /// Create artifact blob with body
        /// </summary>
        /// <param name="artifactBlob"></param>
        public void CreateArtifactBlobStoreConcat(ArtifactBlobStoreConcat artifactBlob)
        {
            ArtifactLinkDal.CreateArtifactBlobStoreConcat(artifactBlob);
        }

        #endregion

        #region Operation artifact link properties

        /// <summary>
        /// Create the artifact link
        /// </summary>
        /// <param name="artifactLink"></param>
        public void CreateArtifactLink(ArtifactLinkEntity artifactLink)
        {
            ArtifactLinkDal.CreateArtifactLink(artifactLink);
        }

        /// <summary>
        /// Get the artifact link by the name
        /// </summary>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public List<ArtifactLink> GetArtifactLinks(string objectName)
        {
            return ArtifactLinkDal.GetArtifactLinks(objectName);
        }

        /// <summary>
        /// Remove the artifact link
        /// </summary>
        /// <param name="artifactLink"></param>
        public void RemoveArtifactLink(ArtifactLinkEntity artifactLink)
        {
            ArtifactLinkDal.RemoveArtifactLink(artifactLink);
        }

        /// <summary>
        /// Remove the artifact links by the object name
        /// </summary>
        /// <param name="objectName"></param>
        public void RemoveAllArtifactLink(string objectName)
        {
            ArtifactLinkDal.RemoveAllArtifactLink(objectName);
        }

        /// <summary>
        /// Create artifact blob
        /// </summary>
        /// <param name="artifactBlob"></param>
        public string CreateArtifactBlob(ArtifactBlob artifactBlob)
        {
            // Returns whatever string ArtifactLinkDAL.CreateArtifactBlob produces for the new
            // blob. This DAL does not inspect or change the result.
            return ArtifactLinkDal.CreateArtifactBlob(artifactBlob);
        }

        #endregion

        #region Operation artifact properties

        /// <summary>
        /// Lazily creates one ArtifactPropertiesDAL bound to this instance. The listing and
        /// per-artifact property lookups below go through it.
        /// </summary>
        private IArtifactPropertiesDAL ArtifactPropertiesDal
        {
            get
            {
                if (_artifactPropertiesDal == null)
                {
                    _artifactPropertiesDal = new ArtifactPropertiesDAL(this);
                }

                return _artifactPropertiesDal;
            }
        }

        /// <summary>
        /// List artifact properties
        /// </summary>
        /// <param name="queryParams"></param>
        /// <returns></returns>
        public ListArtifacts ListArtifactProperties(QueryArtifactParams queryParams)
        {
            // The property lookups here forward directly to ArtifactPropertiesDAL. The
            // artifactNames arguments are passed through as the caller gave them, documented as a
            // comma-separated list of object names.
            return ArtifactPropertiesDal.ListArtifactProperties(queryParams);
        }

        /// <summary>
        /// Get all folder list
        /// </summary>
        /// <returns></returns>
        public List<FolderEntity> GetAllFoldersList()
        {
            // Builds a new FolderDAL on every call and gives it this instance, so the folder query
            // runs with this DAL's connection settings.
            FolderDAL folderDal = new FolderDAL();
            return folderDal.ListSimpleFolders(this);
        }

        /// <summary>
        /// Get artifact folder list for the artifact
        /// </summary>
        /// <param name="artifactNames">artifactName1,artifactName2,artifactName3</param>
        /// <returns></returns>
        public List<ArtifactFolder> GetArtifactFolderList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetArtifactFolderList(artifactNames);
        }

        /// <summary>
        /// Get artifact tags for the artifact
        /// </summary>
        /// <param name="artifactNames"></param>
        /// <returns></returns>
        public List<ArtifactTagEntity> GetArtifactTagsList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetArtifactTagsList(artifactNames);
        }

        /// <summary>
        /// Get shared user list for the artifact
        /// </summary>
        /// <param name="artifactNames"></param>
        /// <returns></returns>
        public List<ArtifactSharedMemberEntity> GetSharedUserList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetSharedUserList(artifactNames);
        }

        /// <summary>
        /// Get shared group list for the artifact
        /// </summary>
        /// <param name="artifactNames"></param>
        /// <returns></returns>
        public List<ArtifactSharedMemberEntity> GetSharedGroupList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetSharedGroupList(artifactNames);
        }

        /// <summary>
        /// Get the artifact link list for the artifact
        /// </summary>
        /// <param name="artifactNames"></param>
        /// <returns></returns>
        public List<ArtifactLinkEntity> GetArtifactLinkList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetArtifactLinkList(artifactNames);
        }

        /// <summary>
        /// Get the artifact extra properties list for the artifact
        /// </summary>
        /// <param name="artifactNames"></param>
        /// <returns></returns>
        public List<ArtifactExtraProperties> GetExtraPropertiesList(string artifactNames)
        {
            return ArtifactPropertiesDal.GetExtraPropertiesList(artifactNames);
        }

        /// <summary>
        /// Update Artifact Display Name
        /// </summary>
        /// <param name="artifact"></param>
        public void UpdateArtifactDisplayName(ArtifactNameBase artifact)
        {
            // A null artifact makes this a no-op. Otherwise the key parameters from ArtifactUtils
            // get the display_name value, and hub_object_set_display_name does the update.
            if (artifact == null)
            {
                return;
            }

            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(artifact);
            parameters.Add("display_name", artifact.DisplayName);

            DBHelper.CallStoredProcedure(
                        "hub_object_set_display_name",
                        parameters,
                        null);
        }

        /// <summary>
        /// Add Artifact Tag
        /// </summary>
        /// <param name="artifact"></param>
        public void AddArtifactTag(ArtifactTagEntity artifact)
        {
            // A null entity is ignored. One tag per call is added through ui_tag_add, so adding
            // several tags means several calls.
            if (artifact == null)
            {
                return;
            }

            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(artifact);
            parameters.Add("tag", artifact.Tag);

            DBHelper.CallStoredProcedure(
                        "ui_tag_add",
                        parameters,
                        null);
        }

        /// <summary>
        /// Clear Artifact Tags
        /// </summary>
        /// <param name="artifact"></param>
        public void ClearArtifactTag(ArtifactKey artifact)
        {
            // Removes every tag of the artifact through ui_tag_clear. To replace tags, call this
            // first and then AddArtifactTag once per tag.
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(artifact);

            DBHelper.CallStoredProcedure(
                        "ui_tag_clear",
                        parameters,
                        null);
        }

        /// <summary>
        /// Set Force Update
        /// </summary>
        /// <param name="artifact"></param>
        /// <param name="forceUpdate"></param>
        public void SetForceUpdate(ArtifactKey artifact, bool forceUpdate)
        {
            // The bool is handed to hub_object_set_force_update as is. The stored value comes back
            // as the ForceUpdate column in the select lists above.
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(artifact);
            parameters.Add("force_update", forceUpdate);

            DBHelper.CallStoredProcedure(
                        "hub_object_set_force_update",
                        parameters,
                        null);
        }

        /// <summary>
        /// Get AllSharedWiths
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public List<SharedMember> GetAllSharedWiths(string databaseName, string objectName)
        {
            // The same key object serves both queries. User shares fill UserName and group shares
            // fill GroupName, and the merged list holds users first, then groups.
            object parameters = ArtifactUtils.GetArtifactKeyObject(databaseName, objectName);

            string sql = @"SELECT shared_with as UserName, can_manage as CanManage FROM hub_get_object_shares where database_name=@database_name AND object_name=@object_name";
            List<SharedMember> sharedWiths = DBHelper.Query<SharedMember>(sql, parameters, MetaDataDatabaseName);

            sql = @"SELECT shared_with as GroupName, can_manage as CanManage FROM hub_get_object_groups where database_name=@database_name AND object_name=@object_name";
            List<SharedMember> groupWiths = DBHelper.Query<SharedMember>(sql, parameters, MetaDataDatabaseName);

            sharedWiths.AddRange(groupWiths);
            foreach (SharedMember shared in sharedWiths)
            {
                // Normalises each raw can_manage value through ToBoolean and renders it as bool
                // text, so callers always see "True" or "False" whatever the column type.
                shared.CanManage = shared.CanManage.ToBoolean().ToString(CultureInfo.CurrentCulture);
            }
            return sharedWiths;
        }

        /// <summary>
        /// Update Artifact Permission, description,visibility & public manage
        /// </summary>
        /// <param name="artifact"></param>
        public void UpdatePermissionBaseInfo(ArtifactPermissionBaseInfo artifact)
        {
            if (artifact == null)
            {
                return;
            }

            // Description, visibility and the public-manage flag are sent together in one
            // hub_share_object call. All three are overwritten each time, so callers must pass the
            // current values of any they do not mean to change.
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(artifact);
            parameters.Add("description", artifact.Description);
            parameters.Add("visibility", artifact.Visibility);
            parameters.Add("public_can_manage", artifact.PublicCanManage);

            DBHelper.CallStoredProcedure(
                        "hub_share_object",
                        parameters,
                        null);
        }

        /// <summary>
        /// ShareAddUser
        /// </summary>
        /// <param name="member"></param>
        public void ShareAddUser(ArtifactSharedMemberEntity member)
        {
            if (member == null)
            {
                return;
            }

            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(member);
            parameters.Add("shared_with", member.SharedWith);
            // CanManage is held as text on the entity and converted with ToBoolean here, so the
            // procedure receives a bool.
            parameters.Add("can_manage", member.CanManage.ToBoolean());

            DBHelper.CallStoredProcedure(
                        "hub_share_add_user",
                        parameters,
                        null);
        }

        /// <summary>
        /// ShareAddGroup
        /// </summary>
        /// <param name="member"></param>
        public void ShareAddGroup(ArtifactSharedMemberEntity member)
        {
            if (member == null)
            {
                return;
            }

            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(member);
            parameters.Add("shared_with", member.SharedWith);
            // Same parameter shape as ShareAddUser. Only the procedure differs, which stores the
            // share as a group share.
            parameters.Add("can_manage", member.CanManage.ToBoolean());

            DBHelper.CallStoredProcedure(
                        "hub_share_add_group",
                        parameters,
                        null);
        }

        /// <summary>
        /// ShareRemoveUser
        /// </summary>
        /// <param name="member"></param>
        public void ShareRemoveUser(ArtifactSharedMemberEntity member)
        {
            if (member == null)
            {
                return;
            }

            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(member);
            // Only the key and the member name are needed to remove a share. No can_manage value
            // is sent.
            parameters.Add("shared_with", member.SharedWith);

            DBHelper.CallStoredProcedure(
                        "hub_share_remove_user",
                        parameters,
                        null);
        }

        /// <summary>
        /// ShareRemoveGroup
        /// </summary>
        /// <param name="member"></param>
        public void ShareRemoveGroup(ArtifactSharedMemberEntity member)
        {
            if (member == null)
            {
                return;
            }

            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(member);
            // Group counterpart of ShareRemoveUser, calling hub_share_remove_group with the same
            // parameters.
            parameters.Add("shared_with", member.SharedWith);

            DBHelper.CallStoredProcedure(
                        "hub_share_remove_group",
                        parameters,
                        null);
        }

        /// <summary>
        /// Grant Object
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <param name="userName"></param>
        public void GrantObject(string databaseName, string objectName, string userName)
        {
            // Grants access to the named user through hub_object_grant, keyed by the explicit
            // database and object names rather than an entity.
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(databaseName, objectName);
            parameters.Add("username", userName);

            DBHelper.CallStoredProcedure(
                        "hub_object_grant",
                        parameters,
                        null);
        }

        #endregion

        #region Data blob

        /// <summary>
        /// Get BlobLink
        /// </summary>
        /// <param name="blobName"></param>
        /// <returns></returns>
        public string GetBlobLink(string blobName)
        {
            // Returns the first linked_blob_name whose link to the given blob has the
            // ASSOCIATEDCONNECTIONS relationship. Other relationship types are ignored.
            string sql = @"select linked_blob_name from hub_get_blob_links where blob_name=@blob_name and relationship='ASSOCIATEDCONNECTIONS'";

            return DBHelper.ExecuteScalar<string>(sql, new { blob_name = blobName }, MetaDataDatabaseName);
        }

        #endregion

        #region Others

        /// <summary>
        /// Set Session Variable
        /// </summary>
        /// <param name="sessionName"></param>
        /// <param name="sessionValue"></param>
        public void SetSessionVariable(string sessionName, string sessionValue)
        {
            // Both name and value are formatted straight into the statement text, so the value
            // must already be valid SQL. For example, ("x", "'abc'") gives "SET @x = 'abc';",
            // while an unquoted word would be read as a column or keyword.
            string sql = string.Format(CultureInfo.CurrentCulture, "SET @{0} = {1};", sessionName, sessionValue);

            DBHelper.Execute(sql);
        }

        /// <summary>
        /// Set notifaction for moved.
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <param name="folderId">-1:Root; >= 0:Destination Folder</param>
        public void CreateNotifactionForObjectMove(string databaseName, string objectName, int folderId)
        {
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(databaseName, objectName);
            // Any folderId of 0 or less goes to the procedure as NULL, the root destination. That
            // means a folder id of 0 is treated the same as -1 here.
            parameters.Add("folder_id", folderId <= 0 ? (object)DBNull.Value : (object)folderId);

            DBHelper.CallStoredProcedure("hub_notification_create_for_object_move", parameters, null);
        }

        public void CreateNotificationForShared(string databaseName, string objectName, string shareWith, bool canManage)
        {
            // Records a notification that the artifact was shared with shareWith, including
            // whether that member can manage it.
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(databaseName, objectName);
            parameters.Add("shared_with", shareWith);
            parameters.Add("can_manage", canManage);

            DBHelper.CallStoredProcedure("hub_notification_create_for_shared", parameters, null);
        }

        public void CreateNotificationForUnShared(string databaseName, string objectName, string shareWith)
        {
            // Records an unshare notification for shareWith. Unlike CreateNotificationForShared,
            // no management flag is sent.
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(databaseName, objectName);
            parameters.Add("shared_with", shareWith);

            DBHelper.CallStoredProcedure("hub_notification_create_for_unshared", parameters, null);
        }

        /// <summary>
        /// Get extra properties
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public List<PropertyEntity> ListExtraProperties(string databaseName, string objectName)
        {
            // Returns every name and value pair stored for the artifact. An artifact with no extra
            // properties gives an empty list.
            string sql = @"select property_name as PropertyName, property_value as PropertyValue from hub_get_object_extra_properties where database_name = @database_name and object_name = @object_name";
            return DBHelper.Query<PropertyEntity>(sql, ArtifactUtils.GetArtifactKeyObject(databaseName, objectName), MetaDataDatabaseName);
        }

        public void SetExtraProperty(string databaseName, string objectName, string propertyName, string propertyValue)
        {
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(databaseName, objectName);
            parameters.Add("property_name", propertyName);
            // Null or empty values are sent as DBNull, so the procedure stores NULL rather than an
            // empty string.
            parameters.Add("property_value", !string.IsNullOrEmpty(propertyValue) ? propertyValue as object : DBNull.Value);

            DBHelper.CallStoredProcedure("hub_object_set_extra_property", parameters, null);
        }

        /// <summary>
        /// Get artifact tags
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public List<string> GetArtifactTags(string databaseName, string objectName)
        {
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(databaseName, objectName);

            // Returns tags in whatever order ui_get_object_tags yields them, one string per row.
            string sql = @"SELECT tag FROM ui_get_object_tags WHERE database_name = @database_name AND object_name = @object_name";
            return DBHelper.Query<string>(sql, parameters, MetaDataDatabaseName);
        }

        /// <summary>
        /// Get the version and eTag
        /// </summary>
        /// <param name="databaseName">Database name</param>
        /// <param name="objectName">Object name</param>
        /// <returns></returns>
        public ArtifactVersionAndETag GetVersionAndETag(string databaseName, string objectName)
        {
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(databaseName, objectName);

            // The blob row is matched by using the artifact's object name as blob_name. Artifacts
            // without a blob give whatever QueryOne returns for no row.
            string sql = @"select version as 'Version', etag as ETag from hub_get_blobs where database_name = @database_name and blob_name = @object_name";

            return DBHelper.QueryOne<ArtifactVersionAndETag>(sql, parameters);
        }

        /// <summary>
        ///Add access history record for artifact
        /// </summary>
        /// <param name="entity">enity</param>
        public void AddAccessHistoryForArtifact(ArtifactAccessEntity entity)
        {
            // A null entity is ignored. sub_object_name and operation are sent as given next to
            // the key, and hub_add_object_access_record stores one record per call.
            if (entity == null)
            {
                return;
            }
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(entity.DatabaseName, entity.ObjectName);
            parameters.Add("sub_object_name", entity.SubObjectName);
            parameters.Add("operation", entity.Operation);

            DBHelper.CallStoredProcedure("hub_add_object_access_record", parameters, null);
        }

        /// <summary>
        /// Rename view
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <param name="newName"></param>
        public void RenameView(string databaseName, string objectName, string newName)
        {
            // Built by hand rather than through ArtifactUtils because hub_rename_view expects
            // view_name and new_view_name instead of the usual object_name key.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("database_name", databaseName);
            parameters.Add("view_name", objectName);
            parameters.Add("new_view_name", newName);

            DBHelper.CallStoredProcedure("hub_rename_view", parameters, null);
        }

        public void RenameDataset(string databaseName, string objectName, string newName)
        {
            // Dataset counterpart of RenameView. The procedure takes dataset_name and
            // new_dataset_name.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("database_name", databaseName);
            parameters.Add("dataset_name", objectName);
            parameters.Add("new_dataset_name", newName);

            DBHelper.CallStoredProcedure("hub_rename_dataset", parameters, null);
        }

        /// <summary>
        /// Lock artifact
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        public void LockArtifact(string databaseName, string objectName)
        {
            // Locks the artifact through hub_lock_object. The lock holder is read back as LockedBy
            // in the select lists above.
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(databaseName, objectName);

            DBHelper.CallStoredProcedure("hub_lock_object", parameters, null);
        }

        /// <summary>
        /// UnLock artifact
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        public void UnLockArtifact(string databaseName, string objectName)
        {
            // Releases the lock taken by LockArtifact through hub_unlock_object, using the same
            // key.
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(databaseName, objectName);

            DBHelper.CallStoredProcedure("hub_unlock_object", parameters, null);
        }

        /// <summary>
        /// Update ModifiedBy And ModifiedAt
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        public void UpdateModifiedInfomation(string databaseName, string objectName)
        {
            // Calls hub_update_object. UpdateScriptSchedule and UpdateSnapshotSchedule call this
            // as their last step, after all schedule changes.
            Dictionary<string, object> parameters = ArtifactUtils.GetArtifactKeyParams(databaseName, objectName);

            DBHelper.CallStoredProcedure("hub_update_object", parameters, null);
        }

        /// <summary>
        /// Checks whether the given contributor name is exists in hub_get_object_contributors
        /// </summary>
        /// <param name="contributorName">Contributor name</param>
        /// <returns></returns>
        public bool IsContributorsExists(string contributorName)
        {
            // SELECT EXISTS yields 0 or 1 and is read as a bool. The contributor name must match
            // exactly, as far as the column's collation requires.
            string sql = @"select exists (SELECT * FROM hub_get_object_contributors where contributor_name = @contributor_name)";

            return DBHelper.ExecuteScalar<bool>(sql, new { contributor_name = contributorName }, MetaDataDatabaseName);
        }

        /// <summary>
        /// Check whether artifact types exist.
        /// </summary>
        /// <param name="objectType">Object type</param>
        /// <returns></returns>
        public bool IsObjectTypeExists(string objectType)
        {
            // Same EXISTS pattern as IsContributorsExists, against the registered object types.
            string sql = @"select exists (SELECT * FROM hub_get_object_types where object_type = @object_type)";

            return DBHelper.ExecuteScalar<bool>(sql, new { object_type = objectType }, MetaDataDatabaseName);
        }

        /// <summary>
        /// Get notification users
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public List<string> GetNotificationUsers(string databaseName, string objectName)
        {
            // Returns enabled users that hub_user_can_access accepts for the object, leaving out
            // root and the connection's own MySQL account. SUBSTRING_INDEX(USER(), '@', 1) keeps
            // the part before the host, so "svc@host" becomes "svc".
            string sql = @"SELECT u.username FROM hub_get_all_users u WHERE hub_user_can_access(@database_name, @object_name, null, u.username)
                           AND u.enabled = 1 AND u.username != 'root' AND u.username != SUBSTRING_INDEX(USER(), '@', 1)";

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@database_name", databaseName);
            parameters.Add("@object_name", objectName);

            return DBHelper.Query<string>(sql, parameters, MetaDataDatabaseName);
        }

        public ArtifactContentDataOfHubObject GetArtifactContentOfHubObject(GetArtifactContentParams queryParams)
        {
            // A new GetArtifactContentDAL is created per call. The hub-object and file variants
            // receive this instance as connection info, while the script variant is given only the
            // query parameters.
            GetArtifactContentDAL getArtifactContentDal = new GetArtifactContentDAL();

            return getArtifactContentDal.GetArtifactContentOfHubObject(this, queryParams);
        }

        public ArtifactContentDataOfScript GetArtifactContentOfScript(GetArtifactContentParams queryParams)
        {
            GetArtifactContentDAL getArtifactContentDal = new GetArtifactContentDAL();

            return getArtifactContentDal.GetArtifactContentOfScript(queryParams);
        }

        public ArtifactContentDataOfFile GetArtifactContentOfFile(GetArtifactContentParams queryParams)
        {
            GetArtifactContentDAL getArtifactContentDal = new GetArtifactContentDAL();

            return getArtifactContentDal.GetArtifactContentOfFile(this, queryParams);
        }
        #endregion

        #region Get Xquery Object List

        /// <summary>
        /// [pragma:is_multi_threads_safe true]
        /// Get Xquery Object List
        /// </summary>
        /// <returns></returns>
        public List<XQueryObjectListEntity> GetArtifactXQueryObjectList(string artifactQueryText, object parameters = null)
        {
            List<XQueryObjectListEntity> xQueryObjectListEntities = new List<XQueryObjectListEntity>();

            // xquery section must has object_name and object_type 2 columns.
            string xQueryObjectList = "/*XQUERY_OBJECT_LIST*/ " + artifactQueryText;
            List<ArtifactKeyInfoXQueryObject> xQueryObjectList_entities = DBHelper.Query<ArtifactKeyInfoXQueryObject>(xQueryObjectList, parameters);

            foreach (ArtifactKeyInfoXQueryObject xQueryObjectListEntity in xQueryObjectList_entities)
            {
                xQueryObjectListEntities.Add(new XQueryObjectListEntity()
                {
                    DatabaseName = Utils.GetStringValue(xQueryObjectListEntity.database_name),
                    ObjectName = Utils.GetStringValue(xQueryObjectListEntity.object_name),
                    ObjectType = Utils.GetStringValue(xQueryObjectListEntity.object_type)
                });
            }

            return xQueryObjectListEntities;
        }

        /// <summary>
        /// [pragma:is_multi_threads_safe true]
        /// Get Xquery Object List
        /// </summary>
        /// <returns></returns>
        public List<XQueryObjectListEntity> GetArtifactXQueryObjectList(string databaseName, string objectName, string objectType = "VIEW")
        {
            // Builds "SELECT * from `db`.`obj`" with backquoted identifiers and sends it through
            // the marker overload above, along with the artifact key as parameters.
            return this.GetArtifactXQueryObjectList("SELECT * from " + QuoteIdentifier(databaseName) + "." + QuoteIdentifier(objectName), ArtifactUtils.GetArtifactKeyObject(databaseName, objectName));
        }

        /// <summary>
        /// [pragma:is_multi_threads_safe true]
        /// Get Database ProviderName
        /// </summary>
        /// <returns></returns>
        public ICollection<string> GetArtifactDatabaseProviders(ICollection<string> databases)
        {
            // A null collection gives an empty set without querying. Each name becomes its own
            // placeholder, so {"a", "b"} gives "in (@database_name0, @database_name1)".
            ICollection<string> providerNames = new HashSet<string>();
            if (databases == null)
            {
                return providerNames;
            }

            Dictionary<string, object> sql_params = new Dictionary<string, object>();
            StringBuilder sql = new StringBuilder("SELECT provider_name as ProviderName FROM hub_get_databases WHERE database_name in (");
            string tempSeparator = "";
            int index = 0;
            foreach (string databaseName in databases)
            {
                sql.Append(tempSeparator);
                // The separator is empty before the first name and ", " afterwards, which avoids a
                // trailing comma without a later trim.
                tempSeparator = ", ";
                string paramName = "@database_name" + index++;
                sql.Append(paramName);
                sql_params.Add(paramName, databaseName);
            }
            sql.Append(")");

            string sqlText = sql.ToString();

            List<ArtifactDatabaseProvidersEntity> providers = DBHelper.Query<ArtifactDatabaseProvidersEntity>(sqlText, sql_params);
            foreach (ArtifactDatabaseProvidersEntity provider in providers)
            {
                provider.ProviderName = Utils.GetStringValue(provider.ProviderName);

                // Provider names are normalised first, then collected in a HashSet, so two
                // databases on the same provider add one entry.
                if (!providerNames.Contains(provider.ProviderName))
                {
                    providerNames.Add(provider.ProviderName);
                }
            }

            return providerNames;
        }

        /// <summary>
        /// Update all uncached artifact table row counts to hub meta table hub_table_meta
        /// </summary>
        public List<HubTableMeta> ListAndUpdateHubTableMeta()
        {
            // list tables which does not have row count information in hub meta table hub_table_meta.
            string sql =
                @"SELECT tb.database_name, tb.subtable_name, tb.remote_data_object, htm.last_update is null as meta_exist " +
                "FROM hub_information_schema.hub_get_tables tb " +
                " inner join hub_information_schema.hub_get_objects ho on ho.database_name = tb.database_name and ho.object_name = tb.subtable_name" +
                " left join " +
                " hub_information_schema.hub_get_hub_table_meta htm on htm.database_name = tb.database_name and htm.remote_data_object = tb.remote_data_object" +
                " where ho.object_type = 'TABLE' " +
                " AND tb.database_name in (select database_name from hub_information_schema.hub_get_databases where upper(provider_name) like '%ODBC%') " +
                " and htm.last_update is null " +
                " and substring(tb.subtable_name, 1, 1) != '_' " +
                " and substring(tb.subtable_name, 1, 4) != 'ola_' " +
                " and substring(tb.subtable_name, 1, 9) != 'subquery_' " +
                " and substring(tb.subtable_name, 1, 9) != 'filtered_' " +
                " and substring(tb.subtable_name, 1, 9) != 'narrowed_' ";

            // The listing query keeps TABLE objects in databases whose provider name contains
            // ODBC, have no hub_get_hub_table_meta row for their remote object, and have names
            // that do not start with "_", "ola_", "subquery_", "filtered_" or "narrowed_". Because
            // only rows without last_update pass, the fourth column, read into Exist, is true for
            // every row. The counts are only returned to the caller. This method writes nothing to
            // the metadata table.
            List<HubTableMeta> tables = new List<HubTableMeta>();

            // One connection and one command serve both the listing and every count. The listing
            // reader is disposed before the loop reuses the command, which MySQL requires because
            // a connection allows only one open reader.
            using (IDbConnection connection = Connector.GetOpenConnection(true, MetaDataDatabaseName, false))
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            HubTableMeta tmpTable = new HubTableMeta();
                            // Columns are read by position in select order: database, subtable
                            // name, remote object, then the meta flag.
                            tmpTable.DatabaseName = reader.GetString(0);
                            tmpTable.TableName = reader.GetString(1);
                            tmpTable.RemoteDataObject = reader.GetString(2);
                            tmpTable.Exist = reader.GetBoolean(3);
                            tables.Add(tmpTable);
                        }
                    }

                    // get the row count for each listed table.
                    foreach (HubTableMeta table in tables)
                    {
                        try
                        {
                            // A full COUNT(*) over the backquoted database and table, run for each
                            // listed table.
                            sql = "SELECT COUNT(*) FROM " + QuoteIdentifier(table.DatabaseName) + "." + QuoteIdentifier(table.TableName);

                            command.CommandText = sql;

                            using (IDataReader reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    // When the count fails, the catch below logs the statement and
                                    // moves on. That table keeps the RowCount value HubTableMeta
                                    // starts with, and the other tables are still counted.
                                    table.RowCount = reader.GetInt64(0);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error("Error in send remote count query: " + sql, ex);
                        }
                    }
                }
            }

            return tables;
        }

        public ExecutionStatus GetExecutionStatus(string owner, string scriptId)
        {
            // The owner and script id are wrapped in ScriptParameters, and the current local time
            // is passed as the fallback for a missing next_execution.
            ScriptParameters scriptParam = new ScriptParameters
            {
                Owner = owner,
                ScriptId = scriptId
            };

            return GetExecutionStatusFromDB(scriptParam, DateTime.Now);
        }

        #endregion

        #region toad auto script

        /// <summary>
        /// Gets the URL for toad automation service.
        /// </summary>
        /// <returns>
        /// The URL for toad automation service
        /// </returns>
        public string GetToadAutomationServicURL()
        {
            // Returns the first app-server base address that matches the LIKE pattern, read
            // through ExecuteScalar against the metadata database. With no match the result is
            // whatever Utils.GetStringValue gives for null.
            string sql = @"select base_address from hub_information_schema.hub_get_app_server where base_address like '%ToadAutomationService%'";

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, null, MetaDataDatabaseName));
        }

        public string GetToadAutomationServicURLInternal()
        {
            string sql = @"select base_address from hub_information_schema.hub_get_app_server where base_address like '%ToadAutomationService%'";

            // Same lookup as GetToadAutomationServicURL, but through DBHelper.QueryOne with its
            // third argument set to true instead of ExecuteScalar.
            return Utils.GetStringValue(DBHelper.QueryOne<string>(sql, null, true));
        }

        public List<ArtifactVariable> GetArtifactVariable(string scriptId, string owner, string name)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // A variable is identified by script id, owner and name together. The query runs
            // through QueryAutomation, and the description, type and default value are normalised
            // per row.
            string sql = @"SELECT description as Description, type as Type, default_value as DefaultValue FROM _toad_automation.toad_auto_get_all_variables WHERE script_id = @script_id and owner = @owner and name = @name";

            parameters.Add("@script_id", scriptId);
            parameters.Add("@owner", owner);
            parameters.Add("@name", name);

            List<ArtifactVariable> avList = DBHelper.QueryAutomation<ArtifactVariable>(sql, parameters);
            foreach (ArtifactVariable av in avList)
            {
                av.Description = Utils.GetStringValue(av.Description);
                av.Type = Utils.GetStringValue(av.Type);
                av.DefaultValue = Utils.GetStringValue(av.DefaultValue);
            }

            return avList;
        }

        public void AddArtifactVariable(ArtifactVariable param)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Parameter names here carry the @ prefix and are mapped to the camel-case names
            // toad_auto_add_variable expects. Value and DefaultValue are sent as two separate
            // arguments.
            parameters.Add("@ownerName", param.Owner);
            parameters.Add("@scriptName", param.ScriptId);
            parameters.Add("@varName", param.Name);
            parameters.Add("@VarDescription", param.Description);
            parameters.Add("@varType", param.Type);
            parameters.Add("@varDefaultValue", param.DefaultValue);
            parameters.Add("@varValue", param.Value);

            DBHelper.CallStoredProcedureAutomation("_toad_automation.toad_auto_add_variable", parameters, null);
        }

        public void SetScriptScheduleInitial(ScriptParameters param)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@ownerName", param.Owner);
            parameters.Add("@objectName", param.ScriptId);
            parameters.Add("@startTime", param.ExecutionStart);
            // doNow is always true, so this initial schedule call always asks for immediate
            // execution at ExecutionStart.
            parameters.Add("@doNow", true);

            DBHelper.CallStoredProcedureAutomation("_toad_automation.toad_auto_set_script_schedule_initial", parameters, null);
        }

        public string GetScriptLastExecuted(ScriptParameters param, DateTime defaultValue)
        {
            //skip checking if status is error - HANDLE BY OTHER MIDDLEWARE METHOD
            string sql = @"select last_executed from _toad_automation.toad_auto_get_all_scripts where owner=@owner and script_id=@script_id";
            Dictionary<string, object> sqlParameters = new Dictionary<string, object>();
            sqlParameters.Add("@script_id", param.ScriptId);
            sqlParameters.Add("@owner", param.Owner);

            string lastExecuted = string.Empty;
            using (IDbConnection connection = Connector.GetAutomationOpenConnection())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                RALLEREXService.DBConnector.DBHelper.SetParameters(command, sqlParameters);
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // A NULL last_executed falls back to defaultValue. The chosen time is
                        // formatted with DB_DATETIME_FORMAT and the invariant culture, so
                        // GetScriptExecutions can compare it against execution_start.
                        lastExecuted = (reader.IsDBNull(0) ? defaultValue : reader.GetDateTime(0)).ToString(DB_DATETIME_FORMAT, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // No script row also falls back to defaultValue. The method therefore
                        // always returns a formatted timestamp, never an empty string.
                        lastExecuted = defaultValue.ToString(DB_DATETIME_FORMAT, CultureInfo.InvariantCulture);
                    }
                    return lastExecuted;
                }
            }
        }

        public bool GetScriptExecutions(ScriptParameters param, string lastExecuted, out string status)
        {
            status = string.Empty;
            // Reports whether any execution of the script started strictly after lastExecuted.
            // Only the first row the server returns is read, and its status goes out through
            // status, which stays empty when there is none.
            bool hasExecution = false;

            string sql = @"select se.status from _toad_automation.toad_auto_script_executions se where se.owner = @owner and se.script_id = @script_id and se.execution_start > @last_executed";
            Dictionary<string, object> sqlParameters = new Dictionary<string, object>();
            sqlParameters.Add("@script_id", param.ScriptId);
            sqlParameters.Add("@owner", param.Owner);
            // lastExecuted is bound as text and compared with execution_start by MySQL. It is
            // expected in the DB_DATETIME_FORMAT layout that GetScriptLastExecuted produces.
            sqlParameters.Add("@last_executed", lastExecuted);
            using (IDbConnection connection = Connector.GetAutomationOpenConnection())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                RALLEREXService.DBConnector.DBHelper.SetParameters(command, sqlParameters);
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        hasExecution = true;
                        status = Utils.GetStringValue(reader, 0);
                    }
                }
            }
            return hasExecution;
        }

        public string GetScriptErrorMessage(ScriptParameters param)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // Reads the exit code of an execution that started after ExecutionStart. ExecuteScalar
            // takes the first such row.
            string sql = @"SELECT exit_code FROM _toad_automation.toad_auto_get_all_script_executions where owner=@owner and script_id=@script_id and execution_start>@execution_start";
            parameters.Add("@script_id", param.ScriptId);
            parameters.Add("@owner", param.Owner);
            parameters.Add("@execution_start", param.ExecutionStart);

            string errorDetailMsg = string.Empty;

            string exitCode = DBHelper.ExecuteScalarAutomation<string>(sql, parameters);
            if (!string.IsNullOrEmpty(exitCode))
            {
                // The leading space lets the result be appended straight to a message. Exit code
                // "3" gives " (Exit Code:3)", and no code gives an empty string.
                errorDetailMsg = string.Format(" (Exit Code:{0})", exitCode);
            }

            return errorDetailMsg;
        }

        public bool AutomationScriptExists(string scriptId, string owner)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@script_id", scriptId);
            parameters.Add("@owner", owner);

            // True only when a script row exists for exactly this script id and owner pair. The
            // same id under a different owner does not count.
            string sql = @"SELECT EXISTS (select * from _toad_automation.toad_auto_scripts where script_id=@script_id AND owner = @owner)";

            return DBHelper.ExecuteScalarAutomation<bool>(sql, parameters);
        }

        #endregion

        /// <summary>
        /// Get script execution status
        /// 
        /// the following are two parts of the script execution status
        /// 1. check the status of script from toad_auto_get_all_script
        /// 2. if the script finished, then select from toad_auto_get_all_script_executions to see the status
        /// 
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <param name="defaultValue">the datetime stored in database, it defaults to script's last_execution</param>
        public ExecutionStatus GetExecutionStatusFromDB(ScriptParameters param, DateTime defaultValue)
        {
            // Determines status in two steps. First it reads the script's next_execution, and a
            // disabled or unscheduled script has no row and gives NONE. Then it looks for an
            // execution that started after that time. Running, done and error rows map
            // case-insensitively to RUNNING, DONE and ERROR, and any other non-empty text falls
            // through to NONE. With no such row, a next_execution already in the past means
            // QUEUED; otherwise the result is NONE. Example: next run 10:00, now 10:05, no
            // executions since 10:00, so QUEUED.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@script_id", param.ScriptId);
            parameters.Add("@owner", param.Owner);

            string sql = @"select next_execution,status from _toad_automation.toad_auto_get_all_scripts where owner=@owner and script_id=@script_id and isnull(next_execution)=false";

            using (IDbConnection connection = Connector.GetAutomationOpenConnection())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                // The parameters are attached once. The second query reuses this command and needs
                // the same @owner and @script_id values, so they are not set again.
                RALLEREXService.DBConnector.DBHelper.SetParameters(command, parameters);
                string sqlDatabaseExecutionStartTime;
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        //IF script is disabled, this will return no next exection
                        return ExecutionStatus.NONE;//There is no execution, so if the user triggers an execution, it will start now.
                    }
                    // Only column 0 (next_execution) is read, and the selected status column is
                    // not used. defaultValue replaces a NULL time, and the result is formatted so
                    // it can be placed into the next query as text.
                    sqlDatabaseExecutionStartTime = Utils.GetDateTimeValue(reader, 0, defaultValue).ToString(DB_DATETIME_FORMAT, CultureInfo.InvariantCulture);
                    // The formatted time is placed into the SQL as a quoted literal, while owner
                    // and script id stay as the parameters already bound to the command.
                    sql = String.Format(@"select se.status from _toad_automation.toad_auto_script_executions se where se.owner = @owner and se.script_id = @script_id and se.execution_start > '{0}'", sqlDatabaseExecutionStartTime);
                }

                command.CommandText = sql;
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        string status = Utils.GetStringValue(reader, 0);
                        if (string.IsNullOrEmpty(status))
                        {
                            return ExecutionStatus.NONE;   //There is no running status yet.
                        }
                        else if (status.Equals("running", StringComparison.OrdinalIgnoreCase))
                        {
                            return ExecutionStatus.RUNNING;   //There is a running status row so return RUNNING.
                        }
                        else if (status.Equals("done", StringComparison.OrdinalIgnoreCase))
                        {
                            return ExecutionStatus.DONE;
                        }
                        else if (status.Equals("error", StringComparison.OrdinalIgnoreCase))
                        {
                            return ExecutionStatus.ERROR;
                        }
                    }
                    else  //There is no running status yet.
                    {
                        DateTime currentTime = DateTime.Now;
                        // The time is parsed back from the formatted string and compared with
                        // local time. A strictly later current time means the scheduled start has
                        // passed without an execution row.
                        DateTime execStarted = Convert.ToDateTime(sqlDatabaseExecutionStartTime);

                        if (DateTime.Compare(currentTime, execStarted) > 0)
                        {
                            return ExecutionStatus.QUEUED;   //This means that the next_execution time has passed and no executable is running right now.
                        }
                        else
                        {
                            return ExecutionStatus.NONE;
                        }
                    }
                }

                return ExecutionStatus.NONE;
            }
        }

        public List<ArtifactScheduleInfo> GetScriptScheduleInfos(string owner, string scriptId)
        {
            // RefreshType is derived from repeat_quantity. isnull(...) is 0 when a quantity
            // exists, giving DYNAMIC_LATER; a NULL quantity gives STATIC_LATER. A schedule
            // repeating every 5 hours therefore reports DYNAMIC_LATER, which matches the event
            // comments built for snapshots.
            string sql = @"select sequence as Sequence,start_at as StartAt,end_at as EndAt,repeat_quantity as RepeatQuantity,repeat_time_unit as RepeatTimeUnit,case isnull(repeat_quantity) when 0 then 'DYNAMIC_LATER' else 'STATIC_LATER' end as RefreshType from toad_auto_get_all_script_schedules where owner=@owner and script_id=@scriptId order by sequence asc";

            return DBHelper.QueryAutomation<ArtifactScheduleInfo>(sql, new { owner, scriptId });
        }

        public void UpdateScriptSchedule(string databaseName, string scriptOwner, string sriptId, EditArtifactSchedules schedulesList)
        {
            // All existing schedule rows are reset first, so the list passed in fully replaces the
            // script's schedules rather than adding to them.
            ResetScriptSchedules(scriptOwner, sriptId);

            foreach (ArtifactScheduleInfo schedule in schedulesList.Schedules)
            {
                AddScriptSchedule(scriptOwner, sriptId, schedule);
            }

            // A single non-repeating start time already in the past is run at once through
            // ScriptExecution. In every other case the stored schedules are activated through
            // SetScriptSchedules.
            if (IsOneTimeExecution(schedulesList))
            {
                ScriptExecution(scriptOwner, sriptId, schedulesList.Schedules[0]);
            }
            else
            {
                SetScriptSchedules(scriptOwner, sriptId);
            }

            // Runs after scheduling, so the enabled or disabled state requested by the caller is
            // the final state whichever branch ran above.
            DisableSchedule(scriptOwner, sriptId, schedulesList.Disable);

            UpdateModifiedInfomation(databaseName, sriptId);
        }

        private void ResetScriptSchedules(string scriptOwner, string sriptId)
        {
            // Runs as a CALL statement through ExecuteScalar on the metadata connection, with the
            // procedure named by its schema so it resolves from there. The integer result is
            // ignored.
            string sql = @"call _toad_automation.toad_auto_reset_schedule(@owner_name, @script_name);";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@owner_name", scriptOwner);
            parameters.Add("@script_name", sriptId);

            DBHelper.ExecuteScalar<int>(sql, parameters, MetaDataDatabaseName);
        }

        private void AddScriptSchedule(string scriptOwner, string sriptId, ArtifactScheduleInfo schedule)
        {
            // Inserts one schedule row. Absent values are written into the SQL text as the literal
            // NULL, and present ones become parameters. Example: a StartAt value, EndAt "null" and
            // RepeatQuantity "0" give VALUES(@ownerName, @scriptName, @sequence, @startTime, NULL,
            // NULL, NULL).
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@ownerName", scriptOwner);
            parameters.Add("@scriptName", sriptId);
            parameters.Add("@sequence", schedule.Sequence);

            string paramStartTime = "NULL";
            string paramEndTime = "NULL";
            string paramRepetitionValue = "NULL";
            string paramRepetitionUnit = "NULL";

            if (!IsScheduleTimeNullOrEmpty(schedule.StartAt))
            {
                paramStartTime = "@startTime";
                parameters.Add(paramStartTime, schedule.StartAt);
            }

            if (!IsScheduleTimeNullOrEmpty(schedule.EndAt))
            {
                paramEndTime = "@endTime";
                parameters.Add(paramEndTime, schedule.EndAt);
            }

            // Quantity and unit are stored only as a pair, and the unit is upper-cased with
            // ToUpperWithCultureInfo, so "hour" is stored as "HOUR".
            if (!IsRepeatValueNull(schedule.RepeatTimeUnit, schedule.RepeatQuantity))
            {
                paramRepetitionValue = "@repetitionValue";
                paramRepetitionUnit = "@repetitionUnit";
                parameters.Add(paramRepetitionValue, schedule.RepeatQuantity);
                parameters.Add(paramRepetitionUnit, schedule.RepeatTimeUnit.ToUpperWithCultureInfo());
            }

            string sql = string.Format(null, "INSERT INTO _toad_automation.toad_auto_script_schedule(owner,script_id,sequence,start_at,end_at,repeat_quantity,repeat_time_unit) VALUES(@ownerName, @scriptName, @sequence, {0}, {1}, {2}, {3}); ", paramStartTime, paramEndTime, paramRepetitionValue, paramRepetitionUnit);

            DBHelper.ExecuteScalarAutomation<int>(sql, parameters);
        }

        /// <summary>
        /// Decides that a schedule does not repeat. That is the case when unit or quantity is
        /// empty, when either is the text "null" in any case, when the quantity is not an integer,
        /// or when it is zero. ("DAY", "2") gives false, while ("DAY", "0"), ("DAY", "two") and
        /// ("null", "3") all give true. A negative quantity such as "-1" gives false.
        /// </summary>
        private static bool IsRepeatValueNull(string unit, string quantity)
        {
            if (string.IsNullOrEmpty(unit) || string.IsNullOrEmpty(quantity))
            {
                return true;
            }

            if (string.Equals(unit, "null", StringComparison.OrdinalIgnoreCase) || string.Equals(quantity, "null", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            int value = 0;
            if (!int.TryParse(quantity, out value))
            {
                return true;
            }

            if (value == 0)
            {
                return true;
            }

            return false;
        }

        private bool IsOneTimeExecution(EditArtifactSchedules schedulesList)
        {
            // An empty list is never a one-time execution, so UpdateScriptSchedule falls back to
            // SetScriptSchedules.
            if (schedulesList.Schedules.Count == 0)
            {
                return false;
            }

            ArtifactScheduleInfo firstSchedule = schedulesList.Schedules[0];

            DateTime time;
            // Only the first schedule is examined. It must not repeat, its StartAt must parse, and
            // the current time must be later (Compare returns 1). A non-repeating start one hour
            // ago qualifies, while one an hour ahead does not.
            return IsRepeatValueNull(firstSchedule.RepeatTimeUnit, firstSchedule.RepeatQuantity) && DateTime.TryParse(firstSchedule.StartAt, out time) && DateTime.Compare(DateTime.Now, time) == 1;
        }

        private void ScriptExecution(string scriptOwner, string sriptId, ArtifactScheduleInfo schedule)
        {
            // Sets the initial schedule with the given run time and the fourth argument true, the
            // same procedure SetScriptScheduleInitial calls with doNow true.
            string sql = @"call _toad_automation.toad_auto_set_script_schedule_initial(@owner_name, @script_name, @run_time, true);";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@owner_name", scriptOwner);
            parameters.Add("@script_name", sriptId);
            parameters.Add("@run_time", schedule.StartAt);

            DBHelper.ExecuteScalar<int>(sql, parameters, MetaDataDatabaseName);
        }

        private void SetScriptSchedules(string scriptOwner, string sriptId)
        {
            // Asks the automation procedure to activate the schedule rows just inserted for the
            // script.
            string sql = @"call _toad_automation.toad_auto_set_script_schedule(@owner_name, @script_name);";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@owner_name", scriptOwner);
            parameters.Add("@script_name", sriptId);

            DBHelper.ExecuteScalar<int>(sql, parameters, MetaDataDatabaseName);
        }

        private void DisableSchedule(string scriptOwner, string sriptId, bool disable)
        {
            // Enable is the default statement. The disable call replaces it only when disable is
            // true, so exactly one of the two procedures runs.
            string sql = @"call _toad_automation.toad_auto_enable_script(@owner_name, @script_name);";
            if (disable)
            {
                sql = @"call _toad_automation.toad_auto_disable_script(@owner_name, @script_name);";
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@owner_name", scriptOwner);
            parameters.Add("@script_name", sriptId);

            DBHelper.ExecuteScalar<int>(sql, parameters, MetaDataDatabaseName);
        }

        public bool IsScriptEnabled(string scriptOwner, string scriptId)
        {
            string sql = @"select enabled from _toad_automation.toad_auto_get_all_scripts where script_id=@script_id AND owner = @owner";

            // Reads the enabled flag of the owner's script as a bool from the metadata connection.
            return DBHelper.ExecuteScalar<bool>(sql, new { script_id = scriptId, owner = scriptOwner }, MetaDataDatabaseName);
        }

        public void ToadAutoAddVariable(ToadAutoAddVariableEntity entity)
        {
            // Names here have no @ prefix and the procedure name has no schema, unlike
            // AddArtifactVariable. ParamValue is sent as the default value and varValue is sent as
            // null.
            var parameters = new Dictionary<string, object>();
            parameters.Add("ownerName", entity.Owner);
            parameters.Add("scriptName", entity.ObjectName);
            parameters.Add("varName", entity.ParamName);
            parameters.Add("VarDescription", entity.ParamDesc);
            parameters.Add("varType", entity.ParamType);
            parameters.Add("varDefaultValue", entity.ParamValue);
            parameters.Add("varValue", null);

            DBHelper.CallStoredProcedureAutomation("toad_auto_add_variable", parameters, null);
        }

        public string GetRSAPublicKeyForAutomationPublishing()
        {
            // Returns the PEM text of the public key named "default" with type RSA, normalised
            // through Utils.GetStringValue.
            string sql = @"SELECT key_pem FROM _toad_automation.toad_auto_get_public_keys t where key_name='default' and key_type='RSA'";
            return Utils.GetStringValue(DBHelper.ExecuteScalarAutomation<string>(sql, null));
        }

        public ArifactAuthentication GetArifactAuthentication(string owner, string scriptid)
        {
            // Reads the script's execution limit and stored credential columns by position. With
            // no matching row the returned object keeps its constructor defaults.
            string sql = @"select max_execution_minutes,user_id,user_password,user_domain,encryption_key from _toad_automation.toad_auto_scripts where owner=@owner and script_id=@script_id";

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>();
            sqlParameters.Add("@owner", owner);
            sqlParameters.Add("@script_id", scriptid);

            ArifactAuthentication authentication = new ArifactAuthentication();

            using (IDbConnection connection = Connector.GetAutomationOpenConnection())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                RALLEREXService.DBConnector.DBHelper.SetParameters(command, sqlParameters);
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        authentication.Limit = Utils.GetIntValue(reader, 0);
                        authentication.UserID = Utils.GetStringValue(reader, 1);
                        authentication.UserKey = Utils.GetStringValue(reader, 2);
                        authentication.Domain = Utils.GetStringValue(reader, 3);
                        // SpecifyUser is derived rather than stored: it is true exactly when a
                        // non-empty user id was read.
                        authentication.SpecifyUser = !string.IsNullOrEmpty(authentication.UserID);
                        authentication.EncryptionKey = Utils.GetStringValue(reader, 4);
                    }
                }
            }

            return authentication;
        }

        public void ToadAutoUpdateScriptCredential(ToadAutoUpdateScriptCredentialEntity entity)
        {
            // Sends new credential values for the script, including the encryption key, to the
            // credential update procedure on the automation connection.
            var parameters = new Dictionary<string, object>();
            parameters.Add("ownerName", entity.Owner);
            parameters.Add("objectName", entity.ObjectName);
            parameters.Add("userId", entity.UserID);
            parameters.Add("userPassword", entity.Password);
            parameters.Add("userDomain", entity.Domain);
            parameters.Add("encryptionKey", entity.EncryptionKey);

            DBHelper.CallStoredProcedureAutomation("toad_auto_update_script_credential", parameters, null);
        }

        public void ToadAutoUpdateScriptMaxExecution(ToadAutoUpdateScriptMaxExecutionEntity entity)
        {
            // Stores the maximum execution value for the script. GetArifactAuthentication reads it
            // back as Limit.
            var parameters = new Dictionary<string, object>();
            parameters.Add("ownerName", entity.Owner);
            parameters.Add("objectName", entity.ObjectName);
            parameters.Add("max_execution", entity.MaxExecution);

            DBHelper.CallStoredProcedureAutomation("toad_auto_update_script_max_execution", parameters, null);
        }

        public List<ScriptConnections> GetScriptConnections(string scriptOwner, string scriptID)
        {
            // Joins each script-to-connection link to its connection record by connection owner
            // and id. The connection's mediator text is exposed as ConnectionInfo.
            string sql = @"select sc.script_owner as ScriptOwner, sc.script_id as ScriptID, sc.connection_owner as ConnectionOwner, sc.connection_id as ConnectionID, scs.mediator as ConnectionInfo from _toad_automation.toad_auto_script_connection sc 
                inner join _toad_automation.toad_auto_script_connections scs on sc.connection_owner=scs.owner and sc.connection_id=scs.connection_id 
                where sc.script_owner=@script_owner and sc.script_id=@script_id";

            return DBHelper.Query<ScriptConnections>(sql, new { script_owner = scriptOwner, script_id = scriptID }, MetaDataDatabaseName);
        }

        public void HubMapDatabase(string databaseName, string hubConfigurationXml)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The hub configuration XML is passed unchanged to hub_map_database together with the
            // database name.
            parameters.Add("database_name", databaseName);
            parameters.Add("hub_configuration", hubConfigurationXml);

            DBHelper.CallStoredProcedure("hub_information_schema.hub_map_database", parameters, null);
        }

        public void HubUnmapDatabase(string databaseName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("database_name", databaseName);

            // Unmapping happens only when a DATABASE object with this name is registered. For an
            // unknown database the method does nothing.
            string sql = @"select exists (SELECT * FROM hub_information_schema.hub_objects h where h.database_name=@database_name and h.object_type='DATABASE') ";
            if (DBHelper.ExecuteScalar<bool>(sql, parameters, MetaDataDatabaseName))
            {
                DBHelper.CallStoredProcedure("hub_information_schema.hub_unmap_database", parameters, null);
            }
        }

        public string GetScriptMediator(string connectionOwner, string connectionID)
        {
            // Returns the mediator text of one stored connection identified by its owner and
            // connection id.
            string sql = @"select mediator from _toad_automation.toad_auto_script_connections where owner=@conn_owner and connection_id=@conn_id ";

            return DBHelper.ExecuteScalar<string>(sql, new { conn_owner = connectionOwner, conn_id = connectionID }, MetaDataDatabaseName);
        }

        public void UpdateScriptMediator(string connOwner, string connId, string mediator, string encryptionKey)
        {
            // Replaces both the mediator text and its key column, spelled encription_key in the
            // table, for one connection.
            string sql = @"update _toad_automation.toad_auto_script_connections set mediator=@mediator_value, encription_key = @encription_key where owner=@conn_owner and connection_id=@conn_id ";

            DBHelper.Execute(sql, new { mediator_value = mediator, encription_key = encryptionKey, conn_owner = connOwner, conn_id = connId });
        }

        public List<RunningObject> GetRunningScripts()
        {
            // DatabaseName is derived as "data_" plus the owner, the same naming that
            // TransferScriptOwner uses for a script's home database.
            string sql = string.Format(@"select CONCAT('data_',owner) as DatabaseName, script_id as ObjectName, object_type as ObjectType from _toad_automation.toad_auto_scripts where object_type='SCRIPT' and status='RUNNING'");

            return DBHelper.QueryAutomation<RunningObject>(sql);
        }

        public List<ScriptConnections> ListScriptsOfConnection(string connectionOwner, string connectionId)
        {
            // Lists every script linked to the given connection, read from the connection-key
            // view.
            string sql = @"select script_owner as ScriptOwner, script_id as ScriptID from _toad_automation.toad_auto_get_all_connection_keys where connection_owner =@connection_owner and connection_id=@connection_id";

            return DBHelper.Query<ScriptConnections>(sql, new { connection_owner = connectionOwner, connection_id = connectionId }, MetaDataDatabaseName);
        }

        public void DeleteScriptExecutions(int remain)
        {
            // Returns one row for each owner and script pair that has executions. Each pair is
            // then trimmed separately.
            var sql = @"SELECT DISTINCT owner, script_id FROM toad_auto_script_executions";
            var scripts = DBHelper.QueryAutomation<dynamic>(sql);

            foreach (var script in scripts)
            {
                string owner = script.owner;
                string scriptId = script.script_id;
                
                // Keeps the newest `remain` executions of the pair by execution_start and deletes
                // the rest. The extra SELECT * wrapper is needed because MySQL rejects LIMIT
                // directly inside an IN subquery and rejects reading the table being deleted from.
                // With remain 3 and five runs, the two oldest go. With remain 0 the inner list is
                // empty, NOT IN is true for every row, and all runs are deleted.
                sql = @"DELETE FROM toad_auto_script_executions 
                        WHERE owner = @owner AND script_id = @scriptId AND execution_start NOT IN (
                          SELECT * FROM (SELECT execution_start FROM toad_auto_script_executions 
                                         WHERE owner = @owner and script_id = @scriptId 
                                         ORDER BY execution_start DESC LIMIT @remain) temp_table)";
                DBHelper.ExecuteScalarAutomation<int>(sql, new { owner, scriptId, remain });
            }
        }

        public string GetAutoScriptError()
        {
            // Builds a text report of every ERROR execution. Per row it writes a space-separated
            // header line of bracketed fields, then an [ExecutionLog] line and a blank line. The
            // result is an empty string when there are no errors.
            string sql = @"select Owner,script_id, execution_start,execution_end,status,exit_code,execution_log from _toad_automation.toad_auto_script_executions where status='ERROR' ";
            StringBuilder sbValue = new StringBuilder();

            using (IDbConnection connection = Connector.GetAutomationOpenConnection())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string owner = Utils.GetStringValue(reader, 0);
                        string scriptId = Utils.GetStringValue(reader, 1);
                        string executionStart = Utils.GetDateTimeString(reader, 2);
                        string executionEnd = Utils.GetDateTimeString(reader, 3);
                        string status = Utils.GetStringValue(reader, 4);
                        int exitCode = Utils.GetIntValue(reader, 5);
                        string executionLog = Utils.GetStringValue(reader, 6);

                        sbValue.Append("[Owner]" + owner + " ");
                        sbValue.Append("[ScriptId]" + scriptId + " ");
                        sbValue.Append("[ExecutionStart]" + executionStart + " ");
                        sbValue.Append("[ExecutionEnd]" + executionEnd + " ");
                        sbValue.Append("[status]" + status + " ");
                        sbValue.Append("[ExitCode]" + exitCode.ToString() + " ");
                        sbValue.AppendLine();
                        sbValue.AppendLine("[ExecutionLog]" + executionLog + " ");
                        sbValue.AppendLine();
                    }
                }
            }
            return sbValue.ToString();
        }

        /// <summary>
        /// Create Workbook
        /// </summary>
        /// <param name="wbInfo"></param>
        public void CreateWorkbook(WorkbookInfo wbInfo)
        {
            // A null workbook is ignored. The file bytes, type and product information go to the
            // add-artifact procedure in one call.
            if (wbInfo == null)
            {
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("ownerName", wbInfo.Owner);
            parameters.Add("scriptName", wbInfo.ObjectName);
            parameters.Add("scriptFileName", wbInfo.WorkbookName);
            parameters.Add("fileDescription", wbInfo.Description);
            parameters.Add("file", wbInfo.FileBytes);
            parameters.Add("fileType", wbInfo.ObjectType);
            parameters.Add("productName", wbInfo.ProductName);
            parameters.Add("productVer", wbInfo.ProductVersion);

            DBHelper.CallStoredProcedure(
                        "_toad_automation.toad_auto_add_artifact",
                        parameters,
                        null);
        }

        /// <summary>
        /// Drop automation artifact
        /// </summary>
        /// <param name="objectWwner"></param>
        /// <param name="objectName"></param>
        /// <param name="objectType"></param>
        public void DropAutoArtifact(string objectWwner, string objectName, string objectType)
        {
            // Drops the owner's automation artifact of the given type through the drop procedure.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("ownerName", objectWwner);
            parameters.Add("objectName", objectName);
            parameters.Add("fileType", objectType);

            DBHelper.CallStoredProcedure(
                        "_toad_automation.toad_auto_drop_artifact",
                        parameters,
                        null);
        }

        public void CreateScriptConnections(string scriptOwner, string scriptId, ConnectMediator connectMediator)
        {
            // A null mediator makes this a no-op. Two procedures run in order, each as its own
            // call: first the connection is added for the owner, then the script is associated
            // with it. If the second call fails, the connection added by the first remains.
            if (connectMediator == null)
            {
                return;
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("ownerName", scriptOwner);
            parameters.Add("connectionName", connectMediator.ConnectionID);
            parameters.Add("mediatorInfo", connectMediator.MediatorInfo);
            parameters.Add("encryptionKey", connectMediator.EncryptionKey);

            DBHelper.CallStoredProcedure(
                        "_toad_automation.toad_auto_add_connection",
                        parameters,
                        null);

            // The same dictionary is cleared and refilled, because the association procedure takes
            // scriptName instead of the mediator values.
            parameters.Clear();
            parameters.Add("ownerName", scriptOwner);
            parameters.Add("connectionName", connectMediator.ConnectionID);
            parameters.Add("scriptName", scriptId);

            DBHelper.CallStoredProcedure(
                        "_toad_automation.toad_auto_associate_script_with_connection",
                        parameters,
                        null);
        }

        /// <summary>
        /// Get automation scripts by status.back end
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public List<AutomationScript> GetAutomationScriptsByStatus(ExecutionStatus status)
        {
            // Joins scripts to their SCRIPT hub objects and to executions started after the
            // script's last_executed. A script with several such executions appears once per
            // execution. The enum is matched by name, so ExecutionStatus.RUNNING filters on
            // "RUNNING".
            string sql = @"select s.owner as Owner, s.script_id as ScriptId, o.display_name as Name, s.status as Status, ex.execution_start as ExecutionStartTime from _toad_automation.toad_auto_scripts s join hub_information_schema.hub_objects o on o.owner = s.owner and o.object_name = s.script_id and o.object_type = 'SCRIPT' join _toad_automation.toad_auto_script_executions ex on ex.owner = s.owner and ex.script_id = s.script_id and ex.execution_start > s.last_executed where s.status = @status";

            return DBHelper.QueryAutomation<AutomationScript>(sql, new { status = status.ToString() });
        }

        /// <summary>
        /// Get script executions.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="scriptId"></param>
        /// <param name="limit"></param>
        /// <param name="status"></param>
        /// <param name="startAt"></param>
        /// <returns></returns>
        public List<ScriptExecution> GetExecutions(string owner, string scriptId, int? limit, ExecutionStatus? status, DateTime? startAt)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("owner", owner);
            parameters.Add("script_id", scriptId);

            // The base query filters by owner and script. Optional clauses are appended in a fixed
            // order: status, time window, ordering, then limit.
            string sql = @"SELECT owner as Owner, script_id as ScriptId, execution_start as ExecutionStart, execution_end as ExecutionEnd, status as Status, exit_code as ExitCode FROM _toad_automation.toad_auto_script_executions WHERE owner = @owner and script_id = @script_id ";

            if (status != null)
            {
                sql = sql + "and status = @status ";
                parameters.Add("status", status.ToString());
            }

            // Query precise time points.
            if (startAt != null)
            {
                // Matches executions in an inclusive 30-second window after startAt. A start of
                // 10:00:00 matches rows from 10:00:00 through 10:00:30.
                sql = sql + "and execution_start between @start_at and @start_end ";
                parameters.Add("start_at", startAt);
                parameters.Add("start_end", ((DateTime)startAt).AddSeconds(30));
            }

            sql = sql + "order by execution_start desc ";

            if (limit != null)
            {
                // The limit is applied after the newest-first ordering, so limit 5 returns the
                // five most recent matching executions.
                sql = sql + "limit @limit ";
                parameters.Add("limit", limit);
            }

            return DBHelper.QueryAutomation<ScriptExecution>(sql, parameters);
        }

        /// <summary>
        /// Get not running schedule scripts
        /// </summary>
        /// <returns></returns>
        public List<AutomationScript> GetNotRunningScheduleScripts()
        {
            // Lists enabled, non-running scripts with one row per schedule, ordered by owner,
            // script and sequence so each script's schedules arrive together and in sequence.
            var sql = @"select s.owner as Owner, s.script_id as ScriptId, o.display_name as Name, s.status as Status, sc.sequence as Sequence, sc.start_at as StartAt, sc.end_at as EndAt, sc.repeat_quantity as RepeatQuantity, sc.repeat_time_unit as RepeatTimeUnit from _toad_automation.toad_auto_scripts s join hub_information_schema.hub_objects o on o.owner = s.owner and o.object_name = s.script_id and o.object_type = 'SCRIPT' join _toad_automation.toad_auto_script_schedules sc on sc.owner = s.owner and sc.script_id = s.script_id where s.status != 'RUNNING' and s.enabled = 1 order by Owner, ScriptId, Sequence ";

            using (var connection = Connector.GetAutomationOpenConnection())
            {
                // Avoid the replicated elements in the list.
                var lookup = new Dictionary<string, AutomationScript>();
                // Dapper multi-mapping yields one script and one schedule per row. The lookup
                // hands back the first script instance for later rows, so a script with three
                // schedules becomes one AutomationScript holding three schedules. Distinct then
                // removes the repeated references from the mapped sequence.
                return connection.Query<AutomationScript, AutomationScriptSchedule, AutomationScript>(sql, (script, schedule) =>
                {
                    AutomationScript tempTag;
                    // The key joins owner and script id with an underscore, so owner "u1" and
                    // script "daily" give "u1_daily".
                    string scriptKey = script.Owner + "_" + script.ScriptId;

                    if (!lookup.TryGetValue(scriptKey, out tempTag))
                    {
                        tempTag = script;
                        tempTag.Schedules = new List<AutomationScriptSchedule>();
                        lookup.Add(scriptKey, tempTag);
                    }

                    tempTag.Schedules.Add(schedule);

                    return tempTag;
                }
                , splitOn: "Owner,ScriptId,Sequence").Distinct().ToList();
            }
        }

        public ArtifactEntity GetSingle(string databaseName, string objectName)
        {
            // With no database name the condition is left out, and the object is matched by name
            // alone across all databases.
            string databaseNameCon = string.Empty;
            if (!string.IsNullOrEmpty(databaseName))
            {
                databaseNameCon = "o.database_name = @databaseName and";
            }

            // Visibility is checked against the current user from UserContext, so an artifact the
            // user cannot see gives no row, just as a missing one does.
            string sql = string.Format(CultureInfo.CurrentCulture, @"select {0} from hub_objects o, hub_get_object_types t
                where {1} o.object_name = @objectName and o.object_type = t.object_type
                and hub_is_user_visible(o.database_name, o.object_name, o.object_type, @userName)", SQL_QUERY_COLUMNS, databaseNameCon);

            ArtifactEntity result = DBHelper.QueryOne<ArtifactEntity>(sql, new { databaseName, objectName, userName = UserContext.Instance.UserName }, true);

            // Times are adjusted by ArtifactUtils.UpdateEntityTime before the entity is returned.
            ArtifactUtils.UpdateEntityTime(result);

            return result;
        }

        public ArtifactEntity GetSingleWithRight(string databaseName, string objectName, string userName)
        {
            // No visibility check here. IsManager is computed for the given userName, and the
            // folder comes from a LEFT JOIN, so unfiled artifacts get a NULL folder id.
            string sql = @"select o.database_name as 'Database', o.object_name as 'Key', o.object_type as 'Type', fo.folder_id as FolderId, o.locked_by as LockedBy
                , hub_information_schema.hub_is_user_manager(o.database_name, o.object_name, o.object_type, @userName) as IsManager
                from hub_information_schema.hub_objects o
                left join hub_information_schema.ui_folder_object fo on o.database_name=fo.database_name and o.object_name=fo.object_name
                where o.database_name=@databaseName and o.object_name=@objectName;";

            ArtifactEntity result = DBHelper.QueryOne<ArtifactEntity>(sql, new { databaseName, objectName, userName }, true);

            return result;
        }

        /// <summary>
        /// check if user is manager of artifact
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public bool IsUserCanManage(string databaseName, string objectName)
        {
            // The object type is passed as NULL, so the manager check uses only database and
            // object name for the current user.
            string sql = @"select hub_is_user_manager(@databaseName, @objectName, NULL, @userName);";

            return DBHelper.ExecuteScalar<bool>(sql, new { databaseName, objectName, userName = UserContext.Instance.UserName }, MetaDataDatabaseName);
        }

        public void DeleteArtifact(string databaseName, string objectName, string objectType)
        {
            // Parameters are built by hand because hub_drop_object also needs the object type
            // alongside the key.
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter.Add("database_name", databaseName);
            parameter.Add("object_name", objectName);
            parameter.Add("object_type", objectType);

            DBHelper.CallStoredProcedure("hub_drop_object", parameter, null);
        }

        public List<ObjectType> PopulateObjectTypes(string objectTypeString)
        {
            // An empty or null type string gives an empty list without querying. The string is
            // inserted into IN (...) as text, so it must already be a list of quoted SQL literals
            // such as "'VIEW','SNAPSHOT'". Only types that have icon data are returned.
            List<ObjectType> types = new List<ObjectType> { };

            if (string.IsNullOrEmpty(objectTypeString))
            {
                return types;
            }

            string cmdText = @"select object_type as 'Type', singular_name as SingularName, plural_name as PluralName, contributor_name as ContributorName,  icon_type as IconType, icon_data as IconDataBytes from hub_get_object_types where icon_data is not null and object_type in (" + objectTypeString + ")";

            return DBHelper.Query<ObjectType>(cmdText);
        }

        /// <summary>
        /// Checks the object already exists with the given date and time
        /// </summary>
        public bool ObjectExists(string databaseName, string objectName, DateTime createdAt)
        {
            string sql = @"SELECT EXISTS (select object_name from hub_get_objects where object_name = @objectName and database_name = @databaseName and created_at < @createdAt)";

            // created_at must be strictly before createdAt plus one second, so a createdAt of
            // 10:00:00.400 becomes "10:00:01" and matches objects created up to 10:00:00. The
            // colons are escaped so they stay literal colons instead of the culture's time
            // separator.
            return DBHelper.ExecuteScalar<bool>(sql, new { databaseName, objectName, createdAt = createdAt.AddSeconds(1).ToString(@"yyyy-MM-dd HH\:mm\:ss", CultureInfo.CurrentCulture) });
        }

        public List<ArtifactEntity> ListArtifactsSimple(NameValueCollection queryParameters)
        {
            List<ArtifactEntity> hubobjects = new List<ArtifactEntity>();
            List<string> cons = new List<string>();
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // Only the created_after and exclude_associated query values are honoured. Any other
            // keys in the collection are ignored.
            string value = "";
            value = queryParameters["created_after"];
            if (!string.IsNullOrEmpty(value))
            {
                cons.Add("o.created_at > @created_after");
                parameters.Add("@created_after", HttpUtility.UrlDecode(value.Trim()));
            }

            //show or hide the associated artifacts, 1 is hide
            string query = @"SELECT DISTINCT o.object_name as 'key', 
                                                ot.contributor_name as ContributorCode, 
                                                o.object_type as 'type', 
                                                b.version as Version, 
                                                o.display_name as name, 
                                                o.description as Description, 
                                                o.visibility as Visibility, 
                                                o.public_can_manage as PublicCanManage, 
                                                o.owner as owner, 
                                                o.created_at as CreatedAt, 
                                                o.modified_by as ModifiedBy, 
                                                o.modified_at as ModifiedAt, 
                                                b.etag as ETag, 
                                                o.database_name as 'database', o.force_update, o.locked_by, 
                                                fo.folder_id as FolderId, 
                                                ot.singular_name, 
                                                op.property_value FROM hub_get_objects AS o INNER JOIN (hub_get_object_types AS ot) ON (o.object_type = ot.object_type) LEFT JOIN (ui_get_folder_objects AS fo) ON (o.object_name = fo.object_name AND o.database_name = fo.database_name) LEFT JOIN (hub_get_blobs AS b) ON (o.object_name = b.blob_name AND o.database_name = b.database_name) LEFT JOIN (ui_get_object_tags AS t) ON (o.object_name = t.object_name AND o.database_name = t.database_name) LEFT JOIN hub_get_object_extra_properties as op on o.database_name=op.database_name and o.object_name=op.object_name and op.database_name='common_transformation_repository' and op.property_name='SequenceNo' WHERE 1 = 1 ";

            value = queryParameters["exclude_associated"];
            if (!string.IsNullOrEmpty(value))
            {
                // Any non-empty value triggers this filter, not only "1". The filter keeps only
                // objects whose type has icon data.
                cons.Add("o.object_type in (select object_type from hub_get_object_types where icon_data is not null)");
            }

            // Ends with a dangling " AND " on purpose. Each condition adds another " AND ", and
            // the final one is trimmed off below.
            query += "AND o.object_type != 'DATABASE' AND ";

            if (cons.Count > 0)
            {
                foreach (string con in cons)
                {
                    query += con + " AND ";
                }
            }

            // Removes the last five characters, " AND ". With no conditions "...!= 'DATABASE' AND
            // " becomes "...!= 'DATABASE'".
            query = query.Remove(query.Length - 5);
            Stopwatch sw = Stopwatch.StartNew();

            // Each row's times are adjusted by UpdateEntityTime as it is copied into the result
            // list.
            foreach (ArtifactEntity hubobject in DBHelper.Query<ArtifactEntity>(query, parameters))
            {
                ArtifactUtils.UpdateEntityTime(hubobject);
                hubobjects.Add(hubobject);
            }

            sw.Stop();

            return hubobjects;
        }

        /// <summary>
        /// Similar function as GetSingle, but get artifact with detail table info
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public ArtifactEntity GetSingleForAutomation(string databaseName, string objectName)
        {
            // Automation variant of GetSingle: the database name is required and there is no
            // user-visibility check.
            string sql = string.Format(CultureInfo.CurrentCulture, @"select {0} from hub_objects o, hub_get_object_types t
                where o.database_name =  @databaseName and o.object_name = @objectName and o.object_type = t.object_type", SQL_QUERY_COLUMNS);

            ArtifactEntity result = DBHelper.QueryOne<ArtifactEntity>(sql, new { databaseName, objectName });

            ArtifactUtils.UpdateEntityTime(result);

            return result;
        }

        /// <summary>
        /// Get all exceptions (Error status) in automation scripts
        /// </summary>
        /// <returns></returns>
        public List<ArtifactException> GetAutomationScriptExceptions()
        {
            // For each SCRIPT object, takes the script's latest execution by execution_end among
            // executions whose exit_code is not 333. A script is kept when that latest execution
            // is ERROR, the script is not RUNNING, and it is not a SCHEDULED script whose next run
            // is already due.
            string sql = @"SELECT o.database_name as 'Database',s.script_id as 'Key', ifnull(o.display_name, o.object_name) as DisplayName, se.execution_end as LastExecutedDateTime,s.last_executed as LastExecuted,se.status as Status from hub_get_objects o left join _toad_automation.toad_auto_get_all_scripts  s on o.object_name = s.script_id and o.owner = s.owner left join _toad_automation.toad_auto_get_all_script_executions  se on s.owner = se.owner and s.script_id = se.script_id and (se.owner, se.script_id, se.execution_end) in (select s2.owner,s2.script_id,max(s2.execution_end) from _toad_automation.toad_auto_get_all_script_executions  s2  where  s2.exit_code != 333 group by s2.owner, s2.script_id) WHERE o.object_type = 'SCRIPT'  and se.status = 'ERROR'  and s.status != 'RUNNING' and !(s.status = 'SCHEDULED' and s.next_execution <= now()) order by se.execution_end,s.script_id asc";
            List<ArtifactException> exceptions = DBHelper.Query<ArtifactException>(sql);

            foreach (ArtifactException exception in exceptions)
            {
                exception.Database = Utils.GetStringEmptyValue(exception.Database);
                exception.Key = Utils.GetStringEmptyValue(exception.Key);

                // When the execution has an end time, the script's last_executed value is shown
                // instead. When it has none, the empty value stays and becomes "never". An end
                // time present with last_executed set shows that time in UTC form.
                string realLastExecuted = exception.LastExecutedDateTime;
                if (!string.IsNullOrEmpty(realLastExecuted))
                {
                    realLastExecuted = exception.LastExecuted;
                }

                exception.LastExecuted = !string.IsNullOrEmpty(realLastExecuted) ? realLastExecuted.ToUniversalTimeString() : "never";
                exception.Status = Utils.GetStringEmptyValue(exception.Status);
                exception.StatusReason = AUTOMATION_ERROR_MESSAGE;
            }

            return exceptions;
        }

        /// <summary>
        /// Get all exceptions (Error status) in snapshots
        /// </summary>
        /// <returns></returns>
        public List<ArtifactException> GetSnapshotExceptions()
        {
            // Snapshot rows carry their own status_reason, unlike scripts. The same end-time
            // switch below picks last_refresh for display.
            string sql = @"select database_name as 'Database',snapshot_name as 'Key',last_executed as LastExecutedDateTime,last_refresh as LastExecuted,status as Status,status_reason as StatusReason from hub_get_snapshots where status='ERROR' order by last_executed desc,snapshot_name asc";
            List<ArtifactException> exceptions = DBHelper.Query<ArtifactException>(sql);

            foreach (ArtifactException exception in exceptions)
            {
                exception.Database = Utils.GetStringEmptyValue(exception.Database);
                exception.Key = Utils.GetStringEmptyValue(exception.Key);

                string realLastExecuted = exception.LastExecutedDateTime;
                // A non-empty last_executed is replaced by last_refresh for display. An empty one
                // stays empty and is shown as "never".
                if (!string.IsNullOrEmpty(realLastExecuted))
                {
                    realLastExecuted = exception.LastExecuted;
                }

                exception.LastExecuted = !string.IsNullOrEmpty(realLastExecuted) ? realLastExecuted.ToUniversalTimeString() : "never";
                exception.Status = Utils.GetStringEmptyValue(exception.Status);
                exception.StatusReason = Utils.GetStringEmptyValue(exception.StatusReason);
            }

            return exceptions;
        }

        /// <summary>
        /// Get all exceptions (Error status) in views
        /// </summary>
        /// <returns></returns>
        public List<ArtifactException> GetViewExceptions()
        {
            // Views have one time column, so LastExecuted is shown directly and "never" appears
            // only when it is empty.
            string sql = @"select database_name as 'Database',view_name as 'Key',last_executed as LastExecuted,status as Status,status_reason as StatusReason from hub_get_views where status='ERROR' order by last_executed desc,view_name asc";
            List<ArtifactException> exceptions = DBHelper.Query<ArtifactException>(sql);

            foreach (ArtifactException exception in exceptions)
            {
                exception.Database = Utils.GetStringEmptyValue(exception.Database);
                exception.Key = Utils.GetStringEmptyValue(exception.Key);

                string realLastExecuted = exception.LastExecuted;

                exception.LastExecuted = !string.IsNullOrEmpty(realLastExecuted) ? realLastExecuted.ToUniversalTimeString() : "never";
                exception.Status = Utils.GetStringEmptyValue(exception.Status);
                exception.StatusReason = Utils.GetStringEmptyValue(exception.StatusReason);
            }

            return exceptions;
        }

        public List<GetColumnsEntity> GetObjectsColumns()
        {
            // Maps MySQL column types onto four generic names. tinyint through bigint give
            // "integer", datetime gives "date", double, decimal and float give "real", and
            // everything else, including plain date and timestamp, gives "varchar". Size comes
            // from character_maximum_length, which is NULL for numeric columns. Required carries
            // information_schema's is_nullable text unchanged, for example "YES" for a nullable
            // column.
            string sql = @"SELECT o.database_name as DatabaseName, o.object_name as ObjectName, o.object_type as ObjectType, c.column_name as Field, c.character_maximum_length as Size, c.is_nullable as Required,
                                CASE data_type WHEN 'tinyint' THEN 'integer' WHEN 'smallint' THEN 'integer' WHEN 'mediumint' THEN 'integer' WHEN 'int' THEN 'integer' WHEN 'integer' THEN 'integer' WHEN 'bigint' THEN 'integer' WHEN 'datetime' THEN 'date' WHEN 'double' THEN 'real' WHEN 'decimal' THEN 'real' WHEN 'float' THEN 'real' ELSE 'varchar' END as DataType
                           FROM hub_information_schema.hub_get_objects o
                           INNER JOIN information_schema.columns c ON (o.database_name = c.table_schema AND o.object_name = c.table_name)";

            List<GetColumnsEntity> columns = DBHelper.Query<GetColumnsEntity>(sql);

            foreach (GetColumnsEntity column in columns)
            {
                column.DatabaseName = Utils.GetStringValue(column.DatabaseName);
                column.ObjectName = Utils.GetStringValue(column.ObjectName);
                column.ObjectType = Utils.GetStringValue(column.ObjectType);
                column.Field = Utils.GetStringValue(column.Field);
                column.Size = Utils.GetStringValue(column.Size);
                column.Required = Utils.GetStringValue(column.Required);
                column.DataType = Utils.GetStringValue(column.DataType);
            }

            return columns;
        }

        /// <summary>
        /// Get data sources of objects from provenance information.
        /// </summary>
        /// <returns></returns>
        public List<GetDatasetSourceEntity> GetObjectsDataSource()
        {
            // Returns one row per provenance record, so an object with several data sources
            // appears several times.
            string sql = @"select database_name as DatabaseName, object_name as ObjectName, data_source as DataSource from hub_get_object_provenance";

            List<GetDatasetSourceEntity> dataSources = DBHelper.Query<GetDatasetSourceEntity>(sql);

            foreach (GetDatasetSourceEntity dataSource in dataSources)
            {
                dataSource.DatabaseName = Utils.GetStringValue(dataSource.DatabaseName);
                dataSource.ObjectName = Utils.GetStringValue(dataSource.ObjectName);
                dataSource.DataSource = Utils.GetStringValue(dataSource.DataSource);
            }

            return dataSources;
        }

        /// <summary>
        /// Get Automation Scripts Source
        /// </summary>
        /// <returns></returns>
        public List<GetAutomationScriptSourceEntity> GetAutomationScriptsSource()
        {
            // Groups only by script_id, so scripts with the same id under different owners merge
            // into one row. Connection ids are joined with commas, for example "c1,c2".
            // group_concat output is limited by the server's group_concat_max_len.
            string sql = @"SELECT script_id as ObjectName, group_concat(connection_id separator ',') as Source FROM toad_auto_script_connection group by script_id";

            List<GetAutomationScriptSourceEntity> automationScripts = DBHelper.QueryAutomation<GetAutomationScriptSourceEntity>(sql);

            foreach (GetAutomationScriptSourceEntity automationScript in automationScripts)
            {
                automationScript.ObjectName = Utils.GetStringValue(automationScript.ObjectName);
                automationScript.Source = Utils.GetStringValue(automationScript.Source);
            }

            return automationScripts;
        }

        /// <summary>
        /// Get tables source, here tables are all tables including subtables
        /// </summary>
        /// <returns></returns>
        public List<GetOthersSourceEntity> GetTablesSource()
        {
            // For every TABLE object, the hub configurations of its database are joined with the
            // separator "###", one group per database and object pair.
            string sql = @"select o.database_name as DatabaseName, o.object_name as ObjectName, group_concat(d.hub_configuration separator '###') as Config 
                            from hub_information_schema.hub_get_objects o 
                            join hub_information_schema.hub_get_databases d on d.database_name = o.database_name 
                            where o.object_type = 'TABLE'
                            group by o.database_name, o.object_name";

            List<GetOthersSourceEntity> views = DBHelper.Query<GetOthersSourceEntity>(sql);

            foreach (GetOthersSourceEntity view in views)
            {
                view.DatabaseName = Utils.GetStringValue(view.DatabaseName);
                view.ObjectName = Utils.GetStringValue(view.ObjectName);
                view.Config = Utils.GetStringValue(view.Config);
            }

            return views;
        }

        /// <summary>
        /// Get views source
        /// </summary>
        /// <returns></returns>
        public List<GetOthersSourceEntity> GetViewsSource()
        {
            // A database counts as a source of a view when the view's query text contains its name
            // in backquotes, so a view reading `sales`.`orders` links to the sales database.
            // Several matches are joined with "###". Views naming no known database in backquotes
            // are left out by the inner join.
            string sql = @"select v.database_name as DatabaseName, v.view_name as ObjectName, group_concat(d.hub_configuration separator '###') as Config 
                            from hub_get_views v 
                            join hub_get_databases d on v.query_text like  concat('%`', d.database_name, '`%') 
                            group by v.database_name, v.view_name";

            List<GetOthersSourceEntity> views = DBHelper.Query<GetOthersSourceEntity>(sql);

            foreach (GetOthersSourceEntity view in views)
            {
                view.DatabaseName = Utils.GetStringValue(view.DatabaseName);
                view.ObjectName = Utils.GetStringValue(view.ObjectName);
                view.Config = Utils.GetStringValue(view.Config);
            }

            return views;
        }

        /// <summary>
        /// Get snapshots source
        /// </summary>
        /// <returns></returns>
        public List<GetOthersSourceEntity> GetSnapshotsSource()
        {
            // Snapshot counterpart of GetViewsSource, matching backquoted database names inside
            // the snapshot's query text.
            string sql = @"select s.database_name as DatabaseName, s.snapshot_name as ObjectName, group_concat(d.hub_configuration separator '###') as Config 
                            from hub_get_snapshots s
                            join hub_get_databases d on s.query_text like  concat('%`', d.database_name, '`%')
                            group by s.database_name, s.snapshot_name";

            List<GetOthersSourceEntity> snapshots = DBHelper.Query<GetOthersSourceEntity>(sql);

            foreach (GetOthersSourceEntity snapshot in snapshots)
            {
                snapshot.DatabaseName = Utils.GetStringValue(snapshot.DatabaseName);
                snapshot.ObjectName = Utils.GetStringValue(snapshot.ObjectName);
                snapshot.Config = Utils.GetStringValue(snapshot.Config);
            }

            return snapshots;
        }

        /// <summary>
        /// Get display query text for views.
        /// </summary>
        /// <returns></returns>
        public List<GetQueryTextEntity> GetViewsDisplayQueryText()
        {
            // Returns the display query text of every view, with all three fields normalised.
            string sql = @"SELECT database_name as DatabaseName, view_name as ObjectName, display_query_text as Query FROM hub_get_views";

            List<GetQueryTextEntity> queryList = DBHelper.Query<GetQueryTextEntity>(sql);

            foreach (GetQueryTextEntity sqlQuery in queryList)
            {
                sqlQuery.DatabaseName = Utils.GetStringValue(sqlQuery.DatabaseName);
                sqlQuery.ObjectName = Utils.GetStringValue(sqlQuery.ObjectName);
                sqlQuery.Query = Utils.GetStringValue(sqlQuery.Query);
            }

            return queryList;
        }

        /// <summary>
        /// Get display query text for snapshots.
        /// </summary>
        /// <returns></returns>
        public List<GetQueryTextEntity> GetSnapshotsDisplayQueryText()
        {
            // Snapshot counterpart of GetViewsDisplayQueryText.
            string sql = @"SELECT database_name as DatabaseName, snapshot_name as ObjectName, display_query_text as Query FROM hub_get_snapshots";

            List<GetQueryTextEntity> queryList = DBHelper.Query<GetQueryTextEntity>(sql);

            foreach (GetQueryTextEntity sqlQuery in queryList)
            {
                sqlQuery.DatabaseName = Utils.GetStringValue(sqlQuery.DatabaseName);
                sqlQuery.ObjectName = Utils.GetStringValue(sqlQuery.ObjectName);
                sqlQuery.Query = Utils.GetStringValue(sqlQuery.Query);
            }

            return queryList;
        }

        public string GetArtifactObjectType(string databaseName, string objectName)
        {
            // Looks up the type of one artifact, with the result normalised through
            // Utils.GetStringValue.
            string sql = @"SELECT object_type FROM hub_get_objects WHERE object_name = @objectName AND database_name = @databaseName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@databaseName", databaseName);
            sqlParamters.Add("@objectName", objectName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public List<ConnectionIdEntity> GetAutomationScriptConnectionId(string scriptId)
        {
            // Lists the connection ids linked to the script id under any owner.
            string sql = @"SELECT connection_id as ConnectionId FROM _toad_automation.toad_auto_script_connection where script_id = @scriptId";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@scriptId", scriptId);

            List<ConnectionIdEntity> connections = DBHelper.QueryAutomation<ConnectionIdEntity>(sql, sqlParamters);

            foreach (ConnectionIdEntity connection in connections)
            {
                connection.ConnectionId = Utils.GetStringValue(connection.ConnectionId);
            }

            return connections;
        }

        public string GetRemoteDataObject(string databaseName, string objectName)
        {
            // The object name is matched against table_name, not subtable_name, in the tables
            // view.
            string sql = @"select remote_data_object from hub_information_schema.hub_get_tables where database_name = @databaseName and table_name = @tableName ";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@databaseName", databaseName);
            sqlParamters.Add("@tableName", objectName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public string GetHubConfiguration(string databaseName)
        {
            // Reads the database's hub configuration through the default DBHelper connection.
            // GetDatabaseConfig does the same against the metadata database.
            string sql = @"SELECT hub_configuration FROM hub_information_schema.hub_get_databases where database_name = @databaseName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@databaseName", databaseName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public string GetSnapshotQueryText(string databaseName, string objectName)
        {
            // Returns the stored query text of one snapshot, normalised.
            string sql = @"SELECT query_text FROM hub_get_snapshots WHERE snapshot_name = @snapshotName AND database_name = @databaseName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@snapshotName", objectName);
            sqlParamters.Add("@databaseName", databaseName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public string GetViewQueryText(string databaseName, string objectName)
        {
            // Returns the stored query text of one view, normalised.
            string sql = @"SELECT query_text FROM hub_get_views WHERE view_name = @viewName  AND database_name = @databaseName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@viewName", objectName);
            sqlParamters.Add("@databaseName", databaseName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public string GetDataSource(string databaseName, string objectName)
        {
            // Reads the provenance data source of one object. ExecuteScalar takes the first row if
            // there are several.
            string sql = @"select data_source from hub_get_object_provenance where database_name = @databaseName and object_name = @objectName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@objectName", objectName);
            sqlParamters.Add("@databaseName", databaseName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public string GetObjectType(string databaseName, string objectName)
        {
            // Same lookup as GetArtifactObjectType, but with the view named by its schema.
            string sql = @"SELECT object_type FROM hub_information_schema.hub_get_objects WHERE object_name = @objectName AND database_name = @databaseName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@objectName", objectName);
            sqlParamters.Add("@databaseName", databaseName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public string GetTableName(string databaseName, string objectName)
        {
            // Finds the parent table of a subtable. Rows whose subtable equals the table are
            // excluded, so a top-level table yields no row.
            string sql = @"SELECT table_name FROM hub_information_schema.hub_get_tables where subtable_name != table_name AND subtable_name = @subtableName AND database_name = @databaseName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@subtableName", objectName);
            sqlParamters.Add("@databaseName", databaseName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public string GetSnapshotDisplayQueryText(string databaseName, string objectName)
        {
            // Returns the display query text of one snapshot.
            string sql = @"SELECT display_query_text FROM hub_get_snapshots WHERE snapshot_name = @snapshotName AND database_name = @databaseName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@snapshotName", objectName);
            sqlParamters.Add("@databaseName", databaseName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public string GetViewDisplayQueryText(string databaseName, string objectName)
        {
            // Returns the display query text of one view.
            string sql = @"SELECT display_query_text FROM hub_get_views WHERE view_name = @viewName AND database_name = @databaseName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@viewName", objectName);
            sqlParamters.Add("@databaseName", databaseName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public string GetTableColumnsOfQueryTest(string databaseName, string tableName, string objectType)
        {
            // Returns the text produced by the hub_derive_config database function for the table
            // and type.
            string sql = @"select hub_derive_config(@databaseName, @tableName, @type)";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@tableName", tableName);
            sqlParamters.Add("@databaseName", databaseName);
            sqlParamters.Add("@type", objectType);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        public List<Column> GetViewColumns(string databaseName, string tableName)
        {
            List<Column> viewColumnsList = new List<Column> { };

            string columnListSql = "/*XQUERY_COLUMN_LIST*/ select * from " + Utils.SanitizeStringForQuery(databaseName) + "." + Utils.SanitizeStringForQuery(tableName);

            List<ColumnXqueryColumnList> columElement = DBHelper.Query<ColumnXqueryColumnList>(columnListSql, null, databaseName);

            foreach (ColumnXqueryColumnList element in columElement)
            {
                element.column_name = Utils.GetStringValue(element.column_name);
                element.column_type = Utils.GetStringValue(element.column_type);
                element.column_size = Utils.GetStringValue(element.column_size);
                element.column_required = Utils.GetStringValue(element.column_required);

                Column columnValue = new Column();
                columnValue.Name = element.column_name;
                columnValue.Type = element.column_type;

                string columnSize = element.column_size;
                // Size is set only for non-empty text other than "NULL". Convert.ToUInt64 turns
                // "255" into 255 and throws on negative or non-numeric text.
                if (!string.IsNullOrEmpty(columnSize) && !string.Equals(columnSize, "NULL", StringComparison.OrdinalIgnoreCase))
                {
                    columnValue.Size = Convert.ToUInt64(columnSize);
                }

                string columnRequired = element.column_required;
                // Required is true only for text that Convert.ToBoolean accepts as true, such as
                // "True" in any case. Blank text gives false, and other text such as "YES" or "1"
                // makes Convert.ToBoolean throw FormatException.
                columnValue.Required = (!string.IsNullOrEmpty(columnRequired) && !string.IsNullOrWhiteSpace(columnRequired) && Convert.ToBoolean(columnRequired));

                viewColumnsList.Add(columnValue);
            }

            return viewColumnsList;
        }

        public ArtifactLogSummaryObjectTypeOwner GetObjectTypeOwner(string databaseName, string objectName)
        {
            // Returns null when the artifact does not exist. Otherwise both fields are normalised
            // before return.
            string sql = @"SELECT object_type as ObjectType,owner as ScriptOwner FROM hub_get_objects WHERE object_name = @objectName AND database_name = @databaseName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@objectName", objectName);
            sqlParamters.Add("@databaseName", databaseName);

            ArtifactLogSummaryObjectTypeOwner objectTypeOwner = DBHelper.QueryOne<ArtifactLogSummaryObjectTypeOwner>(sql, sqlParamters);

            if (objectTypeOwner == null)
            {
                return null;
            }

            objectTypeOwner.ObjectType = Utils.GetStringValue(objectTypeOwner.ObjectType);
            objectTypeOwner.ScriptOwner = Utils.GetStringValue(objectTypeOwner.ScriptOwner);

            return objectTypeOwner;
        }

        public List<ArtifactLogSummaryInfo> GetArtifactLogSummaryInfo(string scriptOwner, string objectName, int? limit)
        {
            // Newest executions come first. A non-null limit is appended as plain number text, so
            // limit 10 gives "... desc limit 10".
            string sql = @"select execution_start as ExecutionStart,CAST(execution_end as char) as ExecutionEnd,status as Status,exit_code as ExitCode from toad_auto_script_executions where owner=@owner and script_id=@scriptId order by execution_start desc";

            if (limit != null)
            {
                sql = sql + " limit " + limit;
            }

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@owner", scriptOwner);
            sqlParamters.Add("@scriptId", objectName);

            List<ArtifactLogSummaryInfo> artifactLogInfoList = new List<ArtifactLogSummaryInfo>();
            using (IDbConnection connection = Connector.GetAutomationOpenConnection())
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                RALLEREXService.DBConnector.DBHelper.SetParameters(command, sqlParamters);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ArtifactLogSummaryInfo artifactLogInfo = new ArtifactLogSummaryInfo();

                        // The start time is always converted with ToDate and ToUTCString. The end
                        // time, read as text through the CAST, is converted only when present.
                        artifactLogInfo.ExecutionStart = Utils.GetDateTimeString(reader, 0).ToDate().ToUTCString();

                        string executionEnd = Utils.GetDateTimeString(reader, 1);
                        if (string.IsNullOrEmpty(executionEnd))
                        {
                            // A running execution has no end time. The empty text is passed
                            // through instead of being converted.
                            artifactLogInfo.ExecutionEnd = executionEnd;
                        }
                        else
                        {
                            artifactLogInfo.ExecutionEnd = executionEnd.ToDate().ToUTCString();
                        }

                        artifactLogInfo.Status = Utils.GetStringValue(reader, 2);
                        artifactLogInfo.ExitCode = Utils.GetStringValue(reader, 3);
                        artifactLogInfoList.Add(artifactLogInfo);
                    }
                }
            }

            return artifactLogInfoList;
        }

        public ArtifactLogDetails GetArtifactLogDetails(GetArtifactLogDetailsParams queryParams, string scriptOwner, string objectName)
        {
            // Without executionStart, every execution's log is read, in ascending order. With it,
            // the value is URL-decoded, trimmed, parsed, reformatted with Utils.TimeFormat and
            // matched exactly through str_to_date with the pattern '%Y-%m-%d %H:%i:%s', so both
            // formats must describe the same layout.
            string executionStart = queryParams.ExecutionStart;
            string executionStartPara = string.Empty;

            if (!string.IsNullOrEmpty(executionStart))
            {
                string executionStartUrlDecode = Utils.FormatDateTime(Utils.TimeFormat, Convert.ToDateTime(HttpUtility.UrlDecode(executionStart.Trim())));
                executionStartPara = String.Format(CultureInfo.CurrentCulture, " and execution_start=str_to_date('{0}', '%Y-%m-%d %H:%i:%s')", executionStartUrlDecode);
            }

            string sql = "select execution_log as ExecutionLog from toad_auto_script_executions where owner=@owner and script_id=@scriptId" + executionStartPara + " order by execution_start asc";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@owner", scriptOwner);
            sqlParamters.Add("@scriptId", objectName);

            ArtifactLogDetails queryResult = new ArtifactLogDetails();
            queryResult.ExecutionLog = string.Empty;
            List<ArtifactLogDetails> logResults = DBHelper.QueryAutomation<ArtifactLogDetails>(sql, sqlParamters);
            // Each row overwrites the previous one, so the log of the last row in ascending start
            // order, the latest execution, is returned. With no rows the log stays an empty
            // string.
            foreach (ArtifactLogDetails logResult in logResults)
            {
                queryResult.ExecutionLog = Utils.GetStringValue(logResult.ExecutionLog);
            }

            return queryResult;
        }

        public int GetArtifactRowCount(string databaseName, string objectName)
        {
            // Counts every row of the named object, with databaseName as the connection's database
            // and an empty parameter set.
            string sql = @"select count(*) as r from " + Utils.SanitizeStringForQuery(objectName);

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();

            return DBHelper.ExecuteScalar<int>(sql, sqlParamters, databaseName);
        }

        public string GetUserDisplayName(string username)
        {
            // A null or empty user name returns an empty string without querying.
            if (string.IsNullOrEmpty(username))
            {
                return string.Empty;
            }

            string sql = @"select fullname from hub_information_schema.hub_get_all_users where username=@username";

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, new { username }, MetaDataDatabaseName));
        }

        public int GetArtifactSampleDataTotalCounts(SampleDataGetTotalCountsParam param)
        {
            int totalCounts = -1;

            if (param == null)
            {
                return totalCounts;
            }

            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append(" /*SKIP_ACCESS_HISTORY*/ ");

            if (param.isValidParametersForView)
            {
                // Apply parameters.
                sqlBuilder.Append("/*APPLY_PARAMETERS(" + param.view_parameters.Replace("*/", "*\\/") + ")*/ ");
            }

            sqlBuilder.Append("SELECT ");

            // The skip hints are added only for objects that are neither DATASET nor SNAPSHOT and
            // do not support pushdown.
            if (!string.Equals(param.objectType, "DATASET", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(param.objectType, "SNAPSHOT", StringComparison.OrdinalIgnoreCase)
                && !param.supportPushDown)
            {
                sqlBuilder.Append(" /*SKIP_PUSHDOWN*/ /*SKIP_FILTER*/ ");
            }

            sqlBuilder.Append(" COUNT(*) ")
                .Append(" FROM " + QuoteIdentifier(param.databaseName) + "." + QuoteIdentifier(param.tableName) + " ");

            if (!string.IsNullOrEmpty(param.filter))
            {
                sqlBuilder.Append(" WHERE " + param.filter);
            }

            string sql = sqlBuilder.ToString();
            Dictionary<string, object> sqlParameters = new Dictionary<string, object>();

            totalCounts = DBHelper.ExecuteScalar<int>(sql, sqlParameters);

            return totalCounts;
        }

        public List<string> GetArtifactSampleData(SampleDataGetArtifactSampleDataParam param)
        {
            // Returns one JSON array string per row of the requested page, and an empty list for a
            // null request. The statement is built with the same hint, parameter and filter rules
            // as GetArtifactSampleDataTotalCounts.
            List<string> result = new List<string> { };

            if (param == null)
            {
                return result;
            }

            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.Append(" /*SKIP_ACCESS_HISTORY*/ ");

            if (param.isValidParametersForView)
            {
                // Apply parameters.
                sqlBuilder.Append("/*APPLY_PARAMETERS(" + param.view_parameters.Replace("*/", "*\\/") + ")*/ ");
            }

            sqlBuilder.Append("SELECT ");

            if (!string.Equals(param.objectType, "DATASET", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(param.objectType, "SNAPSHOT", StringComparison.OrdinalIgnoreCase)
                && !param.supportPushDown)
            {
                sqlBuilder.Append(" /*SKIP_PUSHDOWN*/ /*SKIP_FILTER*/ ");
            }

            // Each requested column is backquoted and followed by a comma. Shortening the builder
            // by one then drops the final comma, so columns a and b give " `a`, `b`". An empty
            // column list selects *.
            if (param.columns.Count > 0)
            {
                foreach (Column oneColumn in param.columns)
                {
                    sqlBuilder.Append(" " + QuoteIdentifier(oneColumn.Name) + ",");
                }
                sqlBuilder.Length--;
            }
            else
            {
                sqlBuilder.Append(" * ");
            }

            sqlBuilder.Append(" FROM " + QuoteIdentifier(param.databaseName) + "." + QuoteIdentifier(param.tableName) + " ");

            if (!string.IsNullOrEmpty(param.filter))
            {
                sqlBuilder.Append(" WHERE " + param.filter);
            }
            if (!string.IsNullOrEmpty(param.OrderBy))
            {
                // OrderBy is appended verbatim after the filter, so it must already include the
                // ORDER BY keywords.
                sqlBuilder.Append(" " + param.OrderBy);
            }

            // MySQL LIMIT offset,count: Skip 40 and Take 20 return rows 41 to 60 of the ordered
            // result.
            sqlBuilder.Append(" LIMIT " + param.Skip + "," + param.Take);

            using (IDbConnection connection = Connector.GetOpenConnection(false, MetaDataDatabaseName, false))
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sqlBuilder.ToString();
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] oParams = new object[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Binary values are turned into hex text with
                            // ConvertUtil.BytesToHexString, so each row stays readable once
                            // serialised to JSON.
                            if (reader.GetValue(i).GetType() == typeof(byte[]))
                            {
                                oParams[i] = ConvertUtil.BytesToHexString((byte[])(reader.GetValue(i)));
                            }
                            else
                            {
                                oParams[i] = reader.GetValue(i);
                            }
                        }

                        // The row's values are serialised positionally as a JSON array in select
                        // order, with no column names.
                        string resultJson = Newtonsoft.Json.JsonConvert.SerializeObject(oParams);

                        result.Add(resultJson);
                    } // while (reader.Read())
                }
            }

            return result;
        }

        private static string QuoteIdentifier(string name)
        {
            // Wraps a name in backquotes and doubles any backquote inside it, so a`b becomes
            // `a``b`. Null is treated as an empty name, giving ``.
            return "`" + (name ?? string.Empty).Replace("`", "``") + "`";
        }

        public List<Parameter> GetParametersView(string databaseName, string objectName)
        {
            // Returns the view's parameters with every text field normalised. DropdownListId links
            // a parameter to a dropdown list.
            string sql = @"SELECT param_name as Name, param_desc as Description, param_type as Type, param_value as Value, dropdown_list_id as DropdownListId FROM hub_get_view_parameters WHERE database_name = @databaseName AND view_name = @viewName";

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>();
            sqlParameters.Add("@databaseName", databaseName);
            sqlParameters.Add("@viewName", objectName);

            List<Parameter> parameters = DBHelper.Query<Parameter>(sql, sqlParameters, MetaDataDatabaseName);

            foreach (Parameter parameter in parameters)
            {
                parameter.Name = Utils.GetStringValue(parameter.Name);
                parameter.Description = Utils.GetStringValue(parameter.Description);
                parameter.Type = Utils.GetStringValue(parameter.Type);
                parameter.Value = Utils.GetStringValue(parameter.Value);
                parameter.DropdownListId = Utils.GetStringValue(parameter.DropdownListId);
            }

            return parameters;
        }

        public List<Parameter> GetParametersScript(string objectName, string owner)
        {
            // Script variables are reshaped into Parameter: default_value becomes Value, and
            // DropdownListId is always NULL.
            string sql = @"SELECT name as Name, description as Description, type as Type, default_value as Value, null as DropdownListId FROM _toad_automation.toad_auto_get_all_variables WHERE script_id = @scriptName and owner = @owner";

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>();
            sqlParameters.Add("@scriptName", objectName);
            sqlParameters.Add("@owner", owner);

            List<Parameter> parameters = DBHelper.Query<Parameter>(sql, sqlParameters, MetaDataDatabaseName);

            foreach (Parameter parameter in parameters)
            {
                parameter.Name = Utils.GetStringValue(parameter.Name);
                parameter.Description = Utils.GetStringValue(parameter.Description);
                parameter.Type = Utils.GetStringValue(parameter.Type);
                parameter.Value = Utils.GetStringValue(parameter.Value);
                parameter.DropdownListId = Utils.GetStringValue(parameter.DropdownListId);
            }

            return parameters;
        }

        public int GetSnapshotCount(string databaseName, string objectName)
        {
            // Returns 1 when a physical table with the snapshot's name exists in that schema and 0
            // otherwise.
            string sql = @"SELECT COUNT(*) FROM information_schema.TABLES WHERE (TABLE_SCHEMA = @databaseName) AND (TABLE_NAME = @snapshotName)";

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>()
            {
                { "@databaseName",databaseName },
                { "@snapshotName",objectName }
            };

            return DBHelper.ExecuteScalar<int>(sql, sqlParameters, MetaDataDatabaseName);
        }

        public int SetModifiedBy(string modifiedBy)
        {
            // Sets the @rallerex_app_server_user session variable to the given name as a bound
            // parameter and returns Execute's integer result.
            string sql = "SET @rallerex_app_server_user=@modified_by;";

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>();
            sqlParameters.Add("@modified_by", modifiedBy);

            return DBHelper.Execute(sql, sqlParameters);
        }

        public List<SnapshotBatch> GetSnapshotBatchs(string sql, string databaseName, string objectName)
        {
            // Runs caller-supplied SQL that may use @databaseName and @snapshotName. Each row must
            // have the sequence number in column 0 and the statement text in column 1.
            List<SnapshotBatch> ret = new List<SnapshotBatch> { };

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>()
            {
                { "@databaseName",databaseName },
                { "@snapshotName",objectName }
            };

            using (IDbConnection connection = Connector.GetOpenConnection(true, MetaDataDatabaseName, false))
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                RALLEREXService.DBConnector.DBHelper.SetParameters(command, sqlParameters);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        SnapshotBatch element = new SnapshotBatch();

                        element.Sequence = Utils.GetIntValue(reader, 0);
                        element.Statement = Utils.GetStringEmptyValue(reader, 1);
                        ret.Add(element);
                    }
                }
            }

            return ret;
        }

        public ArtifactStatus GetArtifactStatusSnapshot(string databaseName, string objectName)
        {
            // When last_refresh is the zero timestamp, LastRefresh is empty. Otherwise the column
            // carries last_executed, even though the test is made on last_refresh.
            string sql = @"select CASE WHEN UNIX_TIMESTAMP(last_refresh)=0 THEN '' ELSE last_executed END as LastRefresh,status as Status,status_reason as StatusReason from hub_get_snapshots where database_name=@databaseName and snapshot_name=@snapshotName";

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>()
            {
                { "@snapshotName",objectName },
                { "@databaseName",databaseName }
            };

            return DBHelper.QueryOne<ArtifactStatus>(sql, sqlParameters);
        }

        public List<ArtifactScheduleInfo> GetSnapshotSchedule(string databaseName, string objectName)
        {
            // Returns the snapshot's schedule rows in sequence order, RefreshType included as
            // stored.
            string sql = @"select sequence as Sequence,start_at as StartAt,end_at as EndAt,repeat_quantity as RepeatQuantity,repeat_time_unit as RepeatTimeUnit,refresh_type as RefreshType from hub_get_snapshot_schedule where database_name=@databaseName and snapshot_name=@snapshotName order by sequence asc";

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>()
            {
                { "@snapshotName",objectName },
                { "@databaseName",databaseName }
            };

            return DBHelper.Query<ArtifactScheduleInfo>(sql, sqlParameters, MetaDataDatabaseName);
        }

        public ArtifactStatus GetArtifactStatusScript(string scriptOwner, string objectName)
        {
            // LastRefresh is empty when last_executed is at timestamp zero. The first row is
            // returned, or null when the script does not exist.
            string sql = @"select CASE WHEN UNIX_TIMESTAMP(last_executed)=0 THEN '' ELSE last_executed END as LastRefresh,status as Status,status_explanation as StatusReason,enabled as Enabled from _toad_automation.toad_auto_get_all_scripts where owner=@owner and script_id=@scriptId";

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>()
            {
                { "@owner",scriptOwner },
                { "@scriptId",objectName }
            };

            List<ArtifactStatus> statusList = DBHelper.QueryAutomation<ArtifactStatus>(sql, sqlParameters);
            if (statusList != null && statusList.Count > 0)
            {
                return statusList[0];
            }

            return null;
        }

        public List<ArtifactScheduleInfo> GetScriptSchedule(string scriptOwner, string objectName)
        {
            // Same schedule query as GetScriptScheduleInfos, with the parameters bound through a
            // dictionary instead of an anonymous object.
            string sql = @"select sequence as Sequence,start_at as StartAt,end_at as EndAt, repeat_quantity as RepeatQuantity,repeat_time_unit as RepeatTimeUnit,case isnull(repeat_quantity) when 0 then 'DYNAMIC_LATER' else 'STATIC_LATER' end as RefreshType from toad_auto_get_all_script_schedules where owner=@owner and script_id=@scriptId order by sequence asc";

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>()
            {
                { "@owner",scriptOwner },
                { "@scriptId",objectName }
            };

            return DBHelper.QueryAutomation<ArtifactScheduleInfo>(sql, sqlParameters);
        }

        public ListTagsResponse ListTags()
        {
            // Starts with an empty list so Tags is never null. Count then always matches the list,
            // including 0.
            ListTagsResponse result = new ListTagsResponse();
            result.Tags = new List<string>();

            string sql = @"select tag from ui_get_all_tags";

            List<string> tags = DBHelper.Query<string>(sql, null, MetaDataDatabaseName);
            if (tags != null)
            {
                result.Tags = tags;
            }

            result.Count = result.Tags.Count;

            return result;
        }

        public void HubViewSetParameter(HubViewSetParameterEntity entity)
        {
            // Defines or updates one parameter of a view through hub_view_set_parameter.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("database_name", entity.DatabaseName);
            parameters.Add("view_name", entity.ObjectName);
            parameters.Add("param_name", entity.ParamName);
            parameters.Add("param_desc", entity.ParamDesc);
            parameters.Add("param_type", entity.ParamType);
            parameters.Add("param_value", entity.ParamValue);

            DBHelper.CallStoredProcedure("hub_view_set_parameter", parameters, null);
        }

        public void HubDropdownListLink(HubDropdownListLinkEntity entity)
        {
            // Same values as HubViewSetParameter plus the dropdown list id that
            // hub_dropdown_list_link attaches to the parameter.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("database_name", entity.DatabaseName);
            parameters.Add("view_name", entity.ObjectName);
            parameters.Add("param_name", entity.ParamName);
            parameters.Add("param_desc", entity.ParamDesc);
            parameters.Add("param_type", entity.ParamType);
            parameters.Add("param_value", entity.ParamValue);
            parameters.Add("dropdown_list_id", entity.DropdownListId);

            DBHelper.CallStoredProcedure("hub_dropdown_list_link", parameters, null);
        }

        public string GetDatabaseConfig(string databaseName)
        {
            // Reads the database's hub configuration from the metadata database, normalised
            // through Utils.GetStringValue.
            return Utils.GetStringValue(
              DBHelper.ExecuteScalar<string>(
               "SELECT hub_configuration FROM hub_information_schema.hub_get_databases where database_name = @databaseName", new { databaseName }, MetaDataDatabaseName));
        }

        public string GetUserKeysConfig(string keyName, string databaseName)
        {
            // Reads the configuration stored for a named user key in a database.
            string sql = @"SELECT hub_configuration FROM hub_get_user_keys WHERE database_name = @databaseName and key_name = @keyName";

            Dictionary<string, object> sqlParamters = new Dictionary<string, object>();
            sqlParamters.Add("@keyName", keyName);
            sqlParamters.Add("@databaseName", databaseName);

            return Utils.GetStringValue(DBHelper.ExecuteScalar<string>(sql, sqlParamters));
        }

        /// <param name="databaseName"></param>
        /// <param name="credentials"></param>
        public void HubSetUserKey(string databaseName, string credentials)
        {
            // Passes the credentials text to hub_set_user_key, using the CallStoredProcedure
            // overload without the third argument.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("database_name", databaseName);
            parameters.Add("credentials", credentials);

            DBHelper.CallStoredProcedure("hub_set_user_key", parameters);
        }

        /// <param name="databaseName"></param>
        /// <param name="userName"></param>
        public void HubDropUserKey(string databaseName, string userName)
        {
            // Removes the key that userName holds for the database.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("database_name", databaseName);
            parameters.Add("username", userName);

            DBHelper.CallStoredProcedure("hub_drop_user_key", parameters);
        }

        /// <param name="dropSharedKeyInfo"></param>
        public void HubDropSharedKey(DropSharedKeyInfo dropSharedKeyInfo)
        {
            // Removes one shared key, named by its database and key name, from the given object.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("object_database_name", dropSharedKeyInfo.ObjectDatabaseName);
            parameters.Add("object_name", dropSharedKeyInfo.ObjectName);
            parameters.Add("shared_key_database_name", dropSharedKeyInfo.ShareKeyDatabaseName);
            parameters.Add("shared_key_name", dropSharedKeyInfo.SharedKeyName);

            DBHelper.CallStoredProcedure("hub_drop_shared_key", parameters);
        }

        public void HubDropAllPrivateKeys(string objectDatabaseName, string objectName, string keyDatabaseName)
        {
            // Removes the object's private keys that belong to keyDatabaseName.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("object_database_name", objectDatabaseName);
            parameters.Add("object_name", objectName);
            parameters.Add("key_database_name", keyDatabaseName);

            DBHelper.CallStoredProcedure("hub_drop_private_keys", parameters);
        }

        /// <summary>
        ///  Get All visible views.
        /// </summary>
        /// <returns></returns>
        public List<ApplyToAllViewInfos> GetAllVisibleViews(string username, string databaseName, string objectName)
        {
            // Returns the views visible to username except the one identified by databaseName and
            // objectName. The OR excludes only that exact pair, so a view with the same name in
            // another database is kept.
            string sql = "SELECT database_name as DatabaseName,view_name as ObjectName,query_text as QueryText FROM hub_get_views v where hub_is_user_visible(v.database_name,v.view_name,'VIEW',@user_name) and (database_name <> @database_name or view_name <> @object_name)";

            Dictionary<string, object> parameters = new Dictionary<string, object>
             {
                 { "@user_name", username }, 
                 { "@database_name", databaseName },
                 { "@object_name", objectName }
             };

            List<ApplyToAllViewInfos> viewInfos = new List<ApplyToAllViewInfos> { };
            viewInfos = DBHelper.Query<ApplyToAllViewInfos>(sql, parameters, MetaDataDatabaseName);

            foreach (ApplyToAllViewInfos info in viewInfos)
            {
                info.DatabaseName = Utils.GetStringValue(info.DatabaseName);
                info.ObjectName = Utils.GetStringValue(info.ObjectName);
                info.QueryText = Utils.GetStringValue(info.QueryText);
            }

            return viewInfos;
        }

        /// <summary>
        ///  Load hub public key from database.
        /// </summary>
        /// <returns></returns>
        public PublicKeysEx LoadHubPublicKey()
        {
            // Reads the hub's RSA modulus and exponent, taking the first row through QueryOne.
            string sql = "select rsa_modulus as RsaModulus, rsa_exponent as RsaExponent from hub_get_public_keys_ex";

            return DBHelper.QueryOne<PublicKeysEx>(sql);
        }

        /// <summary>
        /// save running objects to hub_status_running_objects
        /// </summary>
        /// <param name="runningObjects"></param>
        public void SaveRunningObjects(List<RunningObject> runningObjects)
        {
            // One INSERT per item, each through its own Execute call, with no shared transaction.
            // An empty list writes nothing.
            foreach (RunningObject runningObject in runningObjects)
            {
                string sql = @"insert into hub_information_schema.hub_status_running_objects(record_time, database_name, object_name, object_type) values(@record_time, @database_name, @object_name, @object_type)";

                Dictionary<string, object> parameters = new Dictionary<string, object>();

                parameters.Add("@record_time", runningObject.RecordTime);
                parameters.Add("@database_name", runningObject.DatabaseName);
                parameters.Add("@object_name", runningObject.ObjectName);
                parameters.Add("@object_type", runningObject.ObjectType);

                DBHelper.Execute(sql, parameters, true);
            }
        }

        /// <summary>
        /// save resource usage to hub_status_resource_usage
        /// </summary>
        /// <param name="resourceUsage"></param>
        public void SaveResourceUsage(List<ResourceUsage> resourceUsage)
        {
            // Stores each resource-usage sample as one row, inserting items one by one in the same
            // way as SaveRunningObjects.
            foreach (ResourceUsage usage in resourceUsage)
            {
                string sql = @"insert into hub_information_schema.hub_status_resource_usage(record_time, key_name, value, unit) values(@record_time, @key_name, @value, @unit)";

                Dictionary<string, object> parameters = new Dictionary<string, object>();

                parameters.Add("@record_time", usage.RecordTime);
                parameters.Add("@key_name", usage.KeyName);
                parameters.Add("@value", usage.Value);
                parameters.Add("@unit", usage.Unit);

                DBHelper.Execute(sql, parameters, true);
            }
        }

        /// <summary>
        /// Get mysql process list
        /// </summary>
        /// <returns></returns>
        public List<MysqlProcessEntity> GetMysqlProcessListInfo()
        {
            // Reads MySQL's process list, one entry per server connection, mapped onto
            // MysqlProcessEntity by alias.
            string sql = string.Format(CultureInfo.CurrentCulture, "select ID as Id, USER as User, HOST as Host, DB as Db, COMMAND as Command, TIME as Time, STATE as State, INFO as Info from INFORMATION_SCHEMA.PROCESSLIST");

            return DBHelper.Query<MysqlProcessEntity>(sql, null, MetaDataDatabaseName);
        }

        /// <summary>
        /// Get artifacts by folderId
        /// </summary>
        /// <param name="folderId"></param>
        /// <param name="objectNames"></param>
        /// <returns></returns>
        public List<ArtifactEntity> GetArtifactsByFolder(int folderId, List<string> objectNames)
        {
            // Exactly -1 selects the given objects that are in no folder. Any other value,
            // including 0, selects the given objects filed in that folder. Both branches also
            // require visibility for the current user.
            string sql;
            if (folderId == -1)
            {
                sql = string.Format(CultureInfo.CurrentCulture, @"select {0} from hub_information_schema.hub_get_objects o
                where not exists (select * from hub_information_schema.ui_get_folder_objects fo where fo.database_name = o.database_name and fo.object_name = o.object_name)
                and o.object_name in @objectNames
                and hub_is_user_visible(o.database_name, o.object_name, o.object_type, @userName)", OBJECT_COLUMNS);
            }
            else
            {
                sql = string.Format(CultureInfo.CurrentCulture, @"select {0} from hub_information_schema.hub_get_objects o
                inner join hub_information_schema.ui_get_folder_objects fo on fo.database_name = o.database_name and fo.object_name = o.object_name and fo.folder_id = @folderId
                where o.object_name in @objectNames
                and hub_is_user_visible(o.database_name, o.object_name, o.object_type, @userName)", OBJECT_COLUMNS);
            }

            // "in @objectNames" relies on Dapper expanding the array into one placeholder per
            // element. folderId is bound in both branches but used only in the second.
            return DBHelper.Query<ArtifactEntity>(sql, new { userName = UserContext.Instance.UserName, objectNames = objectNames.ToArray(), folderId }, MetaDataDatabaseName);
        }

        /// <summary>
        /// Checks the database/artifact already exist.
        /// </summary>
        /// <param name="databaseName">Database name.</param>
        /// <param name="objectName">Object name.</param>
        /// <returns></returns>
        public bool IsArtifactExists(string databaseName, string objectName)
        {
            // Existence is decided by the hub_object_exists database function rather than a direct
            // table query.
            string sql = @"select hub_object_exists(@database_name, @object_name) as IsArtifactExists;";

            Dictionary<string, object> sqlParitems = new Dictionary<string, object>();
            sqlParitems.Add("@database_name", databaseName);
            sqlParitems.Add("@object_name", objectName);
            return DBHelper.ExecuteScalar<bool>(sql, sqlParitems);
        }

        /// <summary>
        /// Gets snapshot status of the given snapshot from snapshot table
        /// </summary>
        public string GetSnapshotStatus(string databaseName, string snapshotName)
        {
            // Returns the raw status text of one snapshot, or whatever ExecuteScalar gives when
            // there is no row.
            string sql = @"SELECT status FROM hub_information_schema.hub_get_snapshots where database_name = @database_name and snapshot_name = @snapshot_name";

            return DBHelper.ExecuteScalar<string>(sql, new { database_name = databaseName, snapshot_name = snapshotName });
        }

        /// <summary>
        /// Drops the snapshot events.
        /// </summary>
        /// <param name="databaseName">Database name</param>
        /// <param name="snapshotName">snapshot name</param>
        public void DropSnapshotScheduleEvents(string databaseName, string snapshotName)
        {
            // Reads the stored DROP statements for the snapshot's schedule events in sequence
            // order and executes each one separately.
            string sql = @"select create_ddl from hub_information_schema.hub_get_snapshot_schedule_drop_ddl  where database_name = @databaseName AND snapshot_name = @snapshotName order by sequence;";

            foreach (string cmd in DBHelper.Query<string>(sql, new { databaseName, snapshotName }, MetaDataDatabaseName))
            {
                DBHelper.Execute(cmd);
            }
        }

        /// <summary>
        /// check to see if the artifact is already refreshing
        /// false if its current state in ERROR/CANCELED/...
        /// it would return true only when status is RUNNING
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="snapshotName"></param>
        /// <returns></returns>
        public bool IsRefreshing(string databaseName, string snapshotName)
        {
            // Only the status text RUNNING, in any case, counts as refreshing. A missing row or an
            // empty status returns false.
            string status = "select status from hub_information_schema.hub_get_snapshots where database_name=@database_name and snapshot_name=@snapshot_name";
            bool isRefreshing = false;
            string result = DBHelper.ExecuteScalar<string>(status, new { database_name = databaseName, snapshot_name = snapshotName }, MetaDataDatabaseName);

            if (!string.IsNullOrEmpty(result))
            {
                isRefreshing = string.Equals(Utils.GetStringValue(result), "RUNNING", StringComparison.OrdinalIgnoreCase);
            }

            return isRefreshing;
        }

        /// <summary>
        /// refresh the given snapshot
        /// </summary>
        public void RefreshSnapshot(string databaseName, string snapshotName)
        {
            // Starts a refresh through hub_snapshot_execute, the same procedure the scheduled
            // events call.
            Dictionary<string, object> parameters = new Dictionary<string, object>
             {
                 { "database_name", databaseName },
                 { "snapshot_name", snapshotName }
             };

            DBHelper.CallStoredProcedure("hub_information_schema.hub_snapshot_execute", parameters);
        }

        /// <summary>
        /// Alters the snapshot schedule events.
        /// </summary>
        /// <param name="databaseName">Database name.</param>
        /// <param name="snapshotName">Snapshot name.</param>
        /// <param name="newSnapshotName">New snapshot name.</param>
        public void AlterSnapshotScheduleEvents(string databaseName, string snapshotName, string newSnapshotName)
        {
            // Reads the ALTER statements for renaming the snapshot's events in sequence order.
            // Each one is executed separately, with true passed as Execute's third argument.
            string sql = @"select alter_ddl from hub_information_schema.hub_get_snapshot_schedule_alter_ddl  where database_name = @databaseName AND snapshot_name = @snapshotName AND new_snapshot_name = @newSnapshotName order by sequence;";
            List<string> createDDL = DBHelper.Query<string>(sql, new { databaseName, snapshotName, newSnapshotName }, MetaDataDatabaseName);
            bool ignore = true;

            foreach (string cmd in createDDL)
            {
                DBHelper.Execute(cmd, null, ignore);
            }
        }

        public void RenameSnapshot(string databaseName, string objectName, string newName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("database_name", databaseName);
            parameters.Add("snapshot_name", objectName);
            parameters.Add("new_snapshot_name", newName);

            // The snapshot is renamed first, and its schedule events are then altered from the old
            // name to the new one.
            DBHelper.CallStoredProcedure("hub_rename_snapshot", parameters, null);

            AlterSnapshotScheduleEvents(databaseName, objectName, newName);
        }

        /// <summary>
        /// Get scheduled snapshots
        /// </summary>
        /// <returns></returns>
        public List<ArtifactScheduleInfo> GetSnapshotScheduleInfos(string databaseName, string objectName)
        {
            // Same query as GetSnapshotSchedule, with parameters bound through an anonymous
            // object.
            string sql = @"select sequence as Sequence,start_at as StartAt,end_at as EndAt,repeat_quantity as RepeatQuantity,repeat_time_unit as RepeatTimeUnit,refresh_type as RefreshType from hub_get_snapshot_schedule where database_name=@databaseName and snapshot_name=@snapshotName order by sequence asc";

            return DBHelper.Query<ArtifactScheduleInfo>(sql, new { databaseName, snapshotName = objectName }, MetaDataDatabaseName);
        }

        private void CleanSnapshotSchedule(string databaseName, string objectName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("database_name", databaseName);
            parameters.Add("snapshot_name", objectName);

            // Removes all stored schedule rows of the snapshot through
            // hub_snapshot_schedule_clear.
            DBHelper.CallStoredProcedure("hub_snapshot_schedule_clear", parameters, null);
        }

        /// <summary>
        /// Returns true when unit and quantity are both present and the quantity is a non-zero
        /// integer. Unlike IsRepeatValueNull it does not treat the text "null" specially, so
        /// ("null", "2") counts as repeating here.
        /// </summary>
        private bool CheckRepeatParameters(string unit, string quantity)
        {
            if (string.IsNullOrEmpty(unit) || string.IsNullOrEmpty(quantity))
            {
                return false;
            }

            int value = 0;
            if (!int.TryParse(quantity, out value))
            {
                return false;
            }

            if (value == 0)
            {
                return false;
            }

            return true;
        }

        private void AddSnapshotSchedule(string databaseName, string objectName, ArtifactScheduleInfo schedule)
        {
            // Same construction as AddScriptSchedule, targeting hub_snapshot_schedule. Absent
            // values are written as literal NULL, and the repeat pair is included only when
            // IsRepeatValueNull allows it.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("@database_name", databaseName);
            parameters.Add("@snapshot_name", objectName);
            parameters.Add("@sequence", schedule.Sequence);

            string paramStartTime = "NULL";
            string paramEndTime = "NULL";
            string paramRepetitionValue = "NULL";
            string paramRepetitionUnit = "NULL";

            if (!IsScheduleTimeNullOrEmpty(schedule.StartAt))
            {
                paramStartTime = "@startTime";
                parameters.Add(paramStartTime, schedule.StartAt);
            }

            if (!IsScheduleTimeNullOrEmpty(schedule.EndAt))
            {
                paramEndTime = "@endTime";
                parameters.Add(paramEndTime, schedule.EndAt);
            }

            if (!IsRepeatValueNull(schedule.RepeatTimeUnit, schedule.RepeatQuantity))
            {
                paramRepetitionValue = "@repetitionValue";
                paramRepetitionUnit = "@repetitionUnit";
                parameters.Add(paramRepetitionValue, schedule.RepeatQuantity);
                parameters.Add(paramRepetitionUnit, schedule.RepeatTimeUnit.ToUpperWithCultureInfo());
            }

            string sql = string.Format(null, "INSERT INTO hub_information_schema.hub_snapshot_schedule (database_name, snapshot_name, sequence, start_at, end_at, repeat_quantity, repeat_time_unit) VALUES(@database_name, @snapshot_name, @sequence, {0}, {1}, {2}, {3}); ", paramStartTime, paramEndTime, paramRepetitionValue, paramRepetitionUnit);
            bool ignore = true;

            DBHelper.Execute(sql, parameters, ignore);
        }

        private void AddSnapshotScheduleEvent(string databaseName, string objectName, ArtifactScheduleInfo schedule)
        {
            // An empty DDL string means the schedule has neither a start time nor a repeat
            // interval, so no event is created for it.
            string createSql = GetSnapshotEventCreateDDL(databaseName, objectName, schedule);
            if (!string.IsNullOrEmpty(createSql))
            {
                bool ignore = true;
                DBHelper.Execute(createSql, null, ignore);
            }
        }

        private static string GetSnapshotEventCreateDDL(string databaseName, string objectName, ArtifactScheduleInfo schedule)
        {
            // Builds a MySQL CREATE EVENT. Example: database "db", name "daily_sales", sequence 2,
            // every 1 DAY, with start S and end E gives "CREATE EVENT
            // `db`.`snapshot_daily_sales_evt2` ON SCHEDULE EVERY 1 DAY STARTS 'S' ENDS 'E' ON
            // COMPLETION PRESERVE COMMENT 'DYNAMIC_LATER' DO CALL
            // hub_information_schema.hub_snapshot_execute('db','daily_sales')".
            StringBuilder sqlBuilder = new StringBuilder();

            // Only the event name is shortened. The CALL at the end still passes the full object
            // name.
            string snapshotName = objectName.Length > MAX_EVENT_OBJECT_NAME_LENGTH ? objectName.Substring(0, MAX_EVENT_OBJECT_NAME_LENGTH) : objectName;
            // Sequence is converted with ToInt. A result of 0 adds no suffix, and any other value
            // adds "_evt" plus the sequence text.
            snapshotName += (schedule.Sequence.ToInt(0, false) == 0 ? string.Empty : "_evt" + schedule.Sequence); //The base schedule of scripts starts with 0, while Snashot starts with 1.

            sqlBuilder.AppendFormat(null, "CREATE EVENT `{0}`.`snapshot_{1}` ON SCHEDULE ", databaseName, snapshotName);

            bool repeat = !IsRepeatValueNull(schedule.RepeatTimeUnit, schedule.RepeatQuantity);

            if (repeat)
            {
                sqlBuilder.AppendFormat(null, "EVERY {0} {1} ", schedule.RepeatQuantity, schedule.RepeatTimeUnit);
            }

            if (!IsScheduleTimeNullOrEmpty(schedule.StartAt))
            {
                // A repeating schedule gets STARTS before its start time, while a one-off schedule
                // gets AT, which runs the event once at that moment.
                sqlBuilder.AppendFormat(null, "{0} '{1}' ", repeat ? "STARTS " : "AT ", schedule.StartAt.ToDBTimeString());
            }
            else if (repeat)
            {
                // A repeating schedule without a start time begins one interval from now. Every 2
                // HOUR first runs two hours after creation.
                sqlBuilder.AppendFormat(null, "STARTS CURRENT_TIMESTAMP + INTERVAL {0} {1} ", schedule.RepeatQuantity, schedule.RepeatTimeUnit);
            }
            else
            {
                return string.Empty;
            }

            if (!IsScheduleTimeNullOrEmpty(schedule.EndAt))
            {
                // For a repeating schedule, the end time becomes the ENDS bound of the interval.
                sqlBuilder.AppendFormat(null, "{0} '{1}' ", repeat ? "ENDS " : "AT ", schedule.EndAt.ToDBTimeString());
            }

            // ON COMPLETION PRESERVE keeps the event defined after its last run instead of letting
            // MySQL drop it.
            sqlBuilder.Append("ON COMPLETION PRESERVE ");

            sqlBuilder.Append("COMMENT '");
            // The comment pairs DYNAMIC (repeating) or STATIC (one-off) with NOW (no start time)
            // or LATER (start time given), matching the RefreshType names the schedule queries
            // report.
            sqlBuilder.Append(repeat ? "DYNAMIC" : "STATIC");
            sqlBuilder.Append("_");
            sqlBuilder.Append(IsScheduleTimeNullOrEmpty(schedule.StartAt) ? "NOW" : "LATER");
            sqlBuilder.Append("' ");
            sqlBuilder.AppendFormat(null, "DO CALL hub_information_schema.hub_snapshot_execute('{0}','{1}')", databaseName, objectName);

            return sqlBuilder.ToString();
        }

        private static bool IsScheduleTimeNullOrEmpty(string time)
        {
            // Null, empty or the text "null" in any case all mean no time was given.
            return string.IsNullOrEmpty(time) || time.ToUpperWithCultureInfo() == "NULL";
        }

        public void UpdateSnapshotSchedule(string databaseName, string objectName, EditArtifactSchedules schedulesList)
        {
            // Existing events are dropped and the stored rows cleared before anything is added, so
            // the new list replaces the old schedules completely.
            DropSnapshotScheduleEvents(databaseName, objectName);

            CleanSnapshotSchedule(databaseName, objectName);
            // A null list stops after clearing. The snapshot is left without schedules, and its
            // modified information is not updated.
            if (schedulesList == null)
            {
                return;
            }

            foreach (ArtifactScheduleInfo schedule in schedulesList.Schedules)
            {
                // Each schedule is stored as a row and then turned into its event, in list order.
                AddSnapshotSchedule(databaseName, objectName, schedule);
                AddSnapshotScheduleEvent(databaseName, objectName, schedule);
            }

            UpdateModifiedInfomation(databaseName, objectName);
        }

        /// <summary>
        /// Get all refreshing snapshots.
        /// </summary>
        /// <returns></returns>
        public List<RunningObject> GetRunningSnapshots()
        {
            // ObjectType is the constant 'SNAPSHOT', which gives the same RunningObject shape as
            // GetRunningScripts for callers such as SaveRunningObjects.
            string sql = @"select database_name as DatabaseName, snapshot_name as ObjectName, 'SNAPSHOT' as ObjectType from hub_information_schema.hub_get_snapshots where status='RUNNING'";

            return DBHelper.Query<RunningObject>(sql, null, MetaDataDatabaseName);
        }
    }
}
