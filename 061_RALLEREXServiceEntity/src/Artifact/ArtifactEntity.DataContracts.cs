using System;
using System.Runtime.Serialization;
using RALLEREXService.Entity.Setting;
using System.Collections.Generic;
using System.IO;
using RALLEREXService.Entity.Report;
using RALLEREXService.Entity.Schedule;
using RALLEREXService.Common.Extensions;

namespace RALLEREXService.Entity.Artifact
{
    /// <summary>
    /// Wraps a single row count so it serializes as a JSON object with a "row_count" member instead
    /// of a bare number.
    /// </summary>
    [DataContract]
    public class ArtifactRowCount
    {
        [DataMember(Name = "row_count")]
        public int RowCount { get; set; }
    }

    /// <summary>
    /// Only the two listed names are part of the contract; a property added without DataMember will
    /// not be serialized.
    /// </summary>
    [DataContract]
    public class ArtifactLockedByUser
    {
        [DataMember(Name = "user_name")]
        public string UserName { get; set; }
        [DataMember(Name = "display_name")]
        public string DisplayName { get; set; }
    }

    [DataContract]
    public class ArtifactModifiedInfo
    {
        /// <summary>
        /// The modifier and the time are both plain strings, so no date parsing happens when this
        /// is read or written.
        /// </summary>
        [DataMember(Name = "modified_by")]
        public string ModifiedBy { get; set; }
        [DataMember(Name = "modified_at")]
        public string ModifiedAt { get; set; }
    }

    [DataContract]
    public class ArtifactUserCanManage
    {
        /// <summary>
        /// Serialized as "can_manage"; the name differs from the property, so callers must use the
        /// JSON name on the wire.
        /// </summary>
        [DataMember(Name = "can_manage")]
        public Boolean UserCanManage { get; set; }
    }

    [DataContract]
    public class ArtifactEnabled
    {
        [DataMember(Name = "enabled")]
        public Boolean Enabled { get; set; }
    }

    [DataContract]
    public class ArtifactExists
    {
        [DataMember(Name = "is_exists")]
        public Boolean IsExists { get; set; }
    }

    /// <summary>
    /// This class has no DataContract attribute of its own, so whether its DataMember names apply
    /// depends on the serializer in use and on ArtifactKey.
    /// </summary>
    public class ArtifactExtraProperties : ArtifactKey
    {
        [DataMember(Name = "property_name")]
        public string PropertyName { get; set; }
        [DataMember(Name = "property_value")]
        public string PropertyValue { get; set; }
    }

    public class ArtifactAccessEntity : ArtifactKey
    {
        [DataMember(Name = "sub_object_name")]
        public string SubObjectName { get; set; }
        [DataMember(Name = "operation")]
        public string Operation { get; set; }
    }

    [DataContract]
    public class ConnectionInfo
    {
        /// <summary>
        /// Every member is a string, including the Windows authentication flag, so senders must
        /// send a string value rather than a JSON boolean.
        /// </summary>
        [DataMember(Name = "db_type")]
        public string DbType { get; set; }
        [DataMember(Name = "host")]
        public string Host { get; set; }
        [DataMember(Name = "database")]
        public string Database { get; set; }
        [DataMember(Name = "user_name")]
        public string UserName { get; set; }
        //If it's true, do not user user_name and pwd parameters while create
        [DataMember(Name = "is_winauth")]
        public string IsWinAuth { get; set; }
        /// <summary>
        /// Sent and received under the name "pwd".
        /// </summary>
        [DataMember(Name = "pwd")]
        public string Password { get; set; }

        /// <summary>
        /// EncryptionPassword and EncryptionKey have no DataMember, so the DataContract opt-in
        /// model leaves them out of the serialized payload and they only live in memory.
        /// </summary>
        public string EncryptionPassword { get; set; }
        public string EncryptionKey { get; set; }

        public ConnectionInfo() { }
    }

