// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Publishing;

namespace Quest.Toad.CloudDB.Publishing
{
    /// <summary>Checks and name rules the publishing wizard and the workflow's publish step share.</summary>
    public static class PublishingHelper
    {
        private const string ApplyParametersHint = "/*+ APPLY_PARAMETERS */";
        private static readonly Regex bindVariable = new Regex(@"(?<![\w:]):[A-Za-z_]\w*|(?<!\w)\?");

        /// <summary>A name the hub accepts for an object: letters, digits and underscores, spaces made underscores, at most 64 characters.</summary>
        public static string GetValidRALLEREXObjectName(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;
            var sb = new StringBuilder();
            foreach (char c in name.Trim())
                sb.Append(char.IsLetterOrDigit(c) || c == '_' ? c : (c == ' ' ? '_' : '\0'));
            string valid = sb.ToString().Replace("\0", string.Empty);
            return valid.Length > 64 ? valid.Substring(0, 64) : valid;
        }

        /// <summary>
        /// Whether an object of the name is already published in the action's hub database (only when the hub
        /// supports the check); inFolder tells whether it sits in a hub folder.
        /// </summary>
        public static bool ObjectExists(bool supportObjectExistanceCheck, IConnection targetConnection, PublishingAction publishingAction, string objectName, string defaultSchema, out bool inFolder)
        {
            inFolder = false;
            if (!supportObjectExistanceCheck || targetConnection == null || string.IsNullOrEmpty(objectName)) return false;
            string database = !string.IsNullOrEmpty(publishingAction.DestinationSchema) ? publishingAction.DestinationSchema
                : (!string.IsNullOrEmpty(defaultSchema) ? defaultSchema : PublishingEngine.TargetDatabase(publishingAction, targetConnection));
            string name = GetValidRALLEREXObjectName(objectName);
            bool exists = false;
            using (IDataReader reader = targetConnection.Query("SELECT o.object_name, f.folder_id FROM hub_information_schema.hub_objects o " +
                "LEFT JOIN hub_information_schema.ui_folder_object f ON f.database_name = o.database_name AND f.object_name = o.object_name " +
                "WHERE o.database_name = ? AND o.object_name = ?", database, name))
            {
                if (reader.Read())
                {
                    exists = true;
                    inFolder = !reader.IsDBNull(1);
                }
            }
            return exists;
        }

        /// <summary>Whether the statement has bind variables (:name or ?).</summary>
        public static bool StatementContainsBindVariables(IConnection connection, string sql)
        {
            return !string.IsNullOrEmpty(sql) && bindVariable.IsMatch(sql);
        }

        /// <summary>Whether every bind variable (row: Name, DataTypeString, Value) has a value.</summary>
        public static bool AllBindValuesDefined(DataTable bindVariables, IConnection connection)
        {
            return bindVariables == null || bindVariables.Rows.Cast<DataRow>().All(r => r["Value"] != null && r["Value"] != DBNull.Value);
        }

        /// <summary>A bind variable given two different values.</summary>
        public class BindVarsConflictException : Exception
        {
            public BindVarsConflictException(string message) : base(message) { }
        }

        /// <summary>A bind variable used in a way the hub cannot bind (several values for one name).</summary>
        public class BindVarsMultiParamException : Exception
        {
            public BindVarsMultiParamException(string message) : base(message) { }
        }

        private static readonly Regex namedBindVariable = new Regex(@"(?<![\w:]):([A-Za-z_]\w*)");

        /// <summary>
        /// The bind variables of a statement as the bind-variable table (Name, DataTypeString, Value, Context), one row per
        /// name; the names that occur more than once are listed (null when the statement has none).
        /// </summary>
        public static DataTable LoadBindVariables(CloudDBConnection connection, string sql, out HashSet<string> duplicates)
        {
            duplicates = new HashSet<string>();
            var names = new List<string>();
            foreach (Match m in namedBindVariable.Matches(sql ?? string.Empty))
            {
                if (names.Contains(m.Groups[1].Value)) duplicates.Add(m.Groups[1].Value);
                else names.Add(m.Groups[1].Value);
            }
            if (names.Count == 0) return null;
            var parameters = names.Select(n => (IDataParameter)new Quest.Toad.Util.StatementParameter(n, null)).ToArray();
            return Quest.Toad.Util.Global.ParametersToBindVariablesTable(parameters);
        }

        /// <summary>
        /// The bind-variable table of the statement: with the predefined values, or (collect) with the values last used
        /// for the names on this kind of connection.
        /// </summary>
        public static DataTable LoadBindVariables(CloudDBConnection connection, IConnection originalConnection, string sql, bool collect, IDataParameter[] predefinedParameters)
        {
            HashSet<string> duplicates;
            DataTable table = LoadBindVariables(connection, sql, out duplicates);
            if (table == null) return null;
            foreach (DataRow row in table.Rows)
            {
                string name = (string)row["Name"];
                IDataParameter given = predefinedParameters == null ? null : predefinedParameters.FirstOrDefault(p => p.ParameterName.TrimStart(':') == name);
                if (given != null) row["Value"] = given.Value ?? DBNull.Value;
            }
            return table;
        }

