/*
 * Holds the full record of one artifact as a data contract with snake_case member names. It covers
 * identity (database and key), type, version, naming, sharing and visibility, folder, tags, audit
 * fields, links and free-form extra properties. Two unserialized properties derive a display name
 * and a quoted database.key string from the stored fields. The parameterless constructor prepares
 * empty collections, while the two-argument constructor sets only the identity.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RALLEREXService.Common;


namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ArtifactEntity
    {
        [DataMember(Name= "key")]
        public string Key { get; set; }

        [DataMember(Name = "database")]
        public string Database { get; set; }

        [DataMember(Name = "contributor_code")]
        public string ContributorCode { get; set; }

        [DataMember(Name = "artifact_type")]
        public string Type { get; set; }

        [DataMember(Name = "display_type")]
        public string DispalyType { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }  

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name= "visibility")]
        public string Visibility { get; set; }

        [DataMember(Name = "can_manage")]
        public string PublicCanManage { get; set; }

        [DataMember(Name = "shared_with")]
        public List<SharedMember> SharedWith { get; set; }

        [DataMember(Name = "folder")]
        public string Folder { get; set; }  

        [DataMember(Name="tags")]
        public List<string> Tags { get; set; }

        [DataMember(Name = "owner")]
        public string Owner { get; set; }

        [DataMember(Name = "created_at")]
        public string CreatedAt { get; set; }

        [DataMember(Name = "modified_by")]
        public string ModifiedBy { get; set; }

        [DataMember(Name = "modified_at")]
        public string ModifiedAt { get; set; }

        [DataMember(Name = "etag")]
        public string ETag { get; set; }

        [DataMember(Name ="links")]
        public List<ArtifactLink> Links { get; set; }

        /// <summary>
        /// The initializer runs under both constructors, so every instance starts at -1 until a
        /// folder id is assigned.
        /// </summary>
        [DataMember(Name = "folder_id")]
        public int FolderId { get; set; } = -1; 

        [DataMember(Name="force_update")]
        public string ForceUpdate { get; set; }

        [DataMember(Name = "locked_by")]
        public string LockedBy { get; set; }

        /// <summary>
        /// Extra properties transferred as name-value pairs
        /// </summary>
        [DataMember(Name="extra_properties",EmitDefaultValue=false)]
        public AjaxDictionary<string, string> ExtraProperties { get; set; }

        /// <summary>
        /// Last used information
        /// </summary>
        [DataMember(Name = "last_used")]
        public string LastUsed { get; set; }

        [DataMember(Name ="is_visible")]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Current user can manage this object
        /// </summary>
        [DataMember(Name="is_manager")]
        public bool IsManager { get; set; }

        /// <summary>
        /// Artifact sequence number
        /// </summary>
        [DataMember(Name="sequence_no")]
        public string SequenceNo { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so it is computed on demand rather than serialized. It
        /// returns Name unless Name is null or empty, then Key; for example, Name "" and Key
        /// "sales" give "sales".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(Name))
                    return Name;
                else
                    return Key;
            }
        }

        /// <summary>
        /// Wraps each part in backticks and joins them with a dot; for example, Database "db1" and
        /// Key "k" give "`db1`.`k`". A null part formats as empty, so a null Key gives "`db1`.``".
        /// The value is not serialized.
        /// </summary>
        public string ArtifactKey
        {
            get
            {
                return string.Format("`{0}`.`{1}`", Database, Key );
            }
        }

        /// <summary>
        /// Creates empty SharedWith, Tags, Links and ExtraProperties collections and sets Folder to
        /// an empty string, so callers can add to them without null checks.
        /// </summary>
        public ArtifactEntity()
        {
            SharedWith = new List<SharedMember>();
            Tags = new List<string>();
            this.Folder = string.Empty;
            this.ExtraProperties = new AjaxDictionary<string, string>();
            this.Links = new List<ArtifactLink>();
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so SharedWith, Tags, Links,
        /// ExtraProperties and Folder stay null here; only FolderId keeps its -1 initializer.
        /// </summary>
        public ArtifactEntity( string databaseName, string objectName)
        {
            Database = databaseName;
            Key = objectName;
        }

    }

}