    [DataContract]
    public class ScriptConnections
    {
        [DataMember(Name = "script_owner")]
        public string ScriptOwner { get; set; }
        [DataMember(Name = "script_id")]
        public string ScriptID { get; set; }
        [DataMember(Name = "connection_owner")]
        public string ConnectionOwner { get; set; }
        [DataMember(Name = "connection_id")]
        public string ConnectionID { get; set; }
        /// <summary>
        /// This holds connection details as a single string, not as a nested ConnectionInfo object.
        /// </summary>
        [DataMember(Name = "connection_info")]
        public string ConnectionInfo { get; set; }
    }

    /// <summary>
    /// Inherits every serialized member of ConnectionInfo and adds the members below. The inherited
    /// "connection_id" and "connection_owner" names do not clash because ConnectionInfo does not
    /// declare them.
    /// </summary>
    [DataContract]
    public class ScriptConnectionInfo : ConnectionInfo
    {
        [DataMember(Name = "connection_owner")]
        public string ConnectionOwner { get; set; }
        [DataMember(Name = "connection_id")]
        public string ConnectionID { get; set; }

        [DataMember(Name = "object_name")]
        public string ObjectName { get; set; }
        [DataMember(Name = "is_support_type")]
        public bool IsSupportType { get; set; }
        /// <summary>
        /// The two XML strings, the driver list and HubBitVersion have no DataMember, so they never
        /// cross the wire and are filled on the server side only.
        /// </summary>
        public string TdpConfigXML { get; set; }
        public string RallerexConfigXML { get; set; }

        public List<DBDriverEntity> Drivers { get; set; }
        public string HubBitVersion { get; set; }
    }

    [DataContract]
    public class ScriptConnectionInfoList
    {
        [DataMember(Name = "conn_infos")]
        public List<ScriptConnectionInfo> ConnectionInfos { get; set; }
    }

    [DataContract]
    public class ConnectMediator
    {
        [DataMember(Name = "connection_id")]
        public string ConnectionID { get; set; }
        [DataMember(Name = "mediator")]
        public string MediatorInfo { get; set; }
        /// <summary>
        /// This member is serialized, unlike EncryptionKey on ConnectionInfo.
        /// </summary>
        [DataMember(Name = "encryption_key")]
        public string EncryptionKey { get; set; }
    }
    /// <summary>
    /// Transfer rows add visibility, owner, name and folder data to the key that identifies the
    /// artifact.
    /// </summary>
    [DataContract]
    public class ArtifactTransfer : ArtifactKey
    {
        [DataMember(Name = "visibility")]
        public string Visibility { get; set; }

        // the owner will transfer
        [DataMember(Name = "owner")]
        public string Owner { get; set; }

        // Artifact name (display_name)
        [DataMember(Name = "display_name")]
        public string Name { get; set; }
        /// <summary>
        /// The folder name and FolderId are separate members. A request may carry either one, or
        /// both.
        /// </summary>
        [DataMember(Name = "folder")]
        public string Folder { get; set; }

        // Folder's ID, the default is -1
        [DataMember(Name = "folder_id")]
        public int FolderId { get; set; } = -1;
        /// <summary>
        /// Serialized as "contributor_code".
        /// </summary>
        [DataMember(Name = "contributor_code")]
        public string ContributorCode { get; set; }

    }