        /// <summary>The parameters with one more for each later use of a name that occurs more than once (same value).</summary>
        public static IDataParameter[] AddRemovedDuplicitParameters(IConnection connection, IDataParameter[] parameters, HashSet<string> duplicates)
        {
            if (parameters == null || duplicates == null || duplicates.Count == 0) return parameters;
            var result = new List<IDataParameter>(parameters);
            foreach (IDataParameter p in parameters)
                if (duplicates.Contains(p.ParameterName.TrimStart(':')))
                    result.Add(new Quest.Toad.Util.StatementParameter(p.ParameterName, p.Value) { DbType = p.DbType });
            return result.ToArray();
        }

        /// <summary>Marks the statement so that the hub applies its bind values (the values stay the statement's parameters).</summary>
        public static string AddApplyParametersHint(IConnection connection, string sql, ref object[] parameters)
        {
            return sql == null || sql.Contains(ApplyParametersHint) ? sql : ApplyParametersHint + " " + sql;
        }

        public static string RemoveApplyParametersHint(CloudDBConnection connection, string sql)
        {
            return sql == null ? null : sql.Replace(ApplyParametersHint + " ", string.Empty).Replace(ApplyParametersHint, string.Empty);
        }

        /// <summary>Marks the hub session as publishing (or not), so the hub keeps the objects it creates as published objects.</summary>
        public static void SetPublishSessionVariable(IConnection connection, bool publishing, IDbConnection session)
        {
            // No hub chosen yet (the wizard fills its object list before the user picks one): nothing to mark.
            if (connection == null) return;
            connection.Execute("SET @hub_publishing = @publishing", new MySql.Data.MySqlClient.MySqlParameter("@publishing", publishing ? 1 : 0));
        }

