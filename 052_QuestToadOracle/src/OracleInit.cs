/*
 * Registers the Oracle assembly's start-up work by returning a list of initialization steps, each
 * pairing a priority with the static Init method of a type from the Oracle namespaces imported
 * here. OracleInit implements IAssemblyInit, and its one property builds that list whenever it is
 * read. No Init method runs in this code; each is handed over as a delegate for whoever reads the
 * property to invoke later. Every step uses InitPriority.High except those for
 * OracleExceptionWrapper and OracleProxyConnection, which use InitPriority.Low.
 */
using Quest.Toad.Loading;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Clusters;
using Quest.Toad.Oracle.Trl.Directories;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.RecycleBin;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Oracle.Trl.Procedures;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls;
using Quest.Toad.Oracle.Trl.UserDefinedTypes;
using Quest.Toad.Oracle.Proxy;
using Quest.Toad.Oracle.Trl.Tablespace;
using Quest.Toad.Oracle.Trl.MaterializedViewLogs;
using Quest.Toad.Oracle.Trl.MaterializedViews;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Oracle.Trl.DBLinks;
using Quest.Toad.Oracle.Trl.Sequences;
using Quest.Toad.Oracle.Trl.Privileges;
using Quest.Toad.Oracle.Trl.Synonyms;
using Quest.Toad.Oracle.SessionInfo;
using Quest.Toad.Oracle.SessionBrowser;
using Quest.Toad.Oracle.DBMS;

