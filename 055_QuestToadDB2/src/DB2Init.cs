/*
 * Builds the collection of startup steps for this DB2 assembly from two sources: a fixed list of
 * static Init delegates, each paired with a priority, and steps found by reflection on classes in
 * the same assembly that carry DB2InitStepAttribute. The GetInitializationSteps getter fills the
 * collection from the fixed list and then appends whatever the private iterator yields, so every
 * read of the property rebuilds the list and rescans the assembly. The code here only creates
 * delegates and never calls them itself. A marked class whose named static method cannot be found
 * stops the build with an ApplicationException.
 */
using System;
using System.Reflection;

using Quest.Toad.Loading;

namespace Quest.Toad.DB2
{
    /// <summary>
    /// Implements IAssemblyInit through a single property and holds no fields, so an instance
    /// carries no state and two reads of the property produce independent collections built from
    /// scratch. Because the class is sealed, GetType() in the reflection scan always resolves to
    /// DB2Init, so the assembly searched is always the one this class is compiled into.
    /// </summary>
    sealed class DB2Init : IAssemblyInit
    {
        /// <summary>
        /// Each read creates and returns a new InitSteps instance with the explicit entries in the
        /// same order. Each read also pays for a full GetTypes scan of the assembly, so a caller
        /// that needs the steps more than once should keep the first result rather than reading the
        /// property again.
        /// </summary>
        public InitSteps GetInitializationSteps
        {
            // Work happens in a fixed order: the explicit initializer list is built first, and the
            // attribute-discovered steps are appended after it. An exception raised during the
            // scan propagates out of this getter instead of a collection being returned.
            get
            {
                // Each Init is passed as a method group, so this expression creates delegates
                // rather than calling anything. A renamed or removed Init therefore fails at
                // compile time, unlike the string-based attribute path below. Logger.Initialize
                // and DB2Serializers.Init are given High, Logger.Init and DB2ExceptionWrapper.Init
                // are given Low, and every other entry uses Normal. Entries are not grouped by
                // priority or by area, so set the priority argument deliberately when adding a
                // step instead of relying on where it sits. Logger.Initialize and Logger.Init are
                // two distinct methods at different priorities, not a duplicate.
                var steps = new InitSteps
                                {
                                    new InitStep(InitPriority.High, Logger.Initialize),
                                    new InitStep(InitPriority.Normal, Trl.Volume.VolumeListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.View.ViewPropertiesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.View.ViewListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserDistinctTypeAuthTrlZOS.Init),
                                    new InitStep(InitPriority.Normal, Trl.Table.TableDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Table.TableConstraintsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StructuredType.StructuredTypeMethodListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Package.PackageUsesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Package.PackagePropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.CollectionGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.MQTable.MQTableTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.ExtTable.ExtTableTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Nickname.NicknameTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DatabaseAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Constraint.ConstraintDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Collection.CollectionListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.SynonymPropertiesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Schema.SchemaDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Nickname.NicknamePropertiesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Nickname.NicknameColumnTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Index.IndexTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.ServerListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.ServerTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.SelectedServerTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.MQTable.MQTableDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DBPartitionGroups.DBPartitionGroupNodeTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.AuxTable.AuxTableTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Alias.AliasListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.Histogram.HistogramListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.ServiceClass.ServiceClassListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.WorkClassSet.WorkClassSetListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.Threshold.ThresholdListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.WorkActionSet.WorkActionSetListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.Workload.WorkloadListTrl.Init),
                                    new InitStep(InitPriority.Normal, DB2SecuritySql.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserSubroutineAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.TablespaceListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.TablespaceSpaceUsageZosTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.TableSpaceUsageZosTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Index.IndexSpaceUsageZosTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceDBListSQLTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineSourceTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.SequenceGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.DatabaseGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.LocationListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.AuxTable.AuxTableColListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Table.TableTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespacePartStatisticsSQLTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Table.TableIndexesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Table.TableIndexesListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutinePropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StructuredType.StructuredTypePropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StructuredType.StructuredTypeMethodTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Schema.SchemaAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.MQTable.MQTableScriptTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Index.IndexPropertiesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.TypeServerMappingListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DistinctType.DistinctTypeAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Alias.AliasTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.Histogram.HistogramTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.ServiceClass.ServiceClassTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.WorkClassSet.WorkClassSetTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.Threshold.ThresholdTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.WorkActionSet.WorkActionSetTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.WLMAdmin.Workload.WorkloadTrl.Init),
                                    new InitStep(InitPriority.High, DB2Serializers.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserSequenceAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserPackageAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.TSImplicitZOS.Init),
                                    new InitStep(InitPriority.Normal, Trl.Table.TableDatabaseTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StorageGroup.StorageGroupPropertySQLTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StorageGroup.StorageGroupDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StorageGroup.StoragePathListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.SpecialRegisters.SpecialRegistersListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Schema.SchemaPropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.PackageGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Nickname.NicknameListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Nickname.NicknameColumnOptionsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.FunctionServerMappingListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.AuxTable.AuxTableDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Alias.AliasDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.VolumeInfoZOSNoSpaceDetailTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserTablespaceAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineSourceFunctionListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.SchemaListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Plan.PlanPackagesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Plan.PlanPropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Plan.PlanDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.WrapperListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.ServerOptionsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Events.EventTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DBPartitionGroups.DBPartitionGroupPartitionTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.View.ViewTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.View.ViewDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespacePropertySQLTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StructuredType.StructuredTypeMethodParamListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Sequence.SequencePropertiesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.RemoteTableOwnerListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DistinctType.DistinctTypeDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.AuxTable.AuxTableTSListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.AuxTable.AuxTableListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Alias.AliasObjectListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Alias.AliasObjectSpecificListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserIndexAuthTrl.Init), 
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserModuleAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Synonym.SynonymTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Synonym.NonSchemaDataTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineParamTypeListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineFederatedParamTypeListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutinePLSQLParamTypeListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineParamTypeDTListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StructuredType.StructuredTypeListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.RemoteTableListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.SubroutineGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DBPartitionGroups.DBPartitionGroupPropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.TSNumPartsZOS.Init),
                                    new InitStep(InitPriority.Normal, Trl.Synonym.SynonymDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StructuredType.StructuredTypeAttributeTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Plan.PlanTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Package.PackageListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DatabaseUsesSqlTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.BufferPoolSpecificListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserBufferpoolAuthTrlZOS.Init),
                                    new InitStep(InitPriority.Normal, Trl.Trigger.TriggerTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Synonym.SynonymObjectListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineParamsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineFilteredListTrl.Init), 
                                    new InitStep(InitPriority.Normal, Trl.Schema.SchemaUserTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Plan.PlanListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Package.PackageVersionListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.BufferPool.DataShareMemberListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DatabasePropertySqlTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Constraint.ConstraintListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Collection.CollectionDependencyTrl.Init),
                                    new InitStep(InitPriority.Low, Logger.Init),
                                    new InitStep(InitPriority.Low, DB2ExceptionWrapper.Init),
                                    new InitStep(InitPriority.Normal, Trl.VolumeInfoZOSWithSpaceDetailTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.UserGroupListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserSubsystemAuthTrlZOS.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserStogroupAuthTrlZOS.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceObjectTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.TableColumns.ReferencedTypeTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Sequence.SequenceDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Plan.PlanDBRMsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Index.IndexDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Mask.MaskDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.RowPermission.RowPermissionDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.UsageList.UsageListDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Constraint.ConstraintPropertiesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.BuiltinType.BuiltinTypeListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.BufferPool.BufferPoolTablespaceTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.AuxTable.AuxTablePartListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserSchemaAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceListSQLTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceSpaceUsageTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Package.PackageAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.MQTable.MQTablePropertiesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Index.IndexTableTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Events.EventListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DBPartitionGroups.DBPartitionGroupListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DatabaseTrl.Init),
                                    new InitStep(InitPriority.Normal, DB2QuoteFunction.Init),
                                    new InitStep(InitPriority.Normal, DB2SchemaFunction.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserTableAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserMQTableAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserCGTTableAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserNicknameAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserServerAuthTrl.Init), 
                                    new InitStep(InitPriority.Normal, Trl.Trigger.TriggerDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceContainerSQLTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Synonym.SynonymListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineTableTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Sequence.SequenceListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Schema.SchemaGroupTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Package.PackageTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Package.PackageDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DatabaseUsedBySqlTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Constraint.FKConstraintTrl.Init),
                                    new InitStep(InitPriority.Normal, DB2ToadConnection.Init),
                                    new InitStep(InitPriority.Normal, Trl.VolumeCatalogListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserDatabaseAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserCollectionAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserPlanAuthTrlZOS.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceStorageSQLTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Subroutine.SubroutineAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StorageGroup.StorageGroupListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.SpecialRegisters.SpecialRegistersTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.SchemaGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.PlanGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.RoleGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.ModuleGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.WorkloadGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.ServerNicknameListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Events.EventPropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DBListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Constraint.ConstraintColumnsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.BuiltinType.BuiltinTypePropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.BufferPool.BufferPoolListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.UtilityTemplateListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespacesForIndexListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Package.CollectionPackageListTrl.Init), 
                                    new InitStep(InitPriority.Normal, Trl.Package.DeployCollectionPackageListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.TablespaceGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.MQTable.MQTableListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.ExtTable.ExtTableListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.WrapperPropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DistinctType.DistinctTypePropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Collection.CollectionTrl.Init),
                                    new InitStep(InitPriority.Normal, Debugger.DebuggerSql.Init),
                                    new InitStep(InitPriority.Normal, Trl.StructuredType.StructuredTypeDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Sequence.SequenceAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.References.ReferencesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Package.PackageSQLTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.ViewGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.DistinctTypeGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.ArrayTypeGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.WrapperOptionsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.WrapperServerListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DBPartitionGroups.DBPartitionGroupDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.BufferPool.BufferPoolPropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.BufferPool.BufferPoolDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserViewAuthTrl.Init), 
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceStatisticsSQLTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.StorageGroup.StorageGroupAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Plan.PlanSQLTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.TableGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.NicknameGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.ServerGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.UserServerMappingListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Constraint.ConstraintTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DatabaseDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.StorageGroupGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DatasetTemplate.DatasetTemplateTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.DatasetTemplate.DatasetTemplateListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceTablesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceIndexesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.LUWDatabase.DBRegistryTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.LUWDatabase.DatabaseSpaceUsageTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.LUWDatabase.DatabaseWlmStatsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.LUWDatabase.DatabaseSpaceUsageDPFTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.LUWDatabase.LUWDatabaseTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.LUWDatabaseGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.LUWDatabase.InvalidObjectsListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Tablespace.TablespaceCatalogTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Index.IndexCatalogTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.UserMappingListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.UserMappingPropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.UserMappingOptionsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.TypeMappingListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.TypeMappingPropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.FunctionMappingListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.FunctionMappingPropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.FunctionMappingOptionsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.FederatedSystem.FunctionMappingParameterOptionsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.ColumnGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserTableColumnAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserMQTableColumnAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserCGTTableColumnAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserViewColumnAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.RolePropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.RoleContextsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserRoleAuthTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.ObjectTypeTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.TransformGroupListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.CGTTable.CGTTableTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Module.ModuleTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Module.ModuleDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.LUWDatabase.DBSysInfoTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.LUWDatabase.HadrDetailTrl.Init),
                                    // Cursors
                                    new InitStep(InitPriority.Normal, Trl.CursorType.CursorTypePropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.CursorType.CursorTypeDependencyTrl.Init),
                                    // Associative Arrays
                                    new InitStep(InitPriority.Normal, Trl.AssociativeArrayType.AssociativeArrayTypeDependencyTrl.Init),
                                    // Rows
                                    new InitStep(InitPriority.Normal, Trl.RowType.RowTypeFieldTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.RowType.RowTypeFieldTypeListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.RowType.RowTypePropertyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.RowType.RowTypeDependencyTrl.Init),
                                    // Arrays
                                    new InitStep(InitPriority.Normal, Trl.ArrayType.ArrayTypeDependencyTrl.Init),
                                    // Global variables
                                    new InitStep(InitPriority.Normal, Trl.GlobalVariable.GlobalVariableListTrl.Init),
                                    // Workload grant
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserWorkloadAuthTrl.Init),
                                    // Session user grant
                                    new InitStep(InitPriority.Normal, Trl.Security.Auth.UserSessionUserAuthTrl.Init),
                                    // Backup
                                    new InitStep(InitPriority.Normal, Trl.BackupHistoryList.Init),
                                    // Optimization Profile
                                    new InitStep(InitPriority.Normal, Trl.OptimizationProfileSchemaListTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.OptimizationProfileListTrl.Init),
                                    // MVS
                                    new InitStep(InitPriority.Normal, Trl.TSPartsZOS.Init),
                                    new InitStep(InitPriority.Normal, Trl.IXPartsZOS.Init),
                                    new InitStep(InitPriority.Normal, Trl.RecoveryListZOS.Init),
                                    // LBAC
                                    new InitStep(InitPriority.Normal, Trl.LbacSystem.SecurityLabelDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.LbacSystem.SecurityPolicyDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Security.AuditPolicyDependencyTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Index.IndexObjectListTrl.Init),
                                    // Variable
                                    new InitStep(InitPriority.Normal, Trl.Security.ObjectPrivileges.VariableGrantsTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Variable.VariableDependencyTrl.Init),
                                    // Subsystem (LUW and ZOS)
                                    new InitStep(InitPriority.Normal, Trl.Subsystem.SubsystemTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.Table.TableTablespacesTrl.Init),
                                    // Jar
                                    new InitStep(InitPriority.Normal, Trl.JarObjects.JarObjectTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.JarObjects.JarObjectPropertiesTrl.Init),
                                    new InitStep(InitPriority.Normal, Trl.JarObjects.JarObjectDependencyTrl.Init),
                                };

