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

        public ConnectionCapabilities(bool nonNegativeDecimalScale, bool hasSchema, bool spatialTypes, bool rawMetaData,
            bool startsTransactionOnReads, bool schemaSpecificTransactions, bool hasOwner, bool useSchemaAndServer,
            bool canImportData, bool nextResult, bool topNTableList, bool commentOnlyScripts, bool readOnly,
            bool exclusiveConnections, bool spid, bool privileges, CommandBehavior metadataBehavior,
            CommandBehavior structureBehavior, bool newConnection, bool detailFilterScripts)
        {
            NonNegativeDecimalScale = nonNegativeDecimalScale; HasSchema = hasSchema; SpatialTypes = spatialTypes; RawMetaData = rawMetaData;
            StartsTransactionOnReads = startsTransactionOnReads; SchemaSpecificTransactions = schemaSpecificTransactions; HasOwner = hasOwner;
            UseSchemaAndServer = useSchemaAndServer; CanImportData = canImportData; NextResult = nextResult; TopNTableList = topNTableList;
            CommentOnlyScripts = commentOnlyScripts; ReadOnly = readOnly; ExclusiveConnections = exclusiveConnections; Spid = spid;
            Privileges = privileges; MetadataBehavior = metadataBehavior; StructureBehavior = structureBehavior; NewConnection = newConnection;
            DetailFilterScripts = detailFilterScripts;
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
