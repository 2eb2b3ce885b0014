/*
 * Registers contributors, artifact types and their icons through hub stored procedures, and reads
 * them back from the hub's object type and contributor views. Icon data moves as a stream.
 * RegisterArtifactTypeIcon drains the caller's stream into a byte array and closes it, and
 * GetArtifactTypeIcon returns a new in-memory stream rewound to the start. Icon lookups compare
 * the hex of lowercased names, so matching ignores letter case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using RALLEREXService.Entity.Contributor;
using RALLEREXService.IDAL;
using RALLEREXService.DBConnector;

namespace RALLEREXService.MySQLDAL
{
    public class ContributorsDAL : BaseDAL, IContributorsDAL
    {
        public void RegisterContributor(ContributorEntity contributor)
        {
            var paramList = new Dictionary<string, object>();
            paramList.Add("contributor_name", contributor.ContributorName);
            paramList.Add("contributor_description", contributor.Description);
            // database_name, api_prefixes and call_user_enabled are always sent as NULL; only the
            // name and description come from the entity.
            paramList.Add("database_name", DBNull.Value);
            paramList.Add("api_prefixes", DBNull.Value);
            paramList.Add("call_user_enabled", DBNull.Value);
            DBHelper.CallStoredProcedure("hub_register_object_contributor", paramList);
        }
        
        public void RegisterArtifactType(ArtifactType artifactType)
        {
            var paramList = new Dictionary<string, object>();
            paramList.Add("object_type", artifactType.ArtifactType);
            paramList.Add("singular_name", artifactType.SingularName);
            paramList.Add("plural_name", artifactType.PluralName);
            paramList.Add("contributor_name", artifactType.ContributorName);
            // Every type registered here gets storage NONE, the fixed hub_drop_blob drop routine
            // and flags 0, so callers cannot choose these.
            paramList.Add("object_storage", "NONE");
            paramList.Add("call_object_drop", "hub_information_schema.hub_drop_blob");
            paramList.Add("flags_object_drop", 0);
            DBHelper.CallStoredProcedure("hub_register_object_type", paramList);
        }
        
        public void RegisterArtifactTypeIcon(ArtifactTypeIcon artifactType)
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                // The stream is copied in 1024-byte chunks until Read returns 0, so it need not be
                // seekable or of known length.
                byte[] buffer = new byte[1024];
                int readBytes = 0;
                while((readBytes = artifactType.IconData.Read(buffer, 0, 1024)) > 0)
                {
                    ms.Write(buffer, 0, readBytes);
                }

                byte[] iconDataBytes = ms.ToArray();
                var paramList = new Dictionary<string, object>();
                paramList.Add("object_type", artifactType.ArtifactType);
                // An empty stream registers a NULL type and NULL data rather than a zero-length
                // blob, and GetArtifactTypeIcon then reports no icon.
                paramList.Add("icon_type", iconDataBytes.Length == 0 ? null : artifactType.IconType);
                paramList.Add("icon_data", iconDataBytes.Length == 0 ? null : iconDataBytes);
                DBHelper.CallStoredProcedure("hub_register_object_type_icon", paramList);
            }
            finally
            {
                // The finally closes both the buffer and the caller's IconData stream, even when
                // the procedure call fails, so the caller must not reuse that stream.
                if (ms != null)
                    ms.Close();
                if (artifactType.IconData !=  null)
                    artifactType.IconData.Close();
            }
        }
        
        public List<ArtifactType> ListArtifactTypes(string contributorName)
        {
            var sql = "SELECT object_type as ArtifactType, " +
                "singular_name as SingularName, " +
                "plural_name as PluralName " +
                "from hub_get_object_types where contributor_name=@contributor_name";

            return DBHelper.Query<ArtifactType>(sql, new {contributor_name = contributorName});
        }
        
        public List<ArtifactType> ListAllArtifactTypes()
        {
            // Only ContributorName and ArtifactType are selected, so SingularName and PluralName
            // keep their default values in these results.
            var sql = "SELECT contributor_name as ContributorName, " +
                "object_type as ArtifactType " +
                "from hub_get_object_types";

            return DBHelper.Query<ArtifactType>(sql, null);
        }
        
        public ArtifactTypeIcon GetArtifactTypeIcon(ArtifactTypeKey artifactTypeKey)
        {
            string sql;
            // With no contributor name, the icon is looked up by type alone; if several
            // contributors register the same type, the first row read is used.
            if (string.IsNullOrEmpty(artifactTypeKey.ContributorName))
            {
                // HEX(LOWER(x)) compares the bytes of the lowercased text, so the match ignores
                // case but applies no other collation equivalence.
                sql = "select icon_type, icon_data from hub_get_object_types where HEX(LOWER(object_type)) = HEX(LOWER(@object_type))";
            }
            else
            {
                sql = "select icon_type, icon_data from hub_get_object_types where HEX(LOWER(object_type)) = HEX(LOWER(@object_type)) and HEX(LOWER(contributor_name)) = HEX(LOWER(@contributor_name))";
            }

            var parms = new Dictionary<string, object>();
            parms.Add("@object_type", artifactTypeKey.ArtifactType);
            // @contributor_name is always added, and the type-only query simply does not use it.
            parms.Add("@contributor_name", artifactTypeKey.ContributorName);

            // The icon is read on a connection opened here on the external port, which lets the
            // blob be pulled with GetBytes.
            using (var conn = Connector.GetOpenConnection(useInternalPort: false))
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    DBHelper.SetParameters(cmd, parms);
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read() == false)
                        {
                            // no icon found
                            return null;
                        }

                        if (reader.IsDBNull(0) || reader.IsDBNull(1))
                        {
                            // no icon found with empty or null type or data values
                            return null;
                        }

                        ArtifactTypeIcon entity = new ArtifactTypeIcon();
                        MemoryStream ms = new MemoryStream();
                        entity.IconType = reader.GetString(0);
                        // GetBytes with a null buffer returns the field's length; that sizes the
                        // array, and the second call then copies the bytes into it.
                        var len = reader.GetBytes(1, 0, null, 0, 0);
                        byte[] blob = new byte[len];
                        reader.GetBytes(1, 0, blob, 0, blob.Length);
                        ms.Write(blob, 0, blob.Length);
                        // The stream is rewound so the caller reads from the first byte; it is
                        // handed to the caller and not disposed here.
                        ms.Position = 0;
                        entity.IconData = ms;
                        return entity;
                    }
                }
            }
        }
        
        public bool IsExistsArtifactTypeIcon(ArtifactTypeKey artifactTypeKey)
        {
            // case insensitive string comparison for UTF-8 encodings
            var sql = "select count(*) from hub_get_object_types where HEX(LOWER(object_type)) = HEX(LOWER(@object_type)) and HEX(LOWER(contributor_name)) = HEX(LOWER(@contributor_name))";
            // Unlike GetArtifactTypeIcon, this query always filters by contributor as well. A null
            // contributor name makes HEX(LOWER(NULL)) NULL, which matches no row, so the result is
            // false.
            int count = DBHelper.ExecuteScalar<int>(sql, new {object_type = artifactTypeKey.ArtifactType, contributor_name = artifactTypeKey.ContributorName});
            return count > 0;
        }
        
        public ContributorEntity GetSingleContributor(string contributorName)
        {
            var sql = "SELECT contributor_name as ContributorName, " +
                "contributor_description as Description " +
                "FROM hub_get_object_contributors where contributor_name=@contributor_name";

            // The aliases map contributor_name and contributor_description onto ContributorName
            // and Description of the returned entity.
            return DBHelper.QueryOne<ContributorEntity>(sql, new {contributor_name = contributorName});
        }
    }
}