                // The iterator is lazy, so the reflection scan and any exception it raises occur
                // only as AddRange enumerates it, not when GetClassesMarkedWithInitAttribute is
                // called. Discovered steps always follow the explicit ones, in whatever order
                // GetTypes reports types, and that order is not guaranteed to be stable. Nothing
                // checks for duplicates: a class that is both listed above and marked with
                // DB2InitStepAttribute would contribute two steps.
                steps.AddRange(GetClassesMarkedWithInitAttribute());

                // The returned collection belongs to the caller, since this class keeps no
                // reference to it. Changes the caller makes to it do not affect later reads of the
                // property.
                return steps;
            }
        }

        /// <summary>Returns classes that have the DB2InitStep attribute. </summary>
        private System.Collections.Generic.IEnumerable<IInitStep> GetClassesMarkedWithInitAttribute()
        {
            // GetTypes returns every type defined in the assembly, including nested and non-public
            // ones, so a marked private nested class is discovered too. If some type in the
            // assembly cannot be loaded, GetTypes throws ReflectionTypeLoadException instead of
            // skipping that type, and the exception escapes through AddRange and the property
            // getter. Because this is an iterator method, none of this runs when the method is
            // called; it runs as the caller enumerates.
            foreach (var type in GetType().Assembly.GetTypes())
            {
                // IsClass filters out interfaces, structs and enums. Static classes pass, since
                // reflection treats them as classes, and that matters because the method looked up
                // below must be static. Delegate types are classes too and would also pass this
                // test.
                if (!type.IsClass)
                {
                    // Any DB2InitStepAttribute on a type that is not a class is ignored without an
                    // error.
                    continue;
                }
                // Passing false for inherit means only an attribute applied directly to this type
                // counts. A subclass of a marked class is therefore not registered again, so one
                // marked base class yields one step rather than one per derived class. The call
                // returns instances of DB2InitStepAttribute and of any type derived from it.
                var attributes = type.GetCustomAttributes(typeof(DB2InitStepAttribute), false);

                // An empty array is the usual result for unmarked classes and moves the scan on to
                // the next type.
                if (attributes.Length == 0)
                {
                    continue;
                }

                // Only the first matching attribute is used; if a type carried more than one, the
                // rest would contribute no steps. The cast cannot fail because GetCustomAttributes
                // was already filtered on this attribute type. MethodName and InitPriority from
                // the attribute are the only inputs to the step built below.
                var attribute = (DB2InitStepAttribute) (attributes[0]);
                // The flags combine Static with both Public and NonPublic but leave out Instance,
                // so instance methods are never matched. Without FlattenHierarchy, a static method
                // declared only on a base class is not found either, so the method must be
                // declared on the marked class itself. The name match is case-sensitive. If
                // several static overloads share the name, GetMethod throws
                // AmbiguousMatchException, and a null MethodName makes it throw
                // ArgumentNullException; both escape the getter.
                var method    = type.GetMethod(attribute.MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

                // A null result means the class declares no static method with that exact name,
                // for example because MethodName has a typo. Since the name is a string, this is
                // caught only at runtime, here, during the scan.
                if (method == null)
                {
                    // The message carries the type's full name, which identifies the failing
                    // class, but not the method name that was looked up. Because the throw happens
                    // inside the iterator while AddRange enumerates, it aborts the whole property
                    // read.
                    throw new ApplicationException("Unable to initialize type " + type.FullName);
                }

                // Invoke gets a null target because the method is static, and null arguments, so a
                // found method that declares parameters passes this lookup and fails only when the
                // step runs, with TargetParameterCountException. Exceptions thrown by the method
                // arrive wrapped in TargetInvocationException, and its return value is discarded.
                // Example: a class Foo whose attribute has MethodName "Init" and InitPriority
                // Normal yields a step equivalent to new InitStep(InitPriority.Normal, Foo.Init)
                // in the list above, except that Foo.Init may be private.
                var step = new InitStep(attribute.InitPriority, () => method.Invoke(null, null));

                // Steps are produced one at a time as AddRange asks for them, so types are
                // examined only as far as enumeration has gone. A throw on a later type still
                // prevents the getter from returning, even though earlier steps were already
                // yielded.
                yield return step;
            }
        }
    }
}
