/*
 * Lists the module's start-up work as InitStep entries, each pairing a priority with a static Init
 * method. The list covers SQL setup, the ASE object Trl registrations, the SA object Trl
 * registrations, global SQL, two dashboard tiles, an exception wrapper, an SQL function
 * implementation, a debug provider and a decimal serializer. The using directives import the ASE
 * Trl namespaces. As a result, unqualified names such as DatabaseListTrl bind to ASE types, and SA
 * types with the same names are written with a Trl.SA prefix.
 */
using Quest.Toad.Loading;
using Quest.Toad.SAP.Debugger;
using Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.ResourceStats;
using Quest.Toad.SAP.Editors;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.AbstractPlan;
using Quest.Toad.SAP.Trl.ASE.Application;
using Quest.Toad.SAP.Trl.ASE.BindObject;
using Quest.Toad.SAP.Trl.ASE.Cache;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.Default;
using Quest.Toad.SAP.Trl.ASE.Device;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.SAP.Trl.ASE.EngineGroup;
using Quest.Toad.SAP.Trl.ASE.ExecutionClass;
using Quest.Toad.SAP.Trl.ASE.ForeignKey;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Group;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Java;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.SAP.Trl.ASE.MaterializedView;
using Quest.Toad.SAP.Trl.ASE.Partition;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.Profile;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.SAP.Trl.ASE.ServerConfiguration;
using Quest.Toad.SAP.Trl.ASE.ServerRole;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.Trigger;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.ASE.UserMessages;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.SAP.Trl.ASE.Alias;
using Quest.Toad.SAP.Trl.ASE.RemoteServer;
using Quest.Toad.SAP.Trl.ASE.ResourceLimit;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.Segment;
using Quest.Toad.SAP.Trl.ASE.TimeRange;
using Quest.Toad.SAP.Trl.SA.CatalogStoreIndex;
using Quest.Toad.SAP.Trl.SA.DBSpaces;
using Quest.Toad.SAP.Trl.SA.Domain;
using Quest.Toad.SAP.Trl.SA.Events;
using Quest.Toad.SAP.Trl.SA.ExternalEnvironment;
using Quest.Toad.SAP.Trl.SA.ExternalLogin;
using Quest.Toad.SAP.Trl.SA.IQStoreIndex;
using Quest.Toad.SAP.Trl.SA.JoinIndex;
using Quest.Toad.SAP.Trl.SA.LoginPolicy;
using Quest.Toad.SAP.Trl.SA.Publication;
using Quest.Toad.SAP.Trl.SA.RemoteUser;
using Quest.Toad.SAP.Trl.SA.SAIndex;
using Quest.Toad.SAP.Trl.SA.ConfigurationObject;
using Quest.Toad.SAP.Trl.SA.TextIndex;
using iAnywhere.Data.SQLAnywhere;