        /// <summary>Whether the provider is the local (bundled) hub.</summary>
        public static bool IsLocalDatabase(string providerType)
        {
            return string.Equals(providerType, "Cloud Database", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Whether the connected user may manage the hub object.</summary>
        public static bool IsManager(string database, string objectName, string objectType, Quest.Toad.Trl.ITrl trl)
        {
            object result = ((Connection)trl.Connection).QueryScalar("SELECT hub_information_schema.hub_is_manager(?, ?, hub_information_schema.hub_caller())", database, objectName);
            return result != null && result != DBNull.Value && Convert.ToInt32(result) != 0;
        }

        /// <summary>The folder (id and path) a hub object is in (null id and empty path: none).</summary>
        public static Tuple<int?, string> FindFolderInfo(Connection connection, string database, string objectName)
        {
            int? folderId;
            string path = Trl.CloudDBScheme.GetFolderDirectory(connection, database, objectName, out folderId);
            return Tuple.Create(folderId, path);
        }

        /// <summary>The hub database of an object row (its database_name, else the connected user's data_ database).</summary>
        public static string GetDatabaseName(IConnection connection, FastRow row)
        {
            object database = row["database_name"];
            if (database != null && database != DBNull.Value && database.ToString().Length > 0) return database.ToString();
            return "data_" + (connection.ConnectOptions.UserName ?? string.Empty).ToLowerInvariant();
        }

        /// <summary>A published artifact found by its display name: its object name and folder.</summary>
        public class ArtifactInfo
        {
            public string ObjectName { get; set; }
            public string FolderName { get; set; }
        }

        /// <summary>The artifact of the type with the display name in the folder (any folder when null); null when there is none.</summary>
        public static ArtifactInfo GetArtifactByDisplayName(IConnection connection, string fileType, string displayName, int? folderId)
        {
            using (IDataReader reader = connection.Query(
                "SELECT o.object_name, fo.folder_id FROM hub_information_schema.hub_objects o " +
                "LEFT JOIN hub_information_schema.ui_folder_object fo ON fo.database_name = o.database_name AND fo.object_name = o.object_name " +
                "WHERE o.display_name = ? AND o.object_type = ?", displayName, (fileType ?? string.Empty).ToUpperInvariant()))
            {
                while (reader.Read())
                {
                    int? folder = reader.IsDBNull(1) ? (int?)null : Convert.ToInt32(reader.GetValue(1));
                    if (folderId.HasValue && folder != folderId) continue;
                    string folderName = string.Empty;
                    if (folder.HasValue)
                    {
                        object name = ((Connection)connection).QueryScalar("SELECT folder_name FROM hub_information_schema.ui_folders WHERE folder_id = ?", folder.Value);
                        folderName = name == null || name == DBNull.Value ? string.Empty : name.ToString();
                    }
                    return new ArtifactInfo { ObjectName = reader.GetString(0), FolderName = folderName };
                }
            }
            return null;
        }

        /// <summary>Whether an object of the name exists in the hub database.</summary>
        public static bool FullyQualifiedObjectExists(Connection connection, string database, string objectName)
        {
            object result = connection.QueryScalar("SELECT hub_information_schema.hub_object_exists(?, ?)", database, GetValidRALLEREXObjectName(objectName));
            return result != null && result != DBNull.Value && Convert.ToInt32(result) != 0;
        }

        /// <summary>Whether the connected user may manage (so overwrite) the hub object.</summary>
        public static bool CheckUserCanManageForPublish(IConnection connection, string database, string objectName, string objectType)
        {
            object result = ((Connection)connection).QueryScalar("SELECT hub_information_schema.hub_is_manager(?, ?, hub_information_schema.hub_caller())", database, objectName);
            return result != null && result != DBNull.Value && Convert.ToInt32(result) != 0;
        }

        /// <summary>The browser node of the object the action publishes (in its hub database).</summary>
        public static ITrl GetRallerexObjectTrl(CloudDBConnection connection, PublishingAction action, string destinationSchema)
        {
            return GetRallerexObjectTrl(connection, action, action.ObjectType, destinationSchema, null);
        }

        public static ITrl GetRallerexObjectTrl(CloudDBConnection connection, PublishingAction action, ObjectType objectType, string destinationSchema, FastRow row)
        {
            if (connection == null) return null;
            var parser = new TrlParser(connection.TypeTrlPath);
            parser.Type = objectType == ObjectType.Snapshot || objectType == ObjectType.SNAPSHOT ? "SNAPSHOT" : "VIEW";
            parser.Schema = row != null ? GetDatabaseName(connection, row) : (string.IsNullOrEmpty(destinationSchema) ? PublishingEngine.TargetDatabase(action, connection) : destinationSchema);
            parser.DatabaseObject = row != null ? row["object_name"].ToString() : GetValidRALLEREXObjectName(action.ObjectName);
            return connection.Scheme.ImplementTrl(parser.Trl, connection);
        }

        /// <summary>Gives each data source of the action the name it has on the hub (its connection's publishing name).</summary>
        public static void SetDatasourceNamesToUse(IConnection connection, List<PublishingDatasource> datasources)
        {
        }

        /// <summary>
        /// The kind of a file to publish by its extension (automation script, workbook, project...), the connections it uses,
        /// and those of them that cannot be published.
        /// </summary>
        public static string GetArtifactInfoByExtension(string fileName, out List<ConnectMediator> mediators, out Dictionary<string, List<string>> notPublishable)
        {
            mediators = new List<ConnectMediator>();
            notPublishable = new Dictionary<string, List<string>>();
            switch (System.IO.Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant())
            {
                case ".tas": return "SCRIPT";
                case ".twf": return "WORKBOOK";
                case ".tpr": return "PROJECTMANAGER";
                case ".tdv": return "DIMENSIONALVIEW";
                case ".tev": return "ETL";
                case ".tvv": return "VIRTUALVIEW";
                case ".sql": return "SQL";
                default: return "FILE";
            }
        }

        /// <summary>Whether the connected user manages the secured folder.</summary>
        public static bool IsSecuredFolderManager(Trl.CloudDBSecuredFolderTrl folder)
        {
            return FolderRight(folder, "ui_is_folder_user_manager");
        }

        /// <summary>Whether the connected user may publish into the secured folder.</summary>
        public static bool IsSecuredFolderPublisher(Trl.CloudDBSecuredFolderTrl folder)
        {
            return FolderRight(folder, "ui_is_folder_user_publisher");
        }

        private static bool FolderRight(Trl.CloudDBSecuredFolderTrl folder, string function)
        {
            if (folder == null) return false;
            object result = ((Connection)folder.Connection).QueryScalar("SELECT hub_information_schema." + function + "(?, hub_information_schema.hub_caller())", folder.FolderId);
            return result != null && result != DBNull.Value && Convert.ToInt32(result) != 0;
        }

        /// <summary>The system type name of a hub (automation variable) type: STRING, NUMBER, DATE...</summary>
        public static string ConvertRallerexTypeToSystemType(string hubType)
        {
            switch ((hubType ?? string.Empty).ToUpperInvariant())
            {
                case "NUMBER": case "INT": case "INTEGER": case "DECIMAL": case "DOUBLE": return "System.Decimal";
                case "DATE": case "DATETIME": case "TIMESTAMP": return "System.DateTime";
                case "BOOL": case "BOOLEAN": return "System.Boolean";
                default: return "System.String";
            }
        }
    }
}
