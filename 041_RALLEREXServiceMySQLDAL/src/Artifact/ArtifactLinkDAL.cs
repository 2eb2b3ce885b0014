/*
 * Stores and reads artifact blobs and the links between them through DBHelper, mostly by calling
 * stored procedures with named parameter dictionaries. The link methods add, remove, clear and
 * list link rows keyed by blob name. CreateArtifactBlob first gets a newly generated object name,
 * then inserts the blob row under it, then registers the object with the same name.
 * UpdateArtifactBlob changes the blob row, then the object row, then writes an audit entry. Raw
 * bytes go to two separate store procedures, and only one of them also sends a media type and an
 * etag.
 */
using System.Collections.Generic;
using ToadBIIdentityService;
using RALLEREXService.Common;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Artifact
{
    public class ArtifactLinkDAL : BaseDAL, IArtifactLinkDAL
    {
        /// <summary>
        /// Only the special-user flag is taken from the connection. conn must not be null here,
        /// because this constructor has no null guard.
        /// </summary>
        public ArtifactLinkDAL(IConnectionInfo conn)
        {
            UseSpecialUser = conn.UseSpecialUser;
        }

        public void CreateArtifactLink(ArtifactLinkEntity artifactLink)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("blob_name", artifactLink.BlobName);
            // The linked side comes from LinkedArtifactKey and is sent as linked_blob_name.
            // GetArtifactLinks maps that column back to the same property name.
            parameters.Add("linked_blob_name", artifactLink.LinkedArtifactKey);
            parameters.Add("relationship", artifactLink.Relationship);

            DBHelper.CallStoredProcedure("hub_blob_links_add", parameters);
        }

        public List<ArtifactLink> GetArtifactLinks(string objectName)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("blob_name", objectName);

            // Only the linked key and the relationship are selected, so the returned items do not
            // carry the source blob name. The caller already has it as objectName.
            string strSql = "SELECT linked_blob_name as LinkedArtifactKey, relationship as Relationship from hub_get_blob_links where blob_name = @blob_name";

            return DBHelper.Query<ArtifactLink>(strSql, parameters, "hub_information_schema");
        }

        public void RemoveArtifactLink(ArtifactLinkEntity artifactLink)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("blob_name", artifactLink.BlobName);
            parameters.Add("linked_blob_name", artifactLink.LinkedArtifactKey);
            // A null, empty or whitespace relationship is sent as a database NULL rather than as a
            // string. CreateArtifactLink does not convert it this way and passes Relationship as
            // it is.
            parameters.Add("relationship", string.IsNullOrWhiteSpace(artifactLink.Relationship) ? System.DBNull.Value : (object)artifactLink.Relationship);

            DBHelper.CallStoredProcedure("hub_blob_links_remove", parameters);
        }

        public void RemoveAllArtifactLink(string objectName)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("blob_name", objectName);

            DBHelper.CallStoredProcedure("hub_blob_links_clear", parameters);
        }

        public List<ArtifactBlob> GetArtifactBlob(string objectName)
        {
            // The anonymous object's property name object_name supplies the @object_name
            // placeholder in the SQL below, so the two names must stay the same.
            var ObjectName = new { object_name = objectName };
            // Version is selected from the stored version column.
            var sql = "select database_name as DatabaseName, blob_name as ObjectName, version as 'Version', etag as ETag from hub_get_blobs where blob_name = @object_name";

            return DBHelper.Query<ArtifactBlob>(sql, ObjectName, "hub_information_schema");
        }

        public void UpdateArtifactBlob(ArtifactBlob artifactBlob)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("@database_name", artifactBlob.DatabaseName);
            parameters.Add("@blob_name", artifactBlob.ObjectName);
            parameters.Add("@file_name", artifactBlob.FileName);
            parameters.Add("@version", artifactBlob.Version);

            var strSQl = "UPDATE hub_blobs SET file_name = @file_name, version = @version WHERE hub_blobs.database_name = @database_name AND hub_blobs.blob_name = @blob_name";

            // This first statement sets only the file name and the version, on the hub_blobs row
            // that matches both the database name and the blob name.
            DBHelper.Execute(strSQl, parameters);

            // The same dictionary is reused, so the second statement still gets the four earlier
            // values. It also gets the description and the current user name from UserContext.
            parameters.Add("@description", artifactBlob.Description);
            parameters.Add("@modified_by", UserContext.Instance.UserName);

            // modified_at is taken from the database clock with sysdate(6), which keeps
            // microseconds, and not from a value sent by the client.
            strSQl = "UPDATE hub_objects SET description = @description, modified_by = @modified_by, modified_at = sysdate(6) WHERE hub_objects.database_name = @database_name AND hub_objects.object_name = @blob_name AND hub_objects.object_type = object_type;";

            DBHelper.Execute(strSQl, parameters);

            // After both updates, the display name is looked up through this DAL and an audit
            // entry is recorded under RULE_UPDATE. For example, an object type REPORT with display
            // name Sales gives the text "Updated description for REPORT 'Sales'".
            string displayName = ArtifactUtils.GetArtifactDisplayName(this, artifactBlob.DatabaseName, artifactBlob.ObjectName);
            string comments = string.Format("Updated description for {0} '{1}'", artifactBlob.ObjectType, displayName);
            AuditLogDal.InsertAuditLog(Entity.Log.AuditLogEvent.RULE_UPDATE, artifactBlob.DatabaseName, artifactBlob.ObjectName, comments);
        }

        public void CreateArtifactBlobStore(ArtifactBlobStore artifactBlob)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("@database_name", artifactBlob.DatabaseName);
            parameters.Add("@blob_name", artifactBlob.ObjectName);
            parameters.Add("@media_type", artifactBlob.MediaType);
            // Only the etag goes through Utils.GetDBParametersValue. The media type and the data
            // bytes are sent exactly as the entity holds them.
            parameters.Add("@etag", Utils.GetDBParametersValue(artifactBlob.ETag));
            parameters.Add("@data", artifactBlob.DataByte);

            DBHelper.CallStoredProcedure("hub_blob_store", parameters);
        }

        public void CreateArtifactBlobStoreConcat(ArtifactBlobStoreConcat artifactBlob)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("@database_name", artifactBlob.DatabaseName);
            parameters.Add("@blob_name", artifactBlob.ObjectName);
            parameters.Add("@data", artifactBlob.DataByte);

            DBHelper.CallStoredProcedure("hub_blob_store_concat", parameters);
        }

        public string CreateArtifactBlob(ArtifactBlob artifactBlob)
        {
            var sql = "INSERT INTO hub_blobs (database_name, blob_name, version, file_name, media_type, etag) VALUES(@database_name, @blob_name, @version, @file_name, 'application/octet-stream', SHA1(''))";
            // The name must exist before the insert because it becomes the blob key. It is written
            // back into artifactBlob.ObjectName, so the caller's entity, the registered object and
            // the return value all carry the same name.
            artifactBlob.ObjectName = DBHelper.ExecuteScalar<string>("SELECT hub_create_object_name() as blod_name", null, "hub_information_schema");

            var p = new Dictionary<string, object>();
            p.Add("@database_name", artifactBlob.DatabaseName);
            p.Add("@blob_name", artifactBlob.ObjectName);
            p.Add("@version", string.IsNullOrEmpty(artifactBlob.Version) ? "NULL" : artifactBlob.Version);
            p.Add("@file_name", string.IsNullOrEmpty(artifactBlob.FileName) ? "NULL" : artifactBlob.FileName);

            // The media type and the etag are fixed literals in the INSERT text. Only the
            // database, name, version and file name come from parameters.
            DBHelper.Execute(sql, p);

            // The dictionary is cleared because the registration procedure uses object_name
            // instead of blob_name and needs the type and the description instead of the version
            // and the file name.
            p.Clear();
            p.Add("@database_name", artifactBlob.DatabaseName);
            p.Add("@object_name", artifactBlob.ObjectName);
            p.Add("@object_type", artifactBlob.ObjectType);
            p.Add("@description", artifactBlob.Description);

            DBHelper.CallStoredProcedure("hub_register_object", p);

            return artifactBlob.ObjectName;
        }
    }
}