namespace Quest.Toad.SAP.Loading
{
	/// <summary>
	/// Holds no fields, so every instance yields the same steps.
	/// </summary>
	internal sealed class SybaseInit : IAssemblyInit
	{
		/// <summary>
		/// Each read allocates a new InitSteps, so two reads return two separate collections with
		/// the same contents.
		/// </summary>
		public InitSteps GetInitializationSteps
		{
			// Each Init is passed as a method group without parentheses, so it is wrapped as a
			// delegate here and not called. When and in what order it runs is left to whatever
			// consumes InitSteps. List position and priority are separate data. The debug provider
			// and the decimal serializer sit at the end of the list yet still carry HighPriority.
			// SybaseExceptionWrapper is the only step at Low, and SAPSqlFunctionImplementation is
			// the only step at LastInit.
			get
			{
				// Where a list Trl and its single-object Trl both exist, they are added next to
				// each other with the list first, as with DatabaseListTrl then DatabaseTrl, or
				// DBSpaceListTrl then DBSpaceTrl. A name written as Trl.SA.X resolves relative to
				// the enclosing Quest.Toad.SAP namespace. When adding an SA type whose name
				// matches an imported ASE type, qualify it this way. Otherwise it binds to the ASE
				// type, or fails to compile as ambiguous if both namespaces are imported.
				return new InitSteps ( 
					//Start sql
					new InitStep ( InitPriority.HighPriority, InitSql.Init),
					//Start ASE Trl's
					new InitStep ( InitPriority.HighPriority, DatabaseListTrl.Init),
					new InitStep ( InitPriority.HighPriority, DatabaseTrl.Init),
					new InitStep ( InitPriority.HighPriority, TableListTrl.Init),
					new InitStep ( InitPriority.HighPriority, TableTrl.Init),
					new InitStep ( InitPriority.HighPriority, ViewListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, MaterializedViewListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, IndexListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ForeignKeyListTrl.Init),
					new InitStep ( InitPriority.HighPriority, TriggerListTrl.Init),
					new InitStep ( InitPriority.HighPriority, FunctionListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, ProcedureListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ExtendedStoredProcedureListTrl.Init),
					new InitStep ( InitPriority.HighPriority, UserListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, LoginListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, ProfileListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, CacheListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, GroupListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, DeviceListTrl.Init),
					new InitStep ( InitPriority.HighPriority, RuleListTrl.Init),
					new InitStep ( InitPriority.HighPriority, RuleTrl.Init),
					new InitStep ( InitPriority.HighPriority, DefaultListTrl.Init),
					new InitStep ( InitPriority.HighPriority, SegmentListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ServerRoleListTrl.Init),
					new InitStep ( InitPriority.HighPriority, RemoteServerListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, ServerClassListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, EncryptionKeyListTrl.Init ),
					new InitStep ( InitPriority.HighPriority, UserDefinedDatatypeListTrl.Init),
					new InitStep ( InitPriority.HighPriority, AbstractPlanListTrl.Init),
					new InitStep ( InitPriority.HighPriority, AbstractPlanTab.Init),
					new InitStep ( InitPriority.HighPriority, JavaJarListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ServerConfigurationListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ExecutionClassListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ExecutionClassTrl.Init),
					new InitStep ( InitPriority.HighPriority, EngineGroupListTrl.Init),
					new InitStep ( InitPriority.HighPriority, EngineGroupTrl.Init),
					new InitStep ( InitPriority.HighPriority, ApplicationListTrl.Init),
					new InitStep ( InitPriority.HighPriority, BindObjectListTrl.Init),
					new InitStep ( InitPriority.HighPriority, DataTypeListTrl.Init),
					new InitStep ( InitPriority.HighPriority, AliasListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ColumnListTrl.Init),
					new InitStep ( InitPriority.HighPriority, UserMessagesListTrl.Init),
					new InitStep ( InitPriority.HighPriority, SchedJobsListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ScheduleListTrl.Init),
					new InitStep ( InitPriority.HighPriority, JobListTrl.Init),
					new InitStep ( InitPriority.HighPriority, JobJSTemplateListTrl.Init),
					new InitStep ( InitPriority.HighPriority, JobHistoryListTrl.Init),
					new InitStep ( InitPriority.HighPriority, PartitionListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ResourceLimitListTrl.Init),
					new InitStep ( InitPriority.HighPriority, TimeRangeListTrl.Init),

					//Start SA Trl's
					new InitStep ( InitPriority.HighPriority, Trl.SA.Database.DatabaseListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Database.DatabaseTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Table.TableListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Table.TableTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.View.ViewListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.View.ViewTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.ForeignKey.ForeignKeyListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Procedure.ProcedureListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Procedure.ProcedureTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Function.FunctionListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Function.FunctionTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Trigger.TriggerListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Trigger.TriggerTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.User.UserOrGroupListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.User.UserOrGroupTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.User.UserListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.User.UserTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Group.GroupListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Group.GroupTrl.Init),
					new InitStep ( InitPriority.HighPriority, ExternalLoginListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.RemoteServer.RemoteServerListTrl.Init),
					new InitStep ( InitPriority.HighPriority, DBSpaceListTrl.Init),
					new InitStep ( InitPriority.HighPriority, DBSpaceTrl.Init),
					new InitStep ( InitPriority.HighPriority, EventListTrl.Init),
					new InitStep ( InitPriority.HighPriority, LoginPolicyListTrl.Init),
					new InitStep ( InitPriority.HighPriority, DomainListTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.ServerConfiguration.ServerConfigurationListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ExternalEnvironmentListTrl.Init),
					new InitStep ( InitPriority.HighPriority, RemoteUserListTrl.Init),
					new InitStep ( InitPriority.HighPriority, RemoteUserTrl.Init),
					new InitStep ( InitPriority.HighPriority, PublicationListTrl.Init),
					new InitStep ( InitPriority.HighPriority, PublicationTrl.Init),
					new InitStep ( InitPriority.HighPriority, TextIndexListTrl.Init),
					new InitStep ( InitPriority.HighPriority, TextIndexTrl.Init),
					new InitStep ( InitPriority.HighPriority, JoinIndexListTrl.Init),
					new InitStep ( InitPriority.HighPriority, JoinIndexTrl.Init),
					new InitStep ( InitPriority.HighPriority, ConfigurationObjectListTrl.Init),
					new InitStep ( InitPriority.HighPriority, ConfigurationObjectTrl.Init),
					new InitStep ( InitPriority.HighPriority, IQStoreIndexListTrl.Init),
					new InitStep ( InitPriority.HighPriority, IQStoreIndexTrl.Init),
					new InitStep ( InitPriority.HighPriority, CatalogStoreIndexListTrl.Init),
					new InitStep ( InitPriority.HighPriority, CatalogStoreIndexTrl.Init),
					new InitStep ( InitPriority.HighPriority, SAInexListTrl.Init),
					new InitStep ( InitPriority.HighPriority, SAIndexTrl.Init),
					new InitStep ( InitPriority.HighPriority, Trl.SA.Schedule.ScheduleListTrl.Init),

					//Start sql
					new InitStep ( InitPriority.HighPriority, GlobalSql.Init),

					//Start ASE MDA Dashboard
					new InitStep ( InitPriority.HighPriority, ServerStateTileControl.Init),
					new InitStep ( InitPriority.HighPriority, ServerLicenseTileControl.Init),

					new InitStep(InitPriority.Low, SybaseExceptionWrapper.Init),
					new InitStep ( InitPriority.LastInit, SAPSqlFunctionImplementation.Init),

					//Start Debugger
					new InitStep ( InitPriority.HighPriority, SybaseDebugProvider.Init),

					new InitStep ( InitPriority.HighPriority, FastAseDecimalSerialize.Init)
					);
			}
		}
	}
}
