// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>What a connection supports (set by the provider's connection).</summary>
    public partial class ConnectionCapabilities
    {
        public ConnectionCapabilities() { }

        public ConnectionCapabilities(bool isHtmlCapable, bool supportsInlineViews, bool supportsDBMSOutput, bool directConnection,
            bool canSetTransaction, bool hasIndexes, bool canHaveConstraints, bool canSelectForUpdate,
            bool hasDateTime, bool hasObjectPrivileges, bool hasComments, bool hasTablesOrViewsOwnedByMyCredentials, bool isReadOnly,
            bool hasRowCount, bool isDoeSupported, bool isFunctionBasedIndexSupported, CommandBehavior basicSqlCommandBehavior,
            CommandBehavior fullSqlCommandBehavior, bool isDDLComittedOnExecute, bool canSupportFileOpenSave)
        {
            NonNegativeDecimalScale = isHtmlCapable; HasSchema = supportsInlineViews; SpatialTypes = supportsDBMSOutput; RawMetaData = directConnection;
            StartsTransactionOnReads = canSetTransaction; SchemaSpecificTransactions = hasIndexes; HasOwner = canHaveConstraints;
            UseSchemaAndServer = canSelectForUpdate; CanImportData = hasDateTime; NextResult = hasObjectPrivileges; TopNTableList = hasComments;
            CommentOnlyScripts = hasTablesOrViewsOwnedByMyCredentials; ReadOnly = isReadOnly; ExclusiveConnections = hasRowCount; Spid = isDoeSupported;
            Privileges = isFunctionBasedIndexSupported; MetadataBehavior = basicSqlCommandBehavior; StructureBehavior = fullSqlCommandBehavior; NewConnection = isDDLComittedOnExecute;
            DetailFilterScripts = canSupportFileOpenSave;
        }

        public bool Heterogeneous { get; set; }
        public bool Transactions { get; set; }
        public bool Explain { get; set; }
        public bool Schemas { get; set; }
        public bool Databases { get; set; }
        public bool MultipleResultSets { get; set; }
        public bool Cancel { get; set; }
        public bool NonNegativeDecimalScale { get; set; }
        public bool HasSchema { get; set; }
        public bool SpatialTypes { get; set; }
        public bool RawMetaData { get; set; }
        public bool StartsTransactionOnReads { get; set; }
        public bool SchemaSpecificTransactions { get; set; }
        public bool HasOwner { get; set; }
        public bool UseSchemaAndServer { get; set; }
        public bool CanImportData { get; set; }
        public bool NextResult { get; set; }
        public bool TopNTableList { get; set; }
        public bool CommentOnlyScripts { get; set; }
        public bool ReadOnly { get; set; }
        public bool ExclusiveConnections { get; set; }
        public bool Spid { get; set; }
        public bool Privileges { get; set; }
        public CommandBehavior MetadataBehavior { get; set; }
        public CommandBehavior StructureBehavior { get; set; }
        public bool NewConnection { get; set; }
        public bool DetailFilterScripts { get; set; }
    }
}
