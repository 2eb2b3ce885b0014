/*
 * Reads an artifact's content from hub_information_schema in one of three shapes: a hub object as
 * CSV-style text, a script as raw bytes, or a file as metadata plus ordered data chunks. For hub
 * objects, GetDatabasesProviders finds which database providers back the object, and
 * ArtifactUtils.SupportPushDown decides whether the filter may be pushed down, rewriting date
 * literals in it along the way. The whole query text is built first, and the table placeholder is
 * replaced only once the key is formatted. ArtifactUtils also supplies the shared parameter
 * dictionaries, whose keys match the @database_name and @object_name placeholders used in the
 * queries.
 */
using Dapper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using RALLEREXService.Common;
using RALLEREXService.Common.Extensions;
using RALLEREXService.DBConnector;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Artifact
{
    public class GetArtifactContentDAL : BaseDAL
    {
        /// <summary>
        /// A view can span several databases, so its providers are looked up from every database
        /// its referenced objects live in; any other type uses only its own database. The HashSet
        /// keeps each database name once, so a view reading three tables from two databases yields
        /// two names.
        /// </summary>
        private static ICollection<string> GetDatabasesProviders(IArtifactDAL dal, string databaseName, string objectName, string objectType)
        {
            ICollection<string> queueConfigurations = new HashSet<string>();

            if ("VIEW".EqualsIgnoreCase(objectType))
            {
                ICollection<XQueryObjectListEntity> xQueryObjectListEntities = dal.GetArtifactXQueryObjectList(databaseName, objectName, objectType);
                foreach (XQueryObjectListEntity xQueryObjectListEntity in xQueryObjectListEntities)
                {
                    if (!queueConfigurations.Contains(xQueryObjectListEntity.DatabaseName))
                    {
                        queueConfigurations.Add(xQueryObjectListEntity.DatabaseName);
                    }
                }
            }
            else
            {
                queueConfigurations.Add(databaseName);
            }

            return dal.GetArtifactDatabaseProviders(queueConfigurations);
        }

        /// <summary>
        /// Returns null when either argument is null. The SQL gets an optional APPLY_PARAMETERS
        /// hint, then SELECT, optional skip hints, the table and an optional WHERE. The result
        /// holds a header line of column names and one comma-joined line per row, each ending in a
        /// newline.
        /// </summary>
        public ArtifactContentDataOfHubObject GetArtifactContentOfHubObject(IArtifactDAL dal, GetArtifactContentParams queryParams)
        {
            if (dal == null || queryParams == null)
            {
                return null;
            }

            ArtifactContentDataOfHubObject artifactContentData = null;
            StringBuilder sb = new StringBuilder();
            if (queryParams.IsValidParametersForView && !string.IsNullOrEmpty(queryParams.ViewParameters))
            {
                // "*/" can only occur inside a JSON string, where "*\/" is the same text and
                // cannot close the comment.
                sb.Append("/*APPLY_PARAMETERS(" + queryParams.ViewParameters.Replace("*/", "*\\/") + ")*/ ");
            }
            sb.Append("SELECT ");

            string filter = queryParams.Filter;
            // Providers are resolved for every object type, even where the check below never uses
            // them.
            ICollection<string> dataBaseProviders = GetDatabasesProviders(dal, queryParams.DatabaseName, queryParams.ObjectName, queryParams.ObjectType);
            // Because && short-circuits, DATASET and SNAPSHOT never reach SupportPushDown, so
            // their filter keeps any date-literal wrappers. For other types the filter may be
            // rewritten in place through ref before it is appended.
            if (!"DATASET".EqualsIgnoreCase(queryParams.ObjectType) && 
                !"SNAPSHOT".EqualsIgnoreCase(queryParams.ObjectType) && 
                !ArtifactUtils.SupportPushDown(ref filter, dataBaseProviders))
            {
                // Emitted when the filter held a date literal and at least one backing provider is
                // in the unsupported list.
                sb.Append(" /*SKIP_PUSHDOWN*/ /*SKIP_FILTER*/ ");
            }
            sb.Append(" * from @table_name");

            if (!string.IsNullOrEmpty(filter))
            {
                sb.Append(" WHERE " + filter);
            }

            string database = "hub_information_schema";

            using (IDbConnection conn = Connector.GetOpenConnection(dal.UseSpecialUser, database))
            {
                string tableName = Utils.FormatArtifactKey(queryParams.DatabaseName, queryParams.ObjectName);
                // The placeholder is swapped for the formatted key by plain text replacement,
                // after the whole statement is assembled.
                string sql = sb.ToString().Replace("@table_name", tableName);
                using (IDataReader datareader = conn.ExecuteReader(sql))
                {
                    // add fields line first
                    StringBuilder fieldBuilder = new StringBuilder();
                    for (int i = 0; i < datareader.FieldCount; i++)
                    {
                        fieldBuilder.Append(datareader.GetName(i)).Append(",");
                    }
                    // Drops the trailing comma; for example, columns a and b give "a,b" followed
                    // by a newline.
                    fieldBuilder.Remove(fieldBuilder.Length - 1, 1).Append(Environment.NewLine);

                    List<string> dataList = new List<string>();
                    StringBuilder valueBuilder = new StringBuilder();

                    // add data rows
                    while (datareader.Read())
                    {
                        valueBuilder.Clear();
                        for (int i = 0; i < datareader.FieldCount; ++i)
                        {
                            object value = datareader.GetValue(i);
                            string convertedValue = string.Empty;
                            // Binary columns become hex text; every other value, including DBNull,
                            // which renders as an empty string, goes through ToString.
                            if (value.GetType() == typeof(Byte[]))
                            {
                                convertedValue = (value as byte[]).BytesToHexString();
                            }
                            else
                            {
                                convertedValue = value.ToString();
                            }

                            value = Utils.SanitizeStringForCSV(convertedValue);
                            valueBuilder.Append(value).Append(",");
                        }
                        // Same trailing-comma trim as the header line; each row is stored as its
                        // own string in DataRows.
                        valueBuilder.Remove(valueBuilder.Length - 1, 1).Append(Environment.NewLine);
                        dataList.Add(valueBuilder.ToString());
                    }

                    artifactContentData = new ArtifactContentDataOfHubObject()
                    {
                        Fields = fieldBuilder.ToString(),
                        DataRows = dataList
                    };
                }
            }

            return artifactContentData;
        }

        /// <summary>
        /// Looks up the script whose id is the object name, limited to the owner recorded for that
        /// object in the hub object list. Returns null for a null argument, for no matching row, or
        /// for a null script column; only the first row is read.
        /// </summary>
        public ArtifactContentDataOfScript GetArtifactContentOfScript(GetArtifactContentParams queryParams)
        {
            if (queryParams == null)
            {
                return null;
            }

            ArtifactContentDataOfScript artifactContentData = null;

            Dictionary<string, object> dictParams = ArtifactUtils.GetArtifactKeyParams(queryParams.DatabaseName, queryParams.ObjectName);
            string queryScript = "select script_name, script from _toad_automation.toad_auto_get_all_scripts where script_id = @object_name " + 
                "and owner = (select owner from hub_information_schema.hub_get_objects where object_name = @object_name and database_name = @database_name)";

            string database = "hub_information_schema";

            using (IDbConnection conn = Connector.GetOpenConnection(false, database))
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = queryScript;
                    cmd.SetParameters(dictParams);
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        bool read = reader.Read();
                        if (!read || reader.IsDBNull(1))
                        {
                            return null;
                        }

                        string scriptName = string.Empty;
                        if (!reader.IsDBNull(0))
                        {
                            scriptName = reader.GetString(0);
                        }
                        // Calling GetBytes with a null buffer returns the column's total length,
                        // which sizes the array before the second call copies the bytes.
                        byte[] scriptBuf = new byte[reader.GetBytes(1, 0, null, 0, 0)];
                        reader.GetBytes(1, 0, scriptBuf, 0, scriptBuf.Length);

                        artifactContentData = new ArtifactContentDataOfScript()
                        {
                            ScriptName = scriptName,
                            DataBuf = scriptBuf
                        };
                    }
                }
            }

            return artifactContentData;
        }

        /// <summary>
        /// Runs two queries: one for the file name and media type, and one for the content. The
        /// content is stored chunk by chunk in chunk order, so joining DataBufs in sequence
        /// rebuilds the blob.
        /// </summary>
        public ArtifactContentDataOfFile GetArtifactContentOfFile(IArtifactDAL dal, GetArtifactContentParams queryParams)
        {
            Dictionary<string, object> dictParams = ArtifactUtils.GetArtifactKeyParams(queryParams);

            string query = "select file_name as FileName, media_type as MediaType from hub_get_blobs where database_name=@database_name and blob_name = @object_name";
            List<ArtifactFile> artifactFiles = this.DBHelper.Query<ArtifactFile>(query, dictParams, "hub_information_schema");

            ArtifactContentDataOfFile artifactContentData = new ArtifactContentDataOfFile();
            // If several metadata rows match, the last one wins; if none match, FileName and
            // MediaType stay unset.
            foreach (ArtifactFile item in artifactFiles)
            {
                artifactContentData.FileName = item.FileName;
                artifactContentData.MediaType = item.MediaType;
            }

            query = "select data from hub_get_blob_data where database_name=@database_name and blob_name = @object_name order by chunk";

            // get data buffer
            using (IDbConnection conn = Connector.GetOpenConnection(false, "hub_information_schema"))
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = query;
                    cmd.SetParameters(dictParams);
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Same size-then-copy GetBytes pattern as for scripts, done once per
                            // chunk.
                            byte[] dataBuf = new byte[reader.GetBytes(0, 0, null, 0, 0)];
                            reader.GetBytes(0, 0, dataBuf, 0, dataBuf.Length);
                            artifactContentData.DataBufs.Add(dataBuf);
                        }
                    }
                }
            }

            return artifactContentData;
        }
    }

    public static class ArtifactUtils
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Captures everything between "{d" and the closing brace, and stops before any nested
        /// opening brace.
        /// </summary>
        private static string REGEX_DATE_LITERAL = @"\{d([^\{]*)\}";

        private static List<string> UNSUPPORT_PROVIDERS = new List<string>() { "HIVE", "OBIEE", "FORCE", "DYNAMO_DB", "SSAS" };

        /// <summary>
        /// Returns true when no filter or no provider list is given. When the filter contains a {d
        /// ...} literal, the wrapper is stripped, so "x = {d 'v'}" becomes "x =  'v'", and false is
        /// returned if any provider is in UNSUPPORT_PROVIDERS. Without such a literal the filter is
        /// left untouched and true is returned.
        /// </summary>
        public static bool SupportPushDown(ref string whereClause, ICollection<string> providers)
        {
            if (string.IsNullOrEmpty(whereClause) || providers == null)
            {
                return true;
            }

            log.Debug("[SupportPushDown] whereClause: " + whereClause);

            bool match = Regex.IsMatch(whereClause, REGEX_DATE_LITERAL);
            log.Debug("[SupportPushDown] match: " + match);

            if (match)
            {
                whereClause = Regex.Replace(whereClause, REGEX_DATE_LITERAL, "$1",
                    RegexOptions.Multiline | RegexOptions.IgnoreCase);

                foreach (string item in providers)
                {
                    log.Debug("[SupportPushDown] check database: " + item);

                    // Provider names are compared exactly, so their case must match the list.
                    if (UNSUPPORT_PROVIDERS.Contains(item))
                    {
                        log.Debug("[SupportPushDown] unsupported database: " + item);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A null key yields an empty dictionary rather than null.
        /// </summary>
        public static Dictionary<string, object> GetArtifactKeyParams(ArtifactKey artifact)
        {
            Dictionary<string, object> dictParams = new Dictionary<string, object>();

            if (artifact == null)
            {
                return dictParams;
            }

            dictParams.Add("database_name", artifact.DatabaseName);
            dictParams.Add("object_name", artifact.ObjectName);

            return dictParams;
        }

        public static Dictionary<string, object> GetArtifactKeyParams(string databaseName, string objectName)
        {
            Dictionary<string, object> dictParams = new Dictionary<string, object>() { { "database_name", databaseName }, { "object_name", objectName } };

            return dictParams;
        }

        /// <summary>
        /// Returns an anonymous object whose property names match the query placeholders, for APIs
        /// that bind parameters from properties.
        /// </summary>
        public static object GetArtifactKeyObject(string databaseName, string objectName)
        {
            var dictParams = new
            {
                database_name = databaseName,
                object_name = objectName
            };

            return dictParams;
        }

        /// <summary>
        /// Without a data access object the raw object name is returned as is; otherwise the name
        /// comes from the hub_object_get_display_name database function.
        /// </summary>
        public static string GetArtifactDisplayName(BaseDAL dal, string databaseName, string objectName)
        {
            if (dal == null)
            {
                return objectName;
            }

            string displayName = dal.DBHelper.ExecuteScalar<string>("select hub_object_get_display_name(@databaseName, @objectName) as DisplayName",
                new { databaseName = databaseName, objectName = objectName }, "hub_information_schema");
            return displayName;
        }

        /// <summary>
        /// Only non-empty timestamps are converted; null or empty values stay as they are.
        /// </summary>
        public static void UpdateEntityTime(ArtifactEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(entity.CreatedAt))
            {
                entity.CreatedAt = entity.CreatedAt.ToUniversalTimeString(true);
            }
            if (!string.IsNullOrEmpty(entity.ModifiedAt))
            {
                entity.ModifiedAt = entity.ModifiedAt.ToUniversalTimeString(true);
            }
        }
    }
}
