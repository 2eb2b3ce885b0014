// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The hub's object rules the browser nodes share: folder paths, tags, artifact types and files.</summary>
    public partial class CloudDBScheme : TrlScheme
    {
        /// <summary>The node of a hub location: the type list, the databases, a database and its published objects.</summary>
        public override ITrl ImplementTrl(string trl, IConnection conn)
        {
            var parser = new TrlParser(trl);
            switch (parser.Type)
            {
                case null:
                case "":
                    return new CloudTypeListTrl(trl, conn);
                case "DATABASE":
                    if (string.IsNullOrEmpty(parser.Schema)) return new CloudDatabaseListTrl(trl, conn);
                    return new CloudDatabaseTrl(trl, conn);
                case "SNAPSHOT":
                    return string.IsNullOrEmpty(parser.DatabaseObject) ? (ITrl)new CloudSnapshotListTrl(trl, conn) : new CloudSnapshotTrl(trl, conn, null);
                case "USERANDGROUPLIST":
                    return new CloudUserAndGroupListTrl(trl, conn);
                case "FOLDER":
                    if (string.IsNullOrEmpty(parser.DatabaseObject)) return new CloudFolderListTrl(trl, conn);
                    return parser.Extra != null && parser.Extra.Length > 2 ? new CloudDBSecuredFolderTrl(trl, conn) : new CloudDBFolderTrl(trl, conn);
                case "NOTIFICATION":
                    return string.IsNullOrEmpty(parser.DatabaseObject) && parser.Extra == null ? (ITrl)new CloudNotificationListTrl(trl, conn) : new CloudNotificationTrl(trl, conn);
                case "AUTOSCRIPT":
                case "SCRIPT":
                    return new CloudAutomationScriptTrl(trl, conn);
                case "TABLE":
                case "VIEW":
                case "DATASET":
                    return new CloudDatabaseObjectTrl(trl, conn);
                default:
                    // the other published files (ARTIFACT, GENERICFILE, DBCONNECTION, WORKBOOK...)
                    return new CloudArtifactTrl(trl, conn);
            }
        }

        /// <summary>Separates the levels of a hub folder path.</summary>
        public const string FolderSeparator = "\\";

        /// <summary>The name without the project and folder prefix ("project\\folder\\name" gives "name").</summary>
        public static string StripProjectAndFolderName(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;
            int i = name.LastIndexOf(FolderSeparator, StringComparison.Ordinal);
            return i < 0 ? name : name.Substring(i + FolderSeparator.Length);
        }

        /// <summary>The hub's type of the object (DATASET, VIEW, SNAPSHOT, artifact types...).</summary>
        public static string GetRALLEREXObjectType(IConnection connection, string database, string objectName)
        {
            object type = ((Connection)connection).QueryScalar("SELECT object_type FROM hub_information_schema.hub_objects WHERE database_name = ? AND object_name = ?", database, objectName);
            return type == null || type == DBNull.Value ? null : type.ToString();
        }

        /// <summary>The folder path of the object ("" when in no folder) and the folder's id.</summary>
        public static string GetFolderDirectory(Connection connection, string database, string objectName, out int? folderId)
        {
            folderId = null;
            object id = connection.QueryScalar("SELECT folder_id FROM hub_information_schema.ui_folder_object WHERE database_name = ? AND object_name = ?", database, objectName);
            if (id == null || id == DBNull.Value) return string.Empty;
            folderId = Convert.ToInt32(id);
            var parts = new List<string>();
            int? current = folderId;
            while (current.HasValue)
            {
                string name = null;
                int? parent = null;
                using (IDataReader reader = connection.Query("SELECT folder_name, folder_parent FROM hub_information_schema.ui_folders WHERE folder_id = ?", current.Value))
                {
                    if (reader.Read())
                    {
                        name = reader.GetString(0);
                        parent = reader.IsDBNull(1) ? (int?)null : reader.GetInt32(1);
                    }
                }
                if (name == null) break;
                parts.Insert(0, name);
                current = parent;
            }
            return string.Join(FolderSeparator, parts);
        }

        /// <summary>The tags of the object.</summary>
        public static string[] GetTags(Connection connection, string database, string objectName)
        {
            var tags = new List<string>();
            using (IDataReader reader = connection.Query("SELECT tag FROM hub_information_schema.ui_tags WHERE database_name = ? AND object_name = ?", database, objectName))
                while (reader.Read()) tags.Add(reader.GetString(0));
            return tags.ToArray();
        }

        /// <summary>The file name an artifact was published from.</summary>
        public static string GetArtifactFileName(IConnection connection, string database, string objectName)
        {
            object name = ((Connection)connection).QueryScalar("SELECT a.file_name FROM hub_information_schema.hub_get_blobs a WHERE a.database_name = ? AND a.blob_name = ?", database, objectName);
            return name == null || name == DBNull.Value ? null : name.ToString();
        }

        /// <summary>The browser icon of an artifact type.</summary>
        public static int GetArtifactImageIndex(string artifactType)
        {
            switch ((artifactType ?? string.Empty).ToUpperInvariant())
            {
                case "WORKBOOK": return 952;
                case "AUTOMATION": return 801;
                case "PROJECT": return 953;
                default: return 954;
            }
        }
    }
}