namespace Quest.Toad.Oracle
{
  /// <summary>
  /// Declared internal, so code in other assemblies cannot name this type at compile time and can
  /// only work with it as an IAssemblyInit. The class holds no fields or other state. Every
  /// instance therefore yields an equivalent step list, and creating more than one instance changes
  /// nothing here.
  /// </summary>
  internal class OracleInit : IAssemblyInit
  {
    /// <summary>
    /// Read-only property with a getter and no setter, so callers can fetch the step list but
    /// cannot replace it on this object. Despite its verb-like name it is a property, not a method,
    /// and is read without parentheses. It is the class's only member besides the implicit
    /// constructor, so the whole of this class's contribution to start-up passes through it.
    /// </summary>
    public InitSteps GetInitializationSteps
    {
      // Builds a fresh array and a fresh InitSteps object on every read, with nothing cached. Two
      // reads therefore return two distinct objects with the same contents. To add start-up work
      // for a new type, add one more InitStep entry below pointing at its static Init. A type left
      // out of this array gets no step from this list, even if it defines an Init method.
      get
      {
        // Each Init is passed as a method group, which is converted to a delegate without being
        // called, so building this array runs none of them. Each Init must match the delegate type
        // InitStep expects, or the entry will not compile. Entries are not grouped by priority:
        // the two Low entries sit in the middle of the High ones, so array position alone does not
        // reflect priority. Nothing here checks for repeats, and listing the same Init twice would
        // simply create a second step.
        return new InitSteps(
          new IInitStep[] {
            new InitStep(InitPriority.High, SelectTypeNameTrl.Init), 
            new InitStep(InitPriority.High, UserTablespaceQuotaListTrl.Init),
            new InitStep(InitPriority.High, TriggerColumnsTrl.Init),
            new InitStep(InitPriority.High, TablespaceListTrl.Init),
            new InitStep(InitPriority.High, UserObjectGrantsTrl.Init),
            new InitStep(InitPriority.High, ObjectTypesTrl.Init),
            new InitStep(InitPriority.High, SelectUserTypesTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewLogColumnsTrl.Init),
            new InitStep(InitPriority.High, IndexConstraintTrl.Init),
            new InitStep(InitPriority.High, DirectoryListTrl.Init),
            new InitStep(InitPriority.High, DBLinkListTrl.Init),
            new InitStep(InitPriority.High, VParamTrl.Init),
            new InitStep(InitPriority.Low, OracleExceptionWrapper.Init),
            new InitStep(InitPriority.High, TriggerSourceTrl.Init),
            new InitStep(InitPriority.High, TableExternalAttrTrl.Init),
            new InitStep(InitPriority.High, UserDefinedTypeUsedTrl.Init),
            new InitStep(InitPriority.High, TypeMethodParametersTrl.Init),
            new InitStep(InitPriority.High, TypeAttributesListTrl.Init),
            new InitStep(InitPriority.High, SequenceSynonymsTrl.Init),
            new InitStep(InitPriority.High, DepsUsesEngine.Init),
            new InitStep(InitPriority.High, PrivilegesGrantableByUserListTrl.Init),
            new InitStep(InitPriority.High, OracleInfoTrl.Init),
            new InitStep(InitPriority.High, ViewTrl.Init),
            new InitStep(InitPriority.High, TableListTrl.Init),
            new InitStep(InitPriority.High, UserObjectGrantsMadeTrl.Init),
            new InitStep(InitPriority.High, TypeSqlBodyTrl.Init),
            new InitStep(InitPriority.High, SelectAllTypesTrl.Init),
            new InitStep(InitPriority.High, ProcedureListTrl.Init),
            new InitStep(InitPriority.High, RecycleBinInfoTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewIncludingColumnTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewLogUsedTrl.Init),
            new InitStep(InitPriority.High, TableIndexTrl.Init),
            new InitStep(InitPriority.High, IndexPartitionColumnsTrl.Init),
            new InitStep(InitPriority.High, IndexLocalPartitionTrl.Init),
            new InitStep(InitPriority.High, IndexDetailsTrl.Init),
            new InitStep(InitPriority.High, NlsDataBaseTrl.Init),
            new InitStep(InitPriority.High, GrantedRolesTrl.Init),
            new InitStep(InitPriority.High, OracleToadConnection.Init),
            new InitStep(InitPriority.High, TableReferenceViewControl.Init),
            new InitStep(InitPriority.High, BasicViewControl.Init),
            new InitStep(InitPriority.High, TableDataSelectTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewLogListTrl.Init),
            new InitStep(InitPriority.High, ViewDependancyTrl.Init),
            new InitStep(InitPriority.High, SynonymTrl.Init),
            new InitStep(InitPriority.High, SynonymListTrl.Init),
            new InitStep(InitPriority.High, TableSynonymTrl.Init),
            new InitStep(InitPriority.High, TablespacesTrl.Init),
            new InitStep(InitPriority.High, SelectOwnerTypesTrl.Init),
            new InitStep(InitPriority.High, RecyclebinUserListTrl.Init),
            new InitStep(InitPriority.High, PackageBodySourceTrl.Init),
            new InitStep(InitPriority.High, IndexTypeListTrl.Init),
            new InitStep(InitPriority.High, DirectoryInfoTrl.Init),
            new InitStep(InitPriority.High, DirectoryExternalTablesTrl.Init),
            new InitStep(InitPriority.High, DBLinkInfoTrl.Init),
            new InitStep(InitPriority.High, SchemasWithClustersListTrl.Init),
            new InitStep(InitPriority.High, ActionManager.Init),
            new InitStep(InitPriority.High, SelectTypeNameByOwnerTrl.Init),
            new InitStep(InitPriority.High, TableQueueAttrTrl.Init),
            new InitStep(InitPriority.High, UserObjectGrantsReceivedListTrl.Init),
            new InitStep(InitPriority.High, FunctionListTrl.Init),
            new InitStep(InitPriority.High, ProceduresErrorsTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewLogFileTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewLogTableColumnsTrl.Init),
            new InitStep(InitPriority.High, SchemasWithIndexTypesListTrl.Init),
            new InitStep(InitPriority.High, ClusterListTrl.Init),
            new InitStep(InitPriority.High, SQLPerSessionList.Init),
            new InitStep(InitPriority.High, OpenSessionsListTrl.Init),
            new InitStep(InitPriority.High, DBMSOutputMonitor.Init),
            new InitStep(InitPriority.High, TableIsExternalTrl.Init),
            new InitStep(InitPriority.High, TableBytesTrl.Init),
            new InitStep(InitPriority.High, UserDefinedTypeSynonymsTrl.Init),
            new InitStep(InitPriority.High, UserDefinedTypeInfoTrl.Init),
            new InitStep(InitPriority.High, TablesReferredToTrl.Init),
            new InitStep(InitPriority.High, TablesReferredByTrl.Init),
            new InitStep(InitPriority.High, TableIsPartitionedTrl.Init),
            new InitStep(InitPriority.High, PackageSpecSourceTrl.Init),
            new InitStep(InitPriority.High, IndexStatsTrl.Init),
            new InitStep(InitPriority.High, IndexMonitoringTrl.Init),
            new InitStep(InitPriority.High, ColumnViewControl.Init),
            new InitStep(InitPriority.High, ConstraintTableNameTrl.Init),
            new InitStep(InitPriority.High, SequenceUsedByTrl.Init),
            new InitStep(InitPriority.High, UserDefinedTypesListTrl.Init),
            new InitStep(InitPriority.High, SequencesInfoTrl.Init),
            new InitStep(InitPriority.High, ProceduresArgumentsTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewListTrl.Init),
            new InitStep(InitPriority.High, RolePrivilegesTrl.Init),
            new InitStep(InitPriority.High, TablePartitionViewControl.Init),
            new InitStep(InitPriority.High, TableConstraintViewControl.Init),
            new InitStep(InitPriority.High, IndexPartitionViewControl.Init),
            new InitStep(InitPriority.High, IndexColumnViewControl.Init),
            new InitStep(InitPriority.High, UserSystemPrivilegesListTrl.Init),
            new InitStep(InitPriority.High, UserResourceGroupListTrl.Init),
            new InitStep(InitPriority.High, TriggerListTrl.Init),
            new InitStep(InitPriority.High, TableReferencesTrl.Init),
            new InitStep(InitPriority.High, AllObjectsListTrl.Init),
            new InitStep(InitPriority.High, PackageDetailsTrl.Init),
            new InitStep(InitPriority.High, GrantsListTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewLogInfoTrl.Init),
            new InitStep(InitPriority.High, IndexTrl.Init),
            new InitStep(InitPriority.High, OracleSecuritySql.Init),
            new InitStep(InitPriority.High, ViewNestedTablesColumnsTrl.Init),
            new InitStep(InitPriority.High, UserSystemPrivsTrl.Init),
            new InitStep(InitPriority.High, UserPasswordVerifyFunctionProfileListTrl.Init),
            new InitStep(InitPriority.High, TableAnalyzedTrl.Init),
            new InitStep(InitPriority.High, TableSubPartitionsListTrl.Init),
            new InitStep(InitPriority.High, TablePartitionsOverallInfoTrl.Init),
            new InitStep(InitPriority.High, TablePartitionsListTrl.Init),
            new InitStep(InitPriority.High, TableClusterColumnsTrl.Init),
            new InitStep(InitPriority.High, IndexPartitionListTrl.Init),
            new InitStep(InitPriority.High, GrantedObjectPrivsTrl.Init),
            new InitStep(InitPriority.High, TableSubPartitionViewControl.Init),
            new InitStep(InitPriority.High, IndexSubPartitionViewControl.Init),
            new InitStep(InitPriority.High, SelectViewAttributesTrl.Init),
            new InitStep(InitPriority.High, SelectUnderTrl.Init),
            new InitStep(InitPriority.High, UserRolesTrl.Init),
            new InitStep(InitPriority.High, UserDefinedTypeTrl.Init),
            new InitStep(InitPriority.High, TableSubpartitionColumnsTrl.Init),
            new InitStep(InitPriority.High, TablePartitionColumnsTrl.Init),
            new InitStep(InitPriority.High, TableForeignConstraintTrl.Init),
            new InitStep(InitPriority.High, TableColumnsInfoTrl.Init),
            new InitStep(InitPriority.High, TableStatsTrl.Init),
            new InitStep(InitPriority.High, TemporaryTablespaceListTrl.Init),
            new InitStep(InitPriority.High, TablespaceDefaults.Init),
            new InitStep(InitPriority.High, SequenceTrl.Init),
            new InitStep(InitPriority.High, SequenceListTrl.Init),
            new InitStep(InitPriority.High, RecycleBinOriginalnameTrl.Init),
            new InitStep(InitPriority.High, NlsInstanceTrl.Init),
            new InitStep(InitPriority.Low, OracleProxyConnection.Init),
            new InitStep(InitPriority.High, ParentTableRefsTrl.Init),
            new InitStep(InitPriority.High, UserObjectGrantsMadeListTrl.Init),
            new InitStep(InitPriority.High, TypeMethodsListTrl.Init),
            new InitStep(InitPriority.High, CandidateForExchangePartitionTrl.Init),
            new InitStep(InitPriority.High, ObjectsListIncludingGrantableTrl.Init),
            new InitStep(InitPriority.High, ProcedureSourceTrl.Init),
            new InitStep(InitPriority.High, NlsSessionTrl.Init),
            new InitStep(InitPriority.High, SqlTextTrl.Init),
            new InitStep(InitPriority.High, ViewErrorsTrl.Init),
            new InitStep(InitPriority.High, UserInfoTrl.Init),
            new InitStep(InitPriority.High, TableTrl.Init),
            new InitStep(InitPriority.High, TablePhysicalInfoTrl.Init),
            new InitStep(InitPriority.High, TableExternalLocationsTrl.Init),
            new InitStep(InitPriority.High, CandidateForExchangePartitionWithSPTrl.Init),
            new InitStep(InitPriority.High, FunctionSourceTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewInfoTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewIndexPhysicalInfoTrl.Init),
            new InitStep(InitPriority.High, IndexPartitionsOveralInfoTrl.Init),
            new InitStep(InitPriority.High, IndexListTrl.Init),
            new InitStep(InitPriority.High, SystemPrivilegesTrl.Init),
            new InitStep(InitPriority.High, OracleExplainSql.Init),
            new InitStep(InitPriority.High, ViewAttributesTrl.Init),
            new InitStep(InitPriority.High, PrimaryKeyRefTableTrl.Init),
            new InitStep(InitPriority.High, ObjectsListTrl.Init),
            new InitStep(InitPriority.High, SequenceGrantsTrl.Init),
            new InitStep(InitPriority.High, UserAndRoleListTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewQueryTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewNonIotTopIndexInfo.Init),
            new InitStep(InitPriority.High, MaterializedViewLogTimeTrl.Init),
            new InitStep(InitPriority.High, TableIndexDetails.Init),
            new InitStep(InitPriority.High, ViewNestedTablesListTrl.Init),
            new InitStep(InitPriority.High, TriggerErrorsTrl.Init),
            new InitStep(InitPriority.High, ProceduresSynonymsTrl.Init),
            new InitStep(InitPriority.High, ProceduresGrantsTrl.Init),
            new InitStep(InitPriority.High, IndexSubpartitionColumnsTrl.Init),
            new InitStep(InitPriority.High, IndexJoinColumnsTrl.Init),
            new InitStep(InitPriority.High, ViewUsedByTrl.Init),
            new InitStep(InitPriority.High, TableIsQueueTrl.Init),
            new InitStep(InitPriority.High, SchemaListTrl.Init),
            new InitStep(InitPriority.High, ObjectTypeTrl.Init),
            new InitStep(InitPriority.High, AllObjectsListIncludingGrantableTrl.Init),
            new InitStep(InitPriority.High, PrivilegesListTrl.Init),
            new InitStep(InitPriority.High, ViewQueryTextTrl.Init),
            new InitStep(InitPriority.High, ViewListTrl.Init),
            new InitStep(InitPriority.High, SelectTypeOwnerTrl.Init),
            new InitStep(InitPriority.High, UserSysDbaLogIdTrl.Init),
            new InitStep(InitPriority.High, TableConstraintColumnsTrl.Init),
            new InitStep(InitPriority.High, TableCommentTrl.Init),
            new InitStep(InitPriority.High, TableSubPartitionsTemplateListTrl.Init),
            new InitStep(InitPriority.High, TableOverflowPhysicalInfoTrl.Init),
            new InitStep(InitPriority.High, PackageListTrl.Init),
            new InitStep(InitPriority.High, DepsUsedByEngine.Init),
            new InitStep(InitPriority.High, MaterializedViewTrl.Init),
            new InitStep(InitPriority.High, MaterializedViewParallelDetailsTrl.Init),
            new InitStep(InitPriority.High, IndexSubpartitionListTrl.Init),
            new InitStep(InitPriority.High, IndexColumnsTrl.Init)
          }
          );
      }
    }
  }
}
