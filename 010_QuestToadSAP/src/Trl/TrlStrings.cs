/*
 * Builds TRL path strings that identify server-level and database-level objects for a connection,
 * choosing a string layout from the exact runtime Type of the requested TRL class.
 * CreateNewStringTrl reads the base prefix from the connection and walks a single if/else chain of
 * Type.Equals checks. It then hands the prefix and a fixed keyword to one of the private builders.
 * The builders append slash-separated slots in a fixed positional order, pass name parts through
 * TrlParser.Encode, and add extraData through SybaseTrlParser.JSONSerializeObject only when it is
 * non-null. Every builder that accepts extraData puts the JSON in the fourth slot after the
 * keyword, so the layouts line up position by position.
 */
using System;
using System.Text;
using Quest.Toad.SAP.Trl.ASE.AbstractPlan;
using Quest.Toad.SAP.Trl.ASE.Alias;
using Quest.Toad.SAP.Trl.ASE.Application;
using Quest.Toad.SAP.Trl.ASE.BindObject;
using Quest.Toad.SAP.Trl.ASE.Cache;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Constraints;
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
using Quest.Toad.SAP.Trl.ASE.RemoteServer;
using Quest.Toad.SAP.Trl.ASE.ResourceLimit;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.SAP.Trl.ASE.Segment;
using Quest.Toad.SAP.Trl.ASE.ServerConfiguration;
using Quest.Toad.SAP.Trl.ASE.ServerRole;
using Quest.Toad.SAP.Trl.ASE.TimeRange;
using Quest.Toad.SAP.Trl.ASE.Trigger;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.ASE.UserMessages;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.SAP.Trl.SA.CatalogStoreIndex;
using Quest.Toad.SAP.Trl.SA.ConfigurationObject;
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
using Quest.Toad.SAP.Trl.SA.Schedule;
using Quest.Toad.SAP.Trl.SA.ServerConfiguration;
using Quest.Toad.SAP.Trl.SA.TextIndex;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl {
	/// <summary>
	/// Holds no fields; each method builds its result only from its arguments and the connection's
	/// TypeTrlPath, so calls can be made in any order.
	/// </summary>
	public static class TrlStrings
	{
		/// <summary>
		/// Maps a TRL class type to its path string. Checks run top to bottom and the first exact
		/// Type.Equals match returns, so a subclass of a listed type matches nothing and falls
		/// through to string.Empty. Arguments are used only by the branches that need them:
		/// subObject only by sub-object and single-column branches, columnType only by the
		/// column-list branch, objectOwner only by database-object, database and column branches.
		/// </summary>
		public static string CreateNewStringTrl(Type type, string database, string objectName, string objectOwner, string subObject, string columnType, Object extraData, Toad.Db.IConnection conn)
		{
			// Every builder appends the keyword directly after this prefix with no separator, so
			// any delimiter between them must already be part of TypeTrlPath. A null conn, like a
			// null type at the first check, throws NullReferenceException before any path is
			// built.
			string trlBase = conn.TypeTrlPath;
			//Logins
			if (type.Equals(typeof(LoginListTrl)))
			{
				// List branches ask for a whole collection: the result is just prefix plus
				// keyword, for example <base>LOGIN, and every other argument is ignored.
				return CreateNonDatabaseListTrl(trlBase, "LOGIN");
			}
			else if (type.Equals(typeof(LoginTrl)))
			{
				// This branch passes the database argument into the name slot of
				// CreateNonDatabaseTrl, so the login name has to arrive through database, not
				// objectName; resource limits, profiles, time ranges, caches and the other
				// database-named branches below follow the same rule.
				return CreateNonDatabaseTrl(trlBase, "LOGIN", database, extraData);
			}
			else if (type.Equals(typeof(EngineGroupListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "ENGINEGROUPS");
			}
			else if (type.Equals(typeof(EngineGroupTrl)))
			{
				// Engine groups take their name from objectName instead; execution classes,
				// applications, bind objects and languages further down do the same.
				return CreateNonDatabaseTrl(trlBase, "ENGINEGROUPS", objectName, extraData);
			}
			else if (type.Equals(typeof(ResourceLimitListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "RESOURCELIMIT");
			}
			else if (type.Equals(typeof(ResourceLimitTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "RESOURCELIMIT", database, extraData);
			}
			else if (type.Equals(typeof(Trl.SA.ServerConfiguration.ServerConfigurationListTrl)))
			{
				// The SA and ASE server configuration classes are distinct types with distinct
				// keywords; the ASE pair is checked further down, so the two platforms produce
				// different prefixes.
				return CreateNonDatabaseListTrl(trlBase, "SERVERCONFIGRATION");
			}
			else if (type.Equals(typeof(Trl.SA.ServerConfiguration.ServerConfigurationTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "SERVERCONFIGRATION", database, extraData);
			}
			else if (type.Equals(typeof(Trl.ASE.Procedure.ExtendedStoredProcedureListTrl)))
			{
				// Extended stored procedures belong to a database, so the list form appends the
				// database slot when one is given.
				return CreateDatabaseObjectListTrl(trlBase, "EXTENDEDSTOREDPROCEDURE", database);
			}
			else if (type.Equals(typeof(Trl.ASE.Procedure.ExtendedStoredProcedureTrl)))
			{
				// Single database objects use <base>KEYWORD/<db>/<name>/<owner>/<json>; the caller
				// passes owner before name, but the builder writes name first.
				return CreateDatatbaseObjectTrl(trlBase, "EXTENDEDSTOREDPROCEDURE", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(ProfileListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "PROFILE");
			}
			else if (type.Equals(typeof(ProfileTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "PROFILE", database, extraData);
			}
			//Time Range
			else if (type.Equals(typeof(TimeRangeTrl)))
			{
				// The single and list branches for time ranges share one keyword, so both resolve
				// under the same prefix; the order of the two checks does not matter because
				// matches are exact.
				return CreateNonDatabaseTrl(trlBase, "TIEMRANGE", database, extraData);
			}
			else if (type.Equals(typeof(TimeRangeListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "TIEMRANGE");
			}
			else if (type.Equals(typeof(CacheTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "CACHE", database, extraData);
			}
			else if (type.Equals(typeof(CacheListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "CACHE");
			}
			else if (type.Equals(typeof(ASE.ServerConfiguration.ServerConfigurationTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "SERVERCONFIGURATION", database, extraData);
			}
			else if (type.Equals(typeof(ASE.ServerConfiguration.ServerConfigurationListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "SERVERCONFIGURATION");
			}
			else if (type.Equals(typeof(SA.RemoteServer.RemoteServerTrl)) || type.Equals(typeof(ASE.RemoteServer.RemoteServerTrl)))
			{
				// Both the SA and ASE remote server classes map to one keyword, so the two
				// platforms produce identical paths for identical arguments.
				return CreateNonDatabaseTrl(trlBase, "REMOTESERVER", database, extraData);
			}
			else if (type.Equals(typeof(SA.RemoteServer.RemoteServerListTrl)) || type.Equals(typeof(ASE.RemoteServer.RemoteServerListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "REMOTESERVER");
			}
			else if (type.Equals(typeof(DBSpaceTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "DBSPACE", database, extraData);
			}
			else if (type.Equals(typeof(DBSpaceListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "DBSPACE");
			}
			else if (type.Equals(typeof(EventTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "EVENT", database, extraData);
			}
			else if (type.Equals(typeof(EventListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "EVENT");
			}
			else if (type.Equals(typeof(SA.Schedule.ScheduleTrl)))
			{
				// SA schedules use the sub-object layout, while the ASE schedule class further
				// down uses the object layout with the same SCHEDULE keyword; the SA form always
				// has one extra trailing slash plus the encoded subObject.
				return CreateDatatbaseSubObjectTrl(trlBase, "SCHEDULE", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(SA.Schedule.ScheduleListTrl)))
			{
				// This list form is identical to the ASE schedule list further down, so list paths
				// alone do not tell the two platforms apart.
				return CreateDatabaseObjectListTrl(trlBase, "SCHEDULE", database);
			}
			else if (type.Equals(typeof(LoginPolicyTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "LOGINPOLICY", database, extraData);
			}
			else if (type.Equals(typeof(LoginPolicyListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "LOGINPOLICY");
			}
			else if (type.Equals(typeof(ExternalLoginTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "EXTERNALLOGIN", database, extraData);
			}
			else if (type.Equals(typeof(ExternalLoginListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "EXTERNALLOGIN");
			}
			else if (type.Equals(typeof(DomainTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "DOMAIN", database, extraData);
			}
			else if (type.Equals(typeof(DomainListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "DOMAIN");
			}
			//Index
			else if (type.Equals(typeof(SAInexListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "SAINDEX", database);
			}
			else if (type.Equals(typeof(SAIndexTrl)))
			{
				// Index-style entries use the sub-object layout: objectName fills the name slot
				// and subObject the final sixth slot.
				return CreateDatatbaseSubObjectTrl(trlBase, "SAINDEX", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(TextIndexListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "TEXTINDEX", database);
			}
			else if (type.Equals(typeof(TextIndexTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "TEXTINDEX", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(JoinIndexListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "JOININDEX", database);
			}
			else if (type.Equals(typeof(JoinIndexTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "JOININDEX", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(IQStoreIndexListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "IQSTOREINDEX", database);
			}
			else if (type.Equals(typeof(IQStoreIndexTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "IQSTOREINDEX", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(CatalogStoreIndexListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "CATALOGSTOREINDEX", database);
			}
			else if (type.Equals(typeof(CatalogStoreIndexTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "CATALOGSTOREINDEX", database, objectOwner, objectName, subObject, extraData);
			}
			//Advanced
			else if (type.Equals(typeof(ConfigurationObjectListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "CONFIGURATIONOBJECT", database);
			}
			else if (type.Equals(typeof(ConfigurationObjectTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "CONFIGURATIONOBJECT", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(ExternalEnvironmentListTrl)))
			{
				// Keywords from here on are mixed case, and no builder changes case, so
				// ExternalEnvironment, RemoteUser and Publication appear in the path exactly as
				// written.
				return CreateDatabaseObjectListTrl(trlBase, "ExternalEnvironment", database);
			}
			else if (type.Equals(typeof(ExternalEnvironmentTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "ExternalEnvironment", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(RemoteUserListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "RemoteUser", database);
			}
			else if (type.Equals(typeof(RemoteUserTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "RemoteUser", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(PublicationListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "Publication", database);
			}
			else if (type.Equals(typeof(PublicationTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "Publication", database, objectOwner, objectName, subObject, extraData);
			}
			//Remote Server
			else if (type.Equals(typeof(ServerClassTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "SERVERCLASS", database, extraData);
			}
			else if (type.Equals(typeof(ServerClassListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "SERVERCLASS");
			}
			else if (type.Equals(typeof(ServerRoleTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "SERVERROLE", database, extraData);
			}
			else if (type.Equals(typeof(ServerRoleListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "SERVERROLE");
			}
			//Database
			else if (type.Equals(typeof(Trl.ASE.Database.DatabaseTrl)) || type.Equals(typeof(Trl.SA.Database.DatabaseTrl)))
			{
				// Both database classes share CreateNewDatabaseTrl; objectName is ignored and the
				// owner goes in the slot after an empty name slot.
				return CreateNewDatabaseTrl(trlBase, database, objectOwner, extraData);
			}
			else if (type.Equals(typeof(Trl.ASE.Database.DatabaseListTrl)) || type.Equals(typeof(Trl.SA.Database.DatabaseListTrl)))
			{
				// The database list takes no database argument at all: the result is always
				// <base>DATABASE.
				return CreateNewDatabaseListTrl(trlBase);
			}
			//Devices
			else if (type.Equals(typeof(DeviceListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "DEVICE");
			}
			else if (type.Equals(typeof(DeviceTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "DEVICE", database, extraData);
			}
			//Scheduled Jobs
			else if (type.Equals(typeof(SchedJobsListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "SCHEDULEDJOB", database);
			}
			else if (type.Equals(typeof(SchedJobsTrl)))
			{
				// Scheduled jobs, ASE schedules, jobs, job templates and job history all use the
				// five-slot object layout with their own keywords.
				return CreateDatatbaseObjectTrl(trlBase, "SCHEDULEDJOB", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(ASE.ScheduledJobs.ScheduleListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "SCHEDULE", database);
			}
			else if (type.Equals(typeof(ASE.ScheduledJobs.ScheduleTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "SCHEDULE", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(JobListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "JOB", database);
			}
			else if (type.Equals(typeof(JobTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "JOB", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(JobJSTemplateListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "JOBJSTEMPLATE", database);
			}
			else if (type.Equals(typeof(JobJSTemplateTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "JOBJSTEMPLATE", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(JobHistoryListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "JOBHISTORY", database);
			}
			else if (type.Equals(typeof(JobHistoryTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "JOBHISTORY", database, objectOwner, objectName, extraData);
			}
			//Tables
			else if (type.Equals(typeof(ASE.Table.TableListTrl)) || type.Equals(typeof(SA.Table.TableListTrl)))
			{
				// Tables on both platforms share the TABLE keyword and, with the same arguments,
				// yield the same path.
				return CreateDatabaseObjectListTrl(trlBase, "TABLE", database);
			}
			else if (type.Equals(typeof(ASE.Table.TableTrl)) || type.Equals(typeof(SA.Table.TableTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "TABLE", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(IndexListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "INDEX", database);
			}
			else if (type.Equals(typeof(IndexTrl)))
			{
				// Indexes use the sub-object layout, unlike tables, views and most other objects
				// in this section.
				return CreateDatatbaseSubObjectTrl(trlBase, "INDEX", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(ASE.ForeignKey.ForeignKeyListTrl)) || type.Equals(typeof(SA.ForeignKey.ForeignKeyListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "FOREIGNKEY", database);
			}
			else if (type.Equals(typeof(ASE.ForeignKey.ForeignKeyTrl)) || type.Equals(typeof(SA.ForeignKey.ForeignKeyTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "FOREIGNKEY", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(ASE.Trigger.TriggerListTrl)) || type.Equals(typeof(SA.Trigger.TriggerListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "TRIGGER", database);
			}
			else if (type.Equals(typeof(ASE.Trigger.TriggerTrl)) || type.Equals(typeof(SA.Trigger.TriggerTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "TRIGGER", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(ASE.View.ViewListTrl)) || type.Equals(typeof(SA.View.ViewListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "VIEW", database);
			}
			else if (type.Equals(typeof(ASE.View.ViewTrl)) || type.Equals(typeof(SA.View.ViewTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "VIEW", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(MaterializedViewListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "MATERIALIZEDVIEW", database);
			}
			else if (type.Equals(typeof(MaterializedViewTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "MATERIALIZEDVIEW", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(EncryptionKeyListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "ENCRYPTIONKEY", database);
			}
			else if (type.Equals(typeof(EncryptionKeyTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "ENCRYPTIONKEY", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(JavaJarListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "JAVAJAR", database);
			}
			else if (type.Equals(typeof(JavaJarTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "JAVAJAR", database, objectOwner, objectName, extraData);
			}
			//Users & Groups
			else if (type.Equals(typeof(ASE.User.CurrentUserTrl)) || type.Equals(typeof(SA.User.CurrentUserTrl)))
			{
				// The current-user path carries only the database; owner, name and extraData are
				// ignored.
				return CreateNewCurrentUserTrl(trlBase, database);
			}
			else if (type.Equals(typeof(SA.User.UserOrGroupListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "USERORGROUP", database);
			}
			else if (type.Equals(typeof(SA.User.UserOrGroupTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "USERORGROUP", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(ASE.User.UserListTrl)) || type.Equals(typeof(SA.User.UserListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "USER", database);
			}
			else if (type.Equals(typeof(ASE.User.UserTrl)) || type.Equals(typeof(SA.User.UserTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "USER", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(SA.Group.GroupListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "GROUP", database);
			}
			else if (type.Equals(typeof(SA.Group.GroupTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "GROUP", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(ASE.Group.GroupListTrl)))
			{
				// SA and ASE groups are checked in separate branches, but both build the GROUP
				// layout, so identical arguments give identical paths.
				return CreateDatabaseObjectListTrl(trlBase, "GROUP", database);
			}
			else if (type.Equals(typeof(ASE.Group.GroupTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "GROUP", database, objectOwner, objectName, extraData);
			}

			//Procudures
			else if (type.Equals(typeof(ASE.Procedure.ProcedureListTrl)) || type.Equals(typeof(SA.Procedure.ProcedureListTrl)))
			{
				// Procedures on both platforms use the STOREDPROC keyword for list and single
				// forms.
				return CreateDatabaseObjectListTrl(trlBase, "STOREDPROC", database);
			}
			else if (type.Equals(typeof(ASE.Procedure.ProcedureTrl)) || type.Equals(typeof(SA.Procedure.ProcedureTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "STOREDPROC", database, objectOwner, objectName, extraData);
			}
			//Funtions
			else if (type.Equals(typeof(ASE.Function.FunctionListTrl)) || type.Equals(typeof(SA.Function.FunctionListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "FUNCTION", database);
			}
			else if (type.Equals(typeof(ASE.Function.FunctionTrl)) || type.Equals(typeof(SA.Function.FunctionTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "FUNCTION", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(DefaultListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "DEFAULT", database);
			}
			else if (type.Equals(typeof(DefaultTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "DEFAULT", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(SegmentListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "SEGMENT", database);
			}
			else if (type.Equals(typeof(SegmentTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "SEGMENT", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(RuleListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "RULE", database);
			}
			else if (type.Equals(typeof(RuleTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "RULE", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(UserDefinedDatatypeListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "UDDT", database);
			}
			else if (type.Equals(typeof(UserDefinedDatatypeTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "UDDT", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(ASE.Column.ColumnListTrl)) || type.Equals(typeof(SA.Column.ColumnListTrl)))
			{
				// Column lists forward columnType, which becomes the leading keyword; the short
				// overload passes null, which the builder turns into TABLE.
				return CreateNewColumnListTrl(trlBase, database, objectName, objectOwner, columnType);
			}
			else if (type.Equals(typeof(ASE.Column.ColumnTrl)) || type.Equals(typeof(SA.Column.ColumnTrl)))
			{
				// For single columns the subObject argument is the column name.
				return CreateNewColumnTrl(trlBase, database, objectName, objectOwner, subObject, extraData);
			}
			else if (type.Equals(typeof(DataTypeListTrl)))
			{
				// Data type paths reuse the DEFAULT keyword also used by the default branches
				// above; the two are told apart by the trailing DATATYPES slot in lists and by the
				// slot count in single forms.
				return CreateNewDataTypeListTrl(trlBase, database);
			}
			else if (type.Equals(typeof(DataTypeTrl)))
			{
				return CreateNewDataTypeTrl(trlBase, database, objectName, extraData);
			}
			else if (type.Equals(typeof(AbstractPlanListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "ABSTRACTPLAN", database);
			}
			else if (type.Equals(typeof(AbstractPlanTrl)))
			{
				return CreateDatatbaseSubObjectTrl(trlBase, "ABSTRACTPLAN", database, objectOwner, objectName, subObject, extraData);
			}
			else if (type.Equals(typeof(ExecutionClassListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "EXECUTIONCLASSES");
			}
			else if (type.Equals(typeof(ExecutionClassTrl)))
			{
				// Execution classes, applications and bind objects are server-level here and use
				// objectName as their name slot.
				return CreateNonDatabaseTrl(trlBase, "EXECUTIONCLASSES", objectName, extraData);
			}
			else if (type.Equals(typeof(ApplicationListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "APPLICATION");
			}
			else if (type.Equals(typeof(ApplicationTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "APPLICATION", objectName, extraData);
			}
			else if (type.Equals(typeof(BindObjectListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "BINDOBJECT");
			}
			else if (type.Equals(typeof(BindObjectTrl)))
			{
				return CreateNonDatabaseTrl(trlBase, "BINDOBJECT", objectName, extraData);
			}
			else if (type.Equals(typeof(AliasListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "ALIAS", database);
			}
			else if (type.Equals(typeof(AliasTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "ALIAS", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(UserMessagesListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "UserMessages", database);
			}
			else if (type.Equals(typeof(UserMessagesTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "UserMessages", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(LanguageListTrl)))
			{
				return CreateNonDatabaseListTrl(trlBase, "LanguageList");
			}
			else if (type.Equals(typeof(LanguageTrl)))
			{
				// Unlike the other pairs, the language list and single forms use different
				// keywords, LanguageList and Language.
				return CreateNonDatabaseTrl(trlBase, "Language", objectName, extraData);
			}
			else if (type.Equals(typeof(PartitionListTrl)))
			{
				return CreateDatabaseObjectListTrl(trlBase, "PARTITION", database);
			}
			else if (type.Equals(typeof(PartitionTrl)))
			{
				return CreateDatatbaseObjectTrl(trlBase, "PARTITION", database, objectOwner, objectName, extraData);
			}
			else if (type.Equals(typeof(ConstraintTrl)))
			{
				// Constraints have only this single-object branch and no list branch.
				return CreateDatatbaseObjectTrl(trlBase, "CONSTRAINT", database, objectOwner, objectName, extraData);
			}
			// Reached when no branch matched, including for any subclass of a listed type; callers
			// get an empty string rather than an exception, so they must test for it.
			return string.Empty;
		}

		public static string CreateNewStringTrl(Type type, string database, string objectName, string objectOwner, Object extraData, Toad.Db.IConnection conn)
		{
			// Both omitted arguments become null, so sub-object layouts end in an empty final slot
			// and column lists use TABLE.
			return CreateNewStringTrl(type, database, objectName, objectOwner, null, null, extraData, conn);
		}

		/// <summary>
		/// Layout for a named object outside any database: &lt;base&gt;&lt;type&gt;/&lt;name&gt;,
		/// followed by ///&lt;json&gt; only when extraData is set. For example, CACHE with name c
		/// and extraData present gives &lt;base&gt;CACHE/&lt;enc c&gt;///&lt;json&gt;, with two
		/// empty slots so the JSON is the fourth slot. name is encoded without a null check, unlike
		/// in the column builders.
		/// </summary>
		static string CreateNonDatabaseTrl(string baseTrl, string type, string name, Object extraData)
		{
			StringBuilder trl = new StringBuilder();
			trl.Append(baseTrl);
			trl.Append(type);
			trl.Append("/");
			trl.Append(TrlParser.Encode(name));
			// Without extraData nothing follows the name, so the path ends at the name slot with
			// no trailing slash.
			if (extraData != null)
			{
				trl.Append("///");
				trl.Append(SybaseTrlParser.JSONSerializeObject(extraData));
			}
			return trl.ToString();
		}
		/// <summary>
		/// The keyword alone identifies the collection, so nothing is encoded and no separator is
		/// added.
		/// </summary>
		static string CreateNonDatabaseListTrl(string baseTrl, string type)
		{
			StringBuilder trl = new StringBuilder();
			trl.Append(baseTrl);
			trl.Append(type);
			return trl.ToString();
		}


		/// <summary>
		/// Builds &lt;base&gt;DATABASE/&lt;db&gt;//&lt;owner&gt;, with the empty slot standing
		/// where object layouts put the name. With extraData set the result is
		/// &lt;base&gt;DATABASE/&lt;enc db&gt;//&lt;enc owner&gt;/&lt;json&gt;; without it the path
		/// ends after the owner.
		/// </summary>
		static string CreateNewDatabaseTrl(string baseTrl, string database, string owner, Object extraData)
		{
			StringBuilder trl = new StringBuilder();
			trl.Append(baseTrl);
			trl.Append("DATABASE");
			trl.Append("/");
			trl.Append(TrlParser.Encode(database));
			trl.Append("//");
			trl.Append(TrlParser.Encode(owner));
			if (extraData != null)
			{
				// One separator is enough here because the owner already fills the third slot,
				// which leaves the JSON in the fourth.
				trl.Append("/").Append(SybaseTrlParser.JSONSerializeObject(extraData));
			}
			return trl.ToString();
		}

		static string CreateNewDatabaseListTrl(string baseTrl)
		{
			StringBuilder trl = new StringBuilder();
			trl.Append(baseTrl);
			trl.Append("DATABASE");
			return trl.ToString();
		}


		/// <summary>
		/// Lists objects inside one database: &lt;base&gt;&lt;type&gt;/&lt;db&gt;. A null or empty
		/// database drops both the separator and the slot, giving &lt;base&gt;&lt;type&gt;.
		/// </summary>
		static string CreateDatabaseObjectListTrl(string baseTrl, string type, string database)
		{
			StringBuilder trl = new StringBuilder();
			trl.Append(baseTrl);
			trl.Append(type);
			if (!String.IsNullOrEmpty(database))
			{
				trl.Append("/");
				trl.Append(TrlParser.Encode(database));
			}
			return trl.ToString();
		}

		/// <summary>
		/// Layout &lt;base&gt;&lt;type&gt;/&lt;db&gt;/&lt;name&gt;/&lt;owner&gt;/&lt;json&gt;.
		/// Separators are written unconditionally, so empty parts leave empty slots and the slot
		/// count stays fixed. For example, with a null owner and null extraData the result is
		/// &lt;base&gt;TABLE/&lt;db&gt;/&lt;name&gt;//. database and name are encoded with no null
		/// check.
		/// </summary>
		static string CreateDatatbaseObjectTrl(string baseTrl, string type, string database, string owner, string name, Object extraData)
		{
			StringBuilder trl = new StringBuilder();
			trl.Append(baseTrl);
			trl.Append(type);
			trl.Append("/");
			trl.Append(TrlParser.Encode(database));
			trl.Append("/");
			trl.Append(TrlParser.Encode(name));
			trl.Append("/");
			if (!String.IsNullOrEmpty(owner))
			{
				trl.Append(TrlParser.Encode(owner));
			}
			// This separator is written even when the owner is empty, so the JSON always follows
			// the fourth slash after the keyword.
			trl.Append("/");
			if (extraData != null)
			{
				trl.Append(SybaseTrlParser.JSONSerializeObject(extraData));
			}
			return trl.ToString();
		}

		/// <summary>
		/// Uses the same five slots as CreateDatatbaseObjectTrl plus a sixth for the sub-object.
		/// For example, owner o, no extraData and sub-object s give
		/// &lt;base&gt;&lt;type&gt;/&lt;db&gt;/&lt;name&gt;/&lt;o&gt;//&lt;s&gt;; with a null
		/// subObject the path ends in a bare slash.
		/// </summary>
		static string CreateDatatbaseSubObjectTrl(string baseTrl, string type, string database, string owner, string name, string subObject, Object extraData)
		{
			StringBuilder trl = new StringBuilder();
			trl.Append(baseTrl);
			trl.Append(type);
			trl.Append("/");
			trl.Append(TrlParser.Encode(database));
			trl.Append("/");
			trl.Append(TrlParser.Encode(name));
			trl.Append("/");
			if (!String.IsNullOrEmpty(owner))
			{
				trl.Append(TrlParser.Encode(owner));
			}
			trl.Append("/");
			if (extraData != null)
			{
				trl.Append(SybaseTrlParser.JSONSerializeObject(extraData));
			}
			// Written even when extraData is null, which leaves an empty JSON slot between the
			// owner and the sub-object.
			trl.Append("/");
			if (!String.IsNullOrEmpty(subObject))
			{
				trl.Append(TrlParser.Encode(subObject));
			}
			return trl.ToString();
		}


		/// <summary>
		/// Yields &lt;base&gt;CURRENTUSER/&lt;db&gt;. The database is encoded without an emptiness
		/// check, so unlike the list builders the separator is always present.
		/// </summary>
		static string CreateNewCurrentUserTrl(string baseTrl, string database)
		{
			StringBuilder trl = new StringBuilder();
			trl.Append(baseTrl);
			trl.Append("CURRENTUSER");
			trl.Append("/");
			trl.Append(TrlParser.Encode(database));
			return trl.ToString();
		}

		/// <summary>
		/// Builds a column list for a table-like object, with schema filling the database slot.
		/// Null arguments become empty strings, or TABLE for columnType, before use, so Encode
		/// never receives null here and every slot is still written.
		/// </summary>
		static string CreateNewColumnListTrl(string trlBase, string schema, string tableName, string owner, string columnType)
		{
			if (trlBase == null)
			{
				trlBase = string.Empty;
			}
			if (schema == null)
			{
				schema = string.Empty;
			}
			if (tableName == null)
			{
				tableName = string.Empty;
			}
			if (owner == null)
			{
				owner = string.Empty;
			}
			if (columnType == null)
			{
				// Only null selects TABLE; any other value, including an empty string, is used as
				// the keyword as given.
				columnType = "TABLE";
			}
			StringBuilder trl = new StringBuilder();
			trl.Append(trlBase);
			trl.Append(columnType);
			trl.Append("/");
			trl.Append(TrlParser.Encode(schema));
			trl.Append("/");
			trl.Append(TrlParser.Encode(tableName));
			trl.Append("/");
			trl.Append(TrlParser.Encode(owner));
			// The doubled slash leaves the JSON slot empty, so COLUMNS lands in the sub-object
			// position: <base>TABLE/<schema>/<table>/<owner>//COLUMNS.
			trl.Append("//COLUMNS");
			return trl.ToString();
		}

		/// <summary>
		/// Builds a single-column path in the sub-object layout with COLUMN as the keyword, for
		/// example
		/// &lt;base&gt;COLUMN/&lt;schema&gt;/&lt;table&gt;/&lt;owner&gt;/&lt;json&gt;/&lt;column&gt;.
		/// Nulls are first replaced with empty strings, so a missing column name still yields an
		/// empty final slot after the slash.
		/// </summary>
		static string CreateNewColumnTrl(string trlBase, string schema, string tableName, string owner, string columnName, Object extraData)
		{
			if (trlBase == null)
			{
				trlBase = string.Empty;
			}
			if (schema == null)
			{
				schema = string.Empty;
			}
			if (tableName == null)
			{
				tableName = string.Empty;
			}
			if (owner == null)
			{
				owner = string.Empty;
			}
			if (columnName == null)
			{
				columnName = string.Empty;
			}
			StringBuilder trl = new StringBuilder();
			trl.Append(trlBase);
			trl.Append("COLUMN");
			trl.Append("/");
			trl.Append(TrlParser.Encode(schema));
			trl.Append("/");
			trl.Append(TrlParser.Encode(tableName));
			trl.Append("/");
			trl.Append(TrlParser.Encode(owner));
			trl.Append("/");
			if (extraData != null)
			{
				trl.Append(SybaseTrlParser.JSONSerializeObject(extraData));
			}
			// Always written, so the column name keeps the sixth slot whether or not JSON is
			// present.
			trl.Append("/");
			trl.Append(TrlParser.Encode(columnName));
			return trl.ToString();
		}

		/// <summary>
		/// Uses the DEFAULT keyword with a DATATYPES tail:
		/// &lt;base&gt;DEFAULT/&lt;db&gt;/DATATYPES, or &lt;base&gt;DEFAULT/DATATYPES when database
		/// is null or empty.
		/// </summary>
		static string CreateNewDataTypeListTrl(string baseTrl, string database)
		{
			StringBuilder trl = new StringBuilder();
			trl.Append(baseTrl);
			trl.Append("DEFAULT");
			if (!String.IsNullOrEmpty(database))
			{
				trl.Append("/");
				trl.Append(TrlParser.Encode(database));
			}
			trl.Append("/DATATYPES");
			return trl.ToString();
		}

		/// <summary>
		/// Puts the datatype in the name slot: &lt;base&gt;DEFAULT/&lt;db&gt;/&lt;datatype&gt;.
		/// database is encoded without the emptiness check used by the list form.
		/// </summary>
		static string CreateNewDataTypeTrl(string baseTrl, string database, string datatype, Object extraData)
		{
			StringBuilder trl = new StringBuilder();
			trl.Append(baseTrl);
			trl.Append("DEFAULT");
			trl.Append("/");
			trl.Append(TrlParser.Encode(database));
			trl.Append("/");
			trl.Append(TrlParser.Encode(datatype));
			if(extraData!=null)
			{
				// The doubled slash leaves an empty owner slot, so the JSON sits in the same
				// fourth slot as in the object layouts, for example
				// <base>DEFAULT/<db>/<datatype>//<json>.
				trl.Append("//");
				trl.Append(SybaseTrlParser.JSONSerializeObject(extraData));
			}
			return trl.ToString();
		}
	}
}
