using RALLEREXService.Entity.Report;
using RALLEREXService.Entity.Setting;

namespace RALLEREXService.Entity.Artifact
{
    //Couchbase API changes
    public class QueryArtifactParams : QueryParamsBase
    {
        //Don't contains artifact table data when quering.
        public bool UseSpecialDal { get; set; }
        /// <summary>
        /// All filters are strings. An empty or null value is meant to skip that filter. The before
        /// and after dates are passed on as text.
        /// </summary>
        public string Concise { get; set; }
        public string Contributor { get; set; }
        public string Types { get; set; }
        public string Version { get; set; }
        public string Name { get; set; } //Display Name.
        public string Visibility { get; set; }
        public string Description { get; set; }
        public string Folder { get; set; }
        public string FolderID { get; set; }
        public string Tags { get; set; }
        public string Owner { get; set; }
        public string Created_Before { get; set; }
        public string Created_After { get; set; }
        public string Modified_BY { get; set; }
        public string Modified_Before { get; set; }
        public string Modified_After { get; set; }
        // Specifies filter results visible to the specified user.
        public string Visible_To_User { get; set; }
        // Specifies filter results manageable by the specified user.
        public string Managed_By_User { get; set; }
        // Specifies filter results visible to the specified group.
        public string Visible_To_Group { get; set; }
        // Specifies filter results manageable by the specified group.
        public string Managed_By_Group { get; set; }
        // Specifies extra properties for filtering
        public string Extra_Properties { get; set; }
        // Use TDM Cuncurrency Managment
        public string Caller { get; set; }
        // User Name for TDM Proxy
        public string UserName { get; set; }
    }

    public class QueryArtifactTransferParams : QueryParamsBase
    {
        // The artifact owner.
        public string Owner { get; set; }
        // The artifact name.
        public string ObjectName { get; set; }
        // The users with which you share transfer.
        public string SharedWithUser { get; set; }
        
        /// <summary>
        /// Restricts transfers to one object type.
        /// </summary>
        public string ObjectType { get; set; }
    }

    /// <summary>
    /// UserID, Password and Domain are typed as object, so their runtime types must be checked
    /// before use.
    /// </summary>
    public class ToadAutoUpdateScriptCredentialEntity
    {
        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>
        /// The script owner.
        /// </value>
        public string Owner;

        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        /// <value>
        /// Qualified script name.
        /// </value>
        public string ObjectName;

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>
        /// The user id.
        /// </value>
        public object UserID;     // type server/int?

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public object Password;          // type: server/string?

        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        /// <value>
        /// The domain.
        /// </value>
        public object Domain;            // type: server/string/null?

        /// <summary>
        /// Gets or sets the encryption key.
        /// </summary>
        /// <value>
        /// The encryption key.
        /// </value>
        public string EncryptionKey;
    }

    /// <summary>
    /// Sets the execution limit for one script, identified by owner and object name.
    /// </summary>
    public class ToadAutoUpdateScriptMaxExecutionEntity
    {
        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>
        /// The owner.
        /// </value>
        public string Owner;

        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        /// <value>
        /// The name of the object.
        /// </value>
        public string ObjectName;

        /// <summary>
        /// Gets or sets the maximum execution.
        /// </summary>
        /// <value>
        /// The maximum execution.
        /// </value>
        public int MaxExecution;
    }
}