    //For list response
    [DataContract]
    public class ArtifactsTransferList
    {
        /// <summary>
        /// Count and TotalPages come from the server and are not checked against the number of
        /// items in Artifacts.
        /// </summary>
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "totalpagenum")]
        public int TotalPages { get; set; }

        [DataMember(Name = "artifacts")]
        public List<ArtifactTransfer> Artifacts { get; set; }
    }

    [DataContract]
    public class ArtifactsKeyList
    {
        [DataMember(Name = "artifacts")]
        public List<ArtifactKey> Artifacts { get; set; }
    }

    [DataContract]
    public class ArtifactsTransferOwner
    {
        /// <summary>
        /// Every artifact in the list is given to this one user.
        /// </summary>
        [DataMember(Name = "new_owner")]
        public string NewOwner { get; set; }

        [DataMember(Name = "artifacts")]
        public List<ArtifactKey> Artifacts { get; set; }
    }

    [DataContract]
    public class ScriptsRunAsCredential
    {
        /// <summary>
        /// One credential is applied to every listed script.
        /// </summary>
        [DataMember(Name = "new_credential")]
        public ArifactAuthentication NewCredential { get; set; }

        [DataMember(Name = "artifacts")]
        public List<ArtifactKey> Artifacts { get; set; }
    }

    [DataContract]
    public class UpdateScriptsParams
    {
        /// <summary>
        /// Null members in this request can stand for "leave unchanged" only if the handler checks
        /// them; this contract does not enforce that.
        /// </summary>
        [DataMember(Name = "new_owner")]
        public string NewOwner { get; set; }

        [DataMember(Name = "new_credential")]
        public ArifactAuthentication NewCredential { get; set; }

        [DataMember(Name = "new_connections")]
        public List<ScriptConnectionInfo> NewConnections { get; set; }

        [DataMember(Name = "artifacts")]
        public List<ArtifactKey> Artifacts { get; set; }
    }

    [DataContract]
    public class UpdateScriptsResult
    {
        /// <summary>
        /// Both messages are strings, so a single call can report partial success and errors
        /// together.
        /// </summary>
        [DataMember(Name = "success_msg")]
        public string SuccessMsg { get; set; }
        [DataMember(Name = "error_msg")]
        public string ErrorMsg { get; set; }
    }

    /// <summary>
    /// Carries an open FileStream. Whoever finishes writing the response owns the stream and must
    /// dispose it, or the file handle stays open.
    /// </summary>
    public class ArtifactContentDataResponse
    {
        /// <summary>
        /// artifact file name.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// media type.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// artifact last modified time.
        /// </summary>
        public DateTime LastModified { get; set; }

        /// <summary>
        /// zip or not.Default: false
        /// </summary>
        public bool GZip { get; set; }

        /// <summary>
        /// Not serializable as data; it holds a reference to an open file.
        /// </summary>
        public FileStream FileStream { get; set; }
    }

    /// <summary>
    /// Get artifact query index data.(include hubtable and hubselect artifact)
    /// </summary>
    public class ArtifactContentDataOfHubObject
    {
        /// <summary>
        /// text by csv,xml,type etc.
        /// </summary>
        public string Fields { get; set; }

        /// <summary>
        /// Buffer read rows for data.
        /// </summary>
        public List<string> DataRows { get; set; }

        /// <summary>
        /// The list starts empty rather than null, so callers can add rows without checking for
        /// null first.
        /// </summary>
        public ArtifactContentDataOfHubObject()
        {
            this.DataRows = new List<string>();
        }
    }

    /// <summary>
    /// Get artifact script related blob contents.
    /// </summary>
    public class ArtifactContentDataOfScript
    {
        /// <summary>
        /// Script blob filename.
        /// </summary>
        public string ScriptName { get; set; }

        /// <summary>
        /// Buffer read for script.
        /// </summary>
        public byte[] DataBuf { get; set; }
    }

    /// <summary>
    /// Base class for file results: a name plus the media type to send back with it.
    /// </summary>
    public class ArtifactFile
    {
        /// <summary>
        /// Script blob filename.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Response content type.
        /// </summary>
        public string MediaType { get; set; }
    }

    /// <summary>
    /// Holds the content as a sequence of byte chunks rather than one array. Consumers must write
    /// them out in list order.
    /// </summary>
    public class ArtifactContentDataOfFile : ArtifactFile
    {
        /// <summary>
        ///List of data buffs. Maximum there are 1000 hubtables of List bufs.
        /// </summary>
        public List<byte[]> DataBufs { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ArtifactContentDataOfFile()
        {
            // Starts with an empty list so that chunks can be appended right away.
            this.DataBufs = new List<byte[]>();
        }
    }

    /// <summary>
    /// A plain class with no DataContract attribute, used as an in-process parameter object.
    /// </summary>
    public class GetArtifactContentParams : ArtifactKey
    {
        /// <summary>
        /// The display name.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Specify an Artifact Table filter.
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Holds the client's Accept-Encoding value, which decides whether the content may be
        /// compressed.
        /// </summary>
        public string AcceptEncoding { get; set; }

        //For geting artifacts content data with viewing parameters.
        public string ViewParameters { get; set; }

        //For geting artifacts content data with viewing parameters.
        public bool IsValidParametersForView { get; set; }

        /// <summary>
        /// Contains a list key, value of providers.
        /// </summary>
        public ICollection<string> Providers { get; set; }
    }

    /// <summary>
    /// The caller owns ContentStream, which is read as the new content. It is not disposed here.
    /// </summary>
    public class UpdateArtifactContentParams : ArtifactKey
    {
        public Stream ContentStream { get; set; }

        /// <summary>
        /// media type.
        /// </summary>
        public string MediaType { get; set; }

        /// <summary>
        /// compress or not: "" or "gzip"
        /// </summary>
        public string ContentEncoding { get; set; }

        /// <summary>
        /// Specify attachment.
        /// </summary>
        public string ContentDisposition { get; set; }
    }

    /// <summary>
    /// default iis module max length limit: 494109 bytes .
    /// </summary>
    public class ArtifactContent : ArtifactKey
    {
        /// <summary>
        /// artifact filetype
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// artifact file content description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// artifact file verstion
        /// </summary>
        public string Version { get; set; }
    }

    /// <summary>
    /// One artifact that is in an exception state, as listed under snapshots, automations or views.
    /// </summary>
    [DataContract]
    public class ArtifactException
    {
        //Artifact type
        [DataMember(Name = "object_name")]
        public string Key { get; set; }

        //TDM20.4 Automation_Monitors can be in multiple databases, snapshot in only one database, view none
        //database_name should be database
        [DataMember(Name = "database_name")]
        public string Database { get; set; }

        /// <summary>
        /// Status, reason and last-executed time are all kept as strings in the form the store
        /// returns.
        /// </summary>
        [DataMember(Name = "display_name")]
        public string DisplayName { get; set; }
        [DataMember(Name = "status")]
        public string Status { get; set; }
        [DataMember(Name = "status_reason")]
        public string StatusReason { get; set; }
        [DataMember(Name = "last_executed")]
        public string LastExecuted { get; set; }
        //TDM32.4 New entity to store last_executed has History, this is to replace LastExecuted
        public string LastExecutedDateTime { get; set; }
    }

    [DataContract]
    public class ListArtifactExceptionResult
    {
        /// <summary>
        /// The exception rows are split into three lists by artifact kind. A kind with no entries
        /// may come back as an empty list or as null.
        /// </summary>
        [DataMember(Name = "snapshots")]
        public List<ArtifactException> SnapshotExceptionList { get; set; }
        [DataMember(Name = "automations")]
        public List<ArtifactException> AutomationExceptionList { get; set; }
        [DataMember(Name = "views")]
        public List<ArtifactException> ViewExceptionList { get; set; }
    }

    [DataContract]
    public class ArtifactExecutionResult
    {
        /// <summary>
        /// The status and the message are free-form strings, not an enum.
        /// </summary>
        [DataMember(Name = "status")]
        public string Status { get; set; }
        [DataMember(Name = "message")]
        public string Message { get; set; }
        [DataMember(Name = "object_name")]
        public string ObjectName { get; set; }
        [DataMember(Name = "object_type")]
        public string ObjectType { get; set; }
    }

    /// <summary>
    /// Value is typed as object, so its runtime type can differ from the declared Type string.
    /// </summary>
    public class ArtifactVariable
    {
        /// <summary>
        /// Identifies the script that the variable belongs to.
        /// </summary>
        public string ScriptId { get; set; }
        /// <summary>
        /// Script Variable Owner
        /// </summary>
        public string Owner { get; set; }
        /// <summary>
        /// Script Variable Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Script Variable Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Script Variable Type
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Script Variable DefaultValue
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// Script Variable Value
        /// </summary>
        public object Value { get; set; }
    }

    public class ScriptParameters
    {
        /// <summary>
        /// ScriptId, Owner and ExecutionStart together pick out one run of a script.
        /// </summary>
        public string ScriptId { get; set; }
        /// <summary>
        /// Script Variable Owner
        /// </summary>
        public string Owner { get; set; }
        /// <summary>
        /// Script execution stattime
        /// </summary>
        public string ExecutionStart { get; set; }
    }

    [DataContract]
    public class ScriptParams
    {
        /// <summary>
        /// The parameters travel as a single string under "automation_script_parameters".
        /// </summary>
        [DataMember(Name = "automation_script_parameters")]
        public string parameters { get; set; }
    }

    [DataContract]
    public class RunScriptParams
    {
        /// <summary>
        /// Each entry names one folder and the scripts to run in it.
        /// </summary>
        [DataMember(Name = "scripts")]
        public List<ScriptPath> Scripts { get; set; }
    }

    [DataContract]
    public class ScriptPath
    {
        [DataMember(Name = "folder")]
        public string Folder { get; set; }
        /// <summary>
        /// Names are resolved relative to Folder, so the same name can appear under different
        /// entries.
        /// </summary>
        [DataMember(Name = "script_names")]
        public List<string> ScriptNames { get; set; }
    }

    [DataContract]
    public class ArtifactLink
    {
        //Specifies the linked artifact's key for the current artifact.
        [DataMember(Name = "linked_artifact_key")]
        public string LinkedArtifactKey { get; set; }

        //Specifies the relationship representing the current artifact to the linked artifact.
        [DataMember(Name = "relationship")]
        public string Relationship { get; set; }
    }

    [DataContract]
    public class ArtifactLinkEntity : ArtifactLink
    {
        /// <summary>
        /// Extends the link with the name of the blob that holds it.
        /// </summary>
        [DataMember(Name = "blob_name")]
        public string BlobName { get; set; }
    }

    /// <summary>
    /// Artifacts default attributes of blobs.
    /// </summary>
    public class ArtifactBlob : ArtifactKey
    {
        /// <summary>
        ///  artifact content description.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        ///  file type
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        ///  blob version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The ETag of the stored blob, used to detect changes made since it was read.
        /// </summary>
        public string Etag { get; set; }
    }

    /// <summary>
    /// Holds raw bytes for one artifact key.
    /// </summary>
    public class ArtifactBlobStoreConcat : ArtifactKey
    {
        public byte[] DataByte { get; set; }
    }

    public class ArtifactBlobStore : ArtifactKey
    {
        /// <summary>
        /// Identifies the media type of the artifact.
        /// </summary>
        public string MediaType { get; set; }

        /// <summary>
        /// updage for update.
        /// </summary>
        public string ETag { get; set; }

        /// <summary>
        /// Holds the full content as a single byte array, so the whole payload sits in memory.
        /// </summary>
        public byte[] DataByte { get; set; }
    }

    #region Component Timeline

    /// <summary>
    /// Wire shape for one execution entry in the component timeline. The times and the exit code
    /// are strings.
    /// </summary>
    [DataContract]
    public class ArtifactLogSummaryInfo
    {
        [DataMember(Name = "execution_start")]
        public string ExecutionStart { get; set; }
        [DataMember(Name = "execution_end")]
        public string ExecutionEnd { get; set; }
        [DataMember(Name = "status")]
        public string Status { get; set; }
        [DataMember(Name = "exit_code")]
        public string ExitCode { get; set; }
    }

    [DataContract]
    public class ArtifactLogSummary
    {
        /// <summary>
        /// Serialized as "count", next to the "summaries" list.
        /// </summary>
        [DataMember(Name = "count")]
        public int Count { get; set; }
        [DataMember(Name = "summaries")]
        public List<ArtifactLogSummaryInfo> Summaries { get; set; }
    }

    [DataContract]
    public class ArtifactLogDetails
    {
        /// <summary>
        /// The whole log text for one execution travels as a single string.
        /// </summary>
        [DataMember(Name = "execution_log")]
        public string ExecutionLog { get; set; }
    }
    #endregion
}
