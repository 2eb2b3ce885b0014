/*
 * Answers artifact list queries by building one filtered SQL SELECT over objects, types, folders,
 * blobs, tags and extra properties, optionally wrapped in a LIMIT for paging. GetListArtifactSQL
 * turns each non-empty query field into a condition and binds its values as numbered parameters
 * through AddParameter. ListArtifactProperties then passes the same dictionary to
 * AddPagingAndGetTotalPages, runs the query and normalizes folder ids. Folder paths are resolved
 * one segment at a time through FolderDAL. Separate lookups take a comma-separated list of
 * artifact names and return the folders, tags, user shares, group shares, links and extra
 * properties for those names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using log4net;
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Artifact
{
    public class ArtifactPropertiesDAL : BaseDAL,IArtifactPropertiesDAL
    {
        /// <summary>
        /// A single logger for the class, used to record how long each list query took.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ArtifactPropertiesDAL(IConnectionInfo conn)
        {
            // A null connection is accepted and leaves UseSpecialUser at its default value.
            if (conn == null)
            {
                return;
            }
            UseSpecialUser = conn.UseSpecialUser;
        }

        public ListArtifacts ListArtifactProperties(QueryArtifactParams queryParams)
        {
            ListArtifacts listArtifact = new ListArtifacts();
            // A null query returns an empty ListArtifacts without touching the database.
            if (queryParams == null)
            {
                return listArtifact;
            }

            Stopwatch sw = Stopwatch.StartNew();

            int totalPages;
            // This dictionary is filled while the SQL is being built and is then reused unchanged
            // by the count query and the final query, so all of them share the same @pN names.
            var parameters = new Dictionary<string, object>();
            var strSQL = GetListArtifactSQL(this, queryParams, parameters);
            // Paging must come after filtering because it wraps the complete filtered statement as
            // a subquery.
            strSQL = AddPagingAndGetTotalPages(this, strSQL, out totalPages, queryParams, parameters);

            listArtifact.Artifacts = DBHelper.Query<ArtifactEntity>(strSQL, parameters, "hub_information_schema");
            listArtifact.Count = listArtifact.Artifacts.Count;
            listArtifact.TotalPages = totalPages;

            // Any FolderId at or below zero, for example 0, is changed to -1. This matches the -1
            // that the FolderID filter uses through ifnull for artifacts without a folder row.
            listArtifact.Artifacts.FindAll(x => x.FolderId <= 0).ForEach(x => x.FolderId = -1);

            sw.Stop();
            // The logged SQL contains @pN placeholders, not the bound values.
            log.Info("Execute list artifacts query [" + sw.ElapsedMilliseconds + "MS]: \n" + strSQL);
            return listArtifact;
        }

        public List<FolderEntity> GetAllFoldersList()
        {
            // The folder list is read with this instance as the connection info, so it uses the
            // same UseSpecialUser setting.
            return new FolderDAL().ListSimpleFolders(this);
        }

        private string[] GetArrayByArtifactNames(string artifactNames)
        {
            if (string.IsNullOrEmpty(artifactNames))
            {
                // An empty input gives a one-element array, so an IN list is never empty. The
                // public callers below already return early on empty input.
                return new string[1] { "" };
            }
            // Single quotes are stripped before splitting, so "'a','b'" becomes ["a","b"]. Items
            // are not trimmed, so "a, b" gives "a" and " b".
            artifactNames = artifactNames.Replace("'", string.Empty);

            return artifactNames.Split(',');
        }

        public List<ArtifactFolder> GetArtifactFolderList(string artifactNames)
        {
            if(string.IsNullOrEmpty(artifactNames))
            {
                return new List<ArtifactFolder>();
            }

            var strSql = "select folder_id as FolderId, database_name as DatabaseName, object_name as ObjectName from ui_get_folder_objects fo where fo.object_name IN @arrayArtifacts ";

            // The array is passed as the value of @arrayArtifacts and fills the IN list. The match
            // is on object_name only, in any database.
            return DBHelper.Query<ArtifactFolder>(strSql, new { arrayArtifacts = GetArrayByArtifactNames(artifactNames) }, "hub_information_schema");
        }

        public List<ArtifactTagEntity> GetArtifactTagsList(string artifactNames)
        {
            if (string.IsNullOrEmpty(artifactNames))
            {
                return new List<ArtifactTagEntity>();
            }
            return DBHelper.Query<ArtifactTagEntity>("SELECT database_name as DatabaseName, object_name as ObjectName, tag as Tag FROM ui_get_object_tags ot where ot.object_name in @arrayArtifacts", new { arrayArtifacts = GetArrayByArtifactNames(artifactNames) }, "hub_information_schema");
        }

        public List<ArtifactSharedMemberEntity> GetSharedUserList(string artifactNames)
        {
            if (string.IsNullOrEmpty(artifactNames))
            {
                return new List<ArtifactSharedMemberEntity>();
            }
            return DBHelper.Query<ArtifactSharedMemberEntity>("SELECT database_name as DatabaseName, object_name as ObjectName, shared_with as SharedWith, can_manage as CanManage FROM hub_get_object_shares os where os.object_name in @arrayArtifacts", new { arrayArtifacts = GetArrayByArtifactNames(artifactNames) }, "hub_information_schema");
        }

        public List<ArtifactSharedMemberEntity> GetSharedGroupList(string artifactNames)
        {
            if (string.IsNullOrEmpty(artifactNames))
            {
                return new List<ArtifactSharedMemberEntity>();
            }
            return DBHelper.Query<ArtifactSharedMemberEntity>("SELECT database_name as DatabaseName, object_name as ObjectName, shared_with as SharedWith, can_manage as CanManage FROM hub_get_object_groups og where og.object_name in @arrayArtifacts", new { arrayArtifacts = GetArrayByArtifactNames(artifactNames) }, "hub_information_schema");
        }

        public List<ArtifactLinkEntity> GetArtifactLinkList(string artifactNames)
        {
            if (string.IsNullOrEmpty(artifactNames))
            {
                return new List<ArtifactLinkEntity>();
            }
            return DBHelper.Query<ArtifactLinkEntity>("select blob_name as BlobName, linked_blob_name as LinkedArtifactKey, relationship as Relationship from hub_get_blob_links bl where bl.blob_name in @arrayArtifacts", new { arrayArtifacts = GetArrayByArtifactNames(artifactNames) }, "hub_information_schema");
        }

        public List<ArtifactExtraProperties> GetExtraPropertiesList(string artifactNames)
        {
            if (string.IsNullOrEmpty(artifactNames))
            {
                return new List<ArtifactExtraProperties>();
            }
            return DBHelper.Query<ArtifactExtraProperties>("select database_name as DatabaseName, object_name as ObjectName, property_name as PropertyName, property_value as PropertyValue from hub_get_object_extra_properties where object_name in @arrayArtifacts", new { arrayArtifacts = GetArrayByArtifactNames(artifactNames) }, "hub_information_schema");
        }

        private static string AddParameter(Dictionary<string, object> parameters, object value)
        {
            // Names are numbered by the current count, so a dictionary that already holds two
            // entries gets "@p2". Every value must be added through this method, or a later pN key
            // could already exist and make Add throw.
            var name = "p" + parameters.Count.ToString(CultureInfo.InvariantCulture);
            parameters.Add(name, value);
            return "@" + name;
        }

        private static String GetListArtifactSQL(IConnectionInfo dal, QueryArtifactParams queryParameters, Dictionary<string, object> parameters)
        {
            // Each condition added to this list is later joined with AND, so every supplied filter
            // must hold.
            List<String> filters = new List<String>();

            String strTmp = queryParameters.Contributor;
            if (!string.IsNullOrEmpty(strTmp))
            {
                filters.Add("ot.contributor_name = " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp.Trim())));
            }

            strTmp = queryParameters.Types;
            if (!string.IsNullOrEmpty(strTmp))
            {
                // The value is URL-decoded first and then split on commas. One type gives an
                // equality test; "A,B" on an empty dictionary gives "o.object_type IN (@p0,@p1)".
                var arrTypes = HttpUtility.UrlDecode(strTmp.Trim()).Split(',');
                if (arrTypes.Length == 1)
                {
                    filters.Add("o.object_type=" + AddParameter(parameters, arrTypes[0]));
                }
                else if (arrTypes.Length > 1)
                {
                    StringBuilder strTypeQuery = new StringBuilder();
                    strTypeQuery.Append("o.object_type IN (");
                    foreach (String type in arrTypes)
                    {
                        strTypeQuery.Append(AddParameter(parameters, type) + ",");
                    }
                    // This drops the trailing comma that the loop leaves after the last
                    // placeholder.
                    strTypeQuery.Remove(strTypeQuery.Length - 1, 1);
                    strTypeQuery.Append(")");
                    filters.Add(strTypeQuery.ToString());
                }
            }

            strTmp = queryParameters.Version;
            if (!string.IsNullOrEmpty(strTmp))
            {
                // RLIKE matches the value as a MySQL regular expression, so "^1\." finds versions
                // that start with "1.". Name and Description below are matched the same way.
                filters.Add("b.version RLIKE " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp.Trim())));
            }

            strTmp = queryParameters.Name;
            if (!string.IsNullOrEmpty(strTmp))
            {
                // Name is matched against display_name and falls back to object_name when
                // display_name is null.
                filters.Add("ifnull(o.display_name,o.object_name) RLIKE " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp.Trim())));
            }

            strTmp = queryParameters.Visibility;
            if (!string.IsNullOrEmpty(strTmp))
            {
                filters.Add("o.visibility = " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp.Trim())));
            }

            strTmp = queryParameters.Description;
            if (!string.IsNullOrEmpty(strTmp))
            {
                filters.Add("o.description RLIKE " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp.Trim())));
            }

            strTmp = queryParameters.FolderID;
            if (!string.IsNullOrEmpty(strTmp))
            {
                int nFolderId;
                // Only an integer FolderID produces a filter. It is written into the SQL as a
                // number, and ifnull makes "-1" select artifacts with no folder row. A non-numeric
                // FolderID gives no folder filter at all, and Folder is not consulted in that
                // case.
                if (int.TryParse(strTmp, out nFolderId))
                {
                    filters.Add("ifnull(fo.folder_id,-1) = " + nFolderId);
                }
            }
            else
            {
                strTmp = queryParameters.Folder;
                if (!string.IsNullOrEmpty(strTmp))
                {
                    // The path resolves to a folder id, or to -1 if any segment is missing or
                    // invalid. This comparison has no ifnull, so rows with no folder do not match
                    // -1.
                    var nFolderId = GetFolderId(dal, HttpUtility.UrlDecode(strTmp.Trim()));
                    filters.Add("fo.folder_id = " + nFolderId);
                }
            }

            strTmp = queryParameters.Tags;
            if (!string.IsNullOrEmpty(strTmp))
            {
                // Tags are ORed within one IN list, and each tag gets its own parameter. The tag
                // join can produce one row per tag, and the DISTINCT in the SELECT collapses those
                // rows because the tag itself is not selected.
                var arrTags = HttpUtility.UrlDecode(strTmp.Trim()).Split(',');
                if (arrTags.Length  > 0)
                {
                    StringBuilder strTagQuery = new StringBuilder();
                    strTagQuery.Append("t.tag IN (");
                    foreach (String tag in arrTags)
                    {
                        strTagQuery.Append(AddParameter(parameters, tag) + ",");
                    }
                    strTagQuery.Remove(strTagQuery.Length - 1, 1);
                    strTagQuery.Append(")");
                    filters.Add(strTagQuery.ToString());
                }
            }

            strTmp = queryParameters.Owner;
            if (!string.IsNullOrEmpty(strTmp))
            {
                filters.Add("o.owner = " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp.Trim())));
            }

            strTmp = queryParameters.Created_Before;
            if (!string.IsNullOrEmpty(strTmp))
            {
                filters.Add("o.created_at < " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp.Trim())));
            }

            strTmp = queryParameters.Created_After;
            if (!string.IsNullOrEmpty(strTmp))
            {
                filters.Add("o.created_at > " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp.Trim())));
            }

            strTmp = queryParameters.Modified_BY;
            if (!string.IsNullOrEmpty(strTmp))
            {
                filters.Add("o.modified_by = " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp.Trim())));
            }

            strTmp = queryParameters.Modified_Before;
            if (!string.IsNullOrEmpty(strTmp))
            {
                filters.Add("o.modified_at < " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp.Trim())));
            }

            strTmp = queryParameters.Modified_After;
            if (!string.IsNullOrEmpty(strTmp))
            {
                filters.Add("o.modified_at > " + AddParameter(parameters, HttpUtility.UrlDecode(strTmp)));
            }

            // Users are split on commas before each one is trimmed and decoded. Each user adds a
            // separate condition, so "u1,u2" keeps only artifacts that are visible to both users.
            var strUsers = queryParameters.Visible_To_User;
            var strUsers2 = queryParameters.Managed_By_User;
            if (!string.IsNullOrEmpty(strUsers))
            {
                foreach (String strUser in strUsers.Trim().Split(','))
                {
                    filters.Add("hub_is_user_visible(o.database_name, o.object_name, o.object_type,  " + AddParameter(parameters, HttpUtility.UrlDecode(strUser.Trim())) + ")");
                }
            }    
            if (!string.IsNullOrEmpty(strUsers2))
            {
                foreach (String strUser in strUsers2.Trim().Split(','))
                {
                    filters.Add("hub_is_user_manager(o.database_name, o.object_name, o.object_type,   " + AddParameter(parameters, HttpUtility.UrlDecode(strUser.Trim())) + ")");
                }
            }

            var strGroups = queryParameters.Visible_To_Group;
            var strGroups2 = queryParameters.Managed_By_Group;
            if (!string.IsNullOrEmpty(strGroups) || !string.IsNullOrEmpty(strGroups2))
            {
                // This shared prefix opens parentheses that every group condition below closes.
                // Each group clause is true when the object is shared with that group or is
                // PUBLIC.
                var strTmp2 = "((exists (select 1 from  (hub_get_object_groups AS sg) where (o.object_name = sg.object_name AND o.database_name = sg.database_name)";
                if (!string.IsNullOrEmpty(strGroups))
                {
                    foreach (String strGroup in strGroups.Trim().Split(','))
                    {
                        filters.Add(strTmp2 + " and sg.shared_with = " + AddParameter(parameters, HttpUtility.UrlDecode(strGroup.Trim())) + ")) OR (o.visibility = 'PUBLIC'))");
                    }
                }
                if (!string.IsNullOrEmpty(strGroups2))
                {
                    foreach (String strGroup in strGroups2.Trim().Split(','))
                    {
                        // For managing groups, the share must also have can_manage = 1, or the
                        // object must be PUBLIC with public_can_manage set.
                        filters.Add(strTmp2 + " and (sg.shared_with = " + AddParameter(parameters, HttpUtility.UrlDecode(strGroup.Trim())) + " AND sg.can_manage = 1))) OR (o.visibility = 'PUBLIC' AND o.public_can_manage = TRUE))");
                    }
                }
            }

            strTmp = queryParameters.Extra_Properties;
            if (!string.IsNullOrEmpty(strTmp))
            {
                // Items have the form name or name:value, and each part is URL-decoded only after
                // splitting. "color:red,size" requires a property color equal to red and a
                // property named size. With "a:b:c" the value is b. A leading colon, as in ":x",
                // makes the whole item the name.
                foreach (String tag in strTmp.Split(','))
                {
                    String name = String.Empty, value = String.Empty;
                    if (tag.IndexOf(":") > 0)
                    {
                        var arrs = tag.Split(':');
                        name = HttpUtility.UrlDecode(arrs[0]); value = HttpUtility.UrlDecode(arrs[1]);
                    }
                    else
                    {
                        name = HttpUtility.UrlDecode(tag);
                    }

                    // An item with no value, or an empty value, only checks that the property
                    // exists.
                    if (string.IsNullOrEmpty(value))
                    {
                        filters.Add(" EXISTS (SELECT 1 FROM hub_get_object_extra_properties AS ep WHERE o.object_name = ep.object_name AND o.database_name = ep.database_name AND ep.property_name = " + AddParameter(parameters, name ?? string.Empty) + ") ");
                    }
                    else
                    {
                        filters.Add(" EXISTS (SELECT 1 FROM hub_get_object_extra_properties AS ep WHERE o.object_name = ep.object_name AND o.database_name = ep.database_name AND ep.property_name = " + AddParameter(parameters, name ?? string.Empty) + " and ep.property_value = " + AddParameter(parameters, value) + ") ");
                    }                   
                }
            }

            // The {0} placeholder appears twice and is later filled with one parameter for
            // UserName, so IsVisible and IsManager are computed for the caller. SequenceNo is read
            // only from the SequenceNo extra property in common_transformation_repository.
            String sql = @"SELECT DISTINCT o.database_name as 'Database',
    o.object_name as 'Key',
    ot.contributor_name as ContributorCode,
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
    o.locked_by as LockedBy,
    b.version 'Version', 
    b.etag as ETag,
    fo.folder_id as FolderId, 
    ot.singular_name as DispalyType,
    op.property_value as SequenceNo, 
    hub_is_user_visible(o.database_name, o.object_name, o.object_type, {0}) as IsVisible,
    hub_is_user_manager(o.database_name, o.object_name, o.object_type, {0}) as IsManager 
    FROM hub_get_objects AS o 
    INNER JOIN (hub_get_object_types AS ot) ON (o.object_type = ot.object_type) 
    LEFT JOIN (ui_get_folder_objects AS fo) ON (o.object_name = fo.object_name AND o.database_name = fo.database_name) 
    LEFT JOIN (hub_get_blobs AS b) ON (o.object_name = b.blob_name AND o.database_name = b.database_name) 
    LEFT JOIN (ui_get_object_tags AS t) ON (o.object_name = t.object_name AND o.database_name = t.database_name) 
    LEFT JOIN hub_get_object_extra_properties as op on o.database_name=op.database_name and o.object_name=op.object_name and op.database_name='common_transformation_repository' and op.property_name='SequenceNo'
    WHERE 1 = 1 ";

            strTmp = queryParameters.Caller;
            if (!string.IsNullOrEmpty(strTmp))
            {
                strTmp = queryParameters.Exclude_Associated;
                string strTmp2 = "";
                if (!string.IsNullOrEmpty(strTmp))
                {
                    // The {0} here is formatted straight away with "o", so no braces remain for
                    // the later Format call on sql. This clause goes directly into sql rather than
                    // into filters.
                    strTmp2 = string.Format(CultureInfo.CurrentCulture, " and {0}.object_type != 'DATABASE' and {0}.object_type != 'ETLRULE' and {0}.object_type in (select object_type from hub_get_object_types where icon_data is not null)", "o");
                }

                // With Caller set, DATABASE objects are excluded only when Exclude_Associated is
                // also set.
                sql += strTmp2 + " AND ";
            }
            else
            {
                strTmp = queryParameters.Exclude_Associated;
                if (!string.IsNullOrEmpty(strTmp))
                {
                    filters.Add("o.object_type in (select object_type from hub_get_object_types where icon_data is not null)");
                }

                // Both branches leave sql ending in " AND ", which the trim below depends on.
                sql += "AND o.object_type != 'DATABASE' AND ";
            }

            // The user parameter is added after all the filter parameters, so it takes the next
            // free pN number.
            sql = string.Format(CultureInfo.CurrentCulture, sql, AddParameter(parameters, queryParameters.UserName ?? string.Empty));

            if (filters.Count > 0)
            {
                foreach (String condition in filters)
                {
                    sql += condition + " AND ";
                }
            }
            // This removes the five characters of the trailing " AND ". With no filters and Caller
            // set, the statement ends as "WHERE 1 = 1 ".
            sql = sql.Remove(sql.Length - 5);

            return sql;
        }

        /// <summary>
        /// Add limit for the sql
        /// </summary>
        /// <param name="totalPages">Return the total pages of result</param>
        private string AddPagingAndGetTotalPages(IConnectionInfo dal, string sql, out int totalPages, QueryArtifactParams queryParameters, Dictionary<string, object> parameters)
        {
            // totalPages stays 1 unless page 1 is requested with a valid page size.
            totalPages = 1;

            var pageNum = queryParameters.PageNum;
            var pageSize = queryParameters.PageSize;
            if(string.IsNullOrEmpty(pageNum) || string.IsNullOrEmpty(pageSize))
            {
                return sql;
            }

            int nPageNum;
            int nPageSize;
            if(!int.TryParse(pageNum, out nPageNum) || !int.TryParse(pageSize, out nPageSize))
            {
                return sql;
            }

            // A negative page becomes 0, which returns the unpaged SQL below, and a page size
            // below 1 becomes 1.
            nPageNum = nPageNum < 0 ? 0 : nPageNum;
            nPageSize = nPageSize < 1 ? 1 : nPageSize;

            if (nPageNum > 0)
            {
                // The row count is computed only for page 1, so requests for later pages report
                // totalPages as 1. For example, 45 rows with a page size of 20 gives Ceiling(2.25)
                // = 3.
                if(nPageNum == 1)
                {
                    var strCount = "select count(*) from (" + sql + ") as re";
                    var count = DBHelper.ExecuteScalar<int>(strCount, parameters, "hub_information_schema");
                    totalPages = (int)Math.Ceiling((double)count / (double)nPageSize);
                }

                // The offset is (page - 1) * size, so page 3 with size 20 gives "limit 40,20".
                // Both numbers are formatted integers, not parameters.
                sql = string.Format(CultureInfo.CurrentCulture,"select * from ({0}) as re limit {1},{2}", sql, (nPageNum - 1) * nPageSize, nPageSize);
            }

            return sql;
        }

        private static Int32 GetFolderId(IConnectionInfo dal, String folderPath)
        {
            var folderNotFoundId = -1;
            // The path must start with "/" and consist of segments of letters, digits, hyphen,
            // space, underscore or dot. A trailing slash makes the match fail. For
            // "/Reports/Sales", group 1 is "Reports" and group 3 captures "Sales".
            String regexStr = "^/([A-Za-z0-9\\- _.]+){1}((?:/)([A-Za-z0-9\\- _.]+))*$";

            Match match = Regex.Match(folderPath, regexStr, RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                return folderNotFoundId;
            }

            var cDrivePath = match.Groups[1].Value.Trim();
            if (string.IsNullOrWhiteSpace(cDrivePath))
            {
                return folderNotFoundId;
            }
            if (cDrivePath.Length > 128)
            {
                return folderNotFoundId;
            }

            var folderDal = new FolderDAL();
            // The folder lookups use the same special-user setting as the calling DAL.
            folderDal.UseSpecialUser = dal.UseSpecialUser;

            // The first segment is looked up with parent id -1, then each later segment is looked
            // up under the id found for the one before it.
            var cDriveEntity = folderDal.GetSingle(cDrivePath, -1);
            if (cDriveEntity == null || cDriveEntity.FolderId == folderNotFoundId)
            {
                return folderNotFoundId;
            }

            var parentFolderId = cDriveEntity.FolderId;
            for (var i = 0; i < match.Groups[3].Captures.Count; i++)
            {
                String folderName = match.Groups[3].Captures[i].Value.Trim();
                // Any blank segment, any segment over 128 characters or any missing folder stops
                // the walk and returns -1.
                if (string.IsNullOrWhiteSpace(folderName))
                {
                    return folderNotFoundId;
                }
                if (folderName.Length > 128)
                {
                    return folderNotFoundId;
                }

                var childDriveEntity = folderDal.GetSingle(folderName, parentFolderId);
                if (childDriveEntity == null || childDriveEntity.FolderId == folderNotFoundId)
                {
                    return folderNotFoundId;
                }

                parentFolderId = childDriveEntity.FolderId;
            }

            // The id of the last segment is returned. For a one-segment path this is the id of the
            // first-level folder.
            return parentFolderId;
        }
    }
}
