/*
 * Builds the top-level list of object-type folders for a DB2 connection. GetTrls picks the LUW or
 * z/OS builder from the connection type. Each builder adds one list object per object kind, gated
 * by server version and by capability checks on the connection. Schema-scoped lists are added
 * first and passed to SchemaTrl.SortSubschemaLists; server-level and security lists are added
 * afterwards in the order written.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.ArrayType;
using Quest.Toad.DB2.Trl.Sequence;
using Quest.Toad.DB2.Trl.Security;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.Trl.Subsystem;
using System;

namespace Quest.Toad.DB2.Trl {
	/// <summary>
	/// Lists the object types
	/// </summary>
	public sealed class TypeListTrl : BaseTrl, ITrlList, ITrlType {
		//<trlname name="Types" type="List">
		//<comment>
		//This represents the list of objects that can be accessed. <br/>
		//It also represents the type of objects that can appear in the database.
		//</comment>
		//<syntax>Types</syntax>
		//<trldesc>Types</trldesc>
		//<trllocation folder="dblist" key="Types" parent="true" root="true" />
		//<trlparm accepts="child" displayname="Types" name="type">
		//<doc text=""/>
		//<examples>
		//<example>List of tables</example>
		//</examples>
		//</trlparm>
		//</trlname>

		public const string NoneSchema = "/QUEST_SCHEMA_PLACE_HOLDER";
		/// <summary>
		/// Path segment used where a list has no real schema name, as in Location + "SCHEMA/" +
		/// this value; NoneSchema is the same text with a leading slash.
		/// </summary>
		public const string QUEST_SCHEMA_PLACE_HOLDER = "QUEST_SCHEMA_PLACE_HOLDER";

		#region Constructors
		/// <summary>
		/// Passes the path and connection straight to BaseTrl; the child lists are only created
		/// when GetTrls or one of the builders is called.
		/// </summary>
		public TypeListTrl(string trl, IConnection conn) : base(trl, conn) {
		}
		#endregion Constructors

		#region Public Instance Methods

		/// <summary>
		/// The comparison is exact and case-sensitive, so any type other than "DB2", including
		/// null, takes the z/OS branch.
		/// </summary>
		public TrlCollection GetTrls() {
			if(Connection.Type == "DB2") {
				return GetTrlsLUW();
			} else {
				return GetTrlszOS();
			}
		}

		/// <summary>
		/// Each call creates a new collection and new child objects. Lists built without a path
		/// argument take only the connection, while the others get Location followed by a type
		/// keyword with no separator added here.
		/// </summary>
		public TrlCollection GetTrlsLUW() {
			var collection = new TrlCollection();
			// Captured once for the major/minor test before the role list; the other version tests
			// read Connection.Version again.
			DatabaseVersion version = Connection.Version;

			collection.Add(new Table.TableListTrl(Location + "TABLE", Connection));
			collection.Add(new Alias.AliasListTrl(Location + "ALIAS", Connection));
			collection.Add(new Constraint.ConstraintListTrl(Location + "CONSTRAINT", Connection));
			collection.Add(new DistinctType.DistinctTypeListTrl(Connection));
			collection.Add(new SystemDataTypes.SysDatatypeListTrl(Location + "SYSDATATYPE", Connection));
			// The same list class serves functions and procedures; only the keyword appended to
			// Location ("FUNCTION" or "PROCEDURE") tells them apart.
			collection.Add(new Subroutine.SubroutineListTrl(Location + "FUNCTION", Connection));
			collection.Add(new Index.IndexListTrl(Connection));
			collection.Add(new MQTable.MQTableListTrl(Location + "MQTABLE", Connection));
			collection.Add(new ExtTable.ExtTableListTrl(Location + "EXTTABLE", Connection));
			collection.Add(new Package.PackageListTrl(Location + "PACKAGE", Connection));
			collection.Add(new JarObjects.JarObjectListTrl(Location + "JAROBJECT", Connection));
			collection.Add(new Subroutine.SubroutineListTrl(Location + "PROCEDURE", Connection));
			collection.Add(new SequenceListTrl(Location + "SEQUENCE", Connection));
			collection.Add(new StructuredTypeListTrl(Location + "STRUCTUREDTYPE", Connection));
			collection.Add(new Trigger.TriggerListTrl(Connection));
			collection.Add(new View.ViewListTrl(Location + "VIEW", Connection));
			collection.Add(new Transform.TransformListTrl(Connection));
			collection.Add(new IndexExtension.IndexExtensionListTrl(Connection));
			// The cast throws InvalidCastException if the connection is not a DB2ToadConnection,
			// as do the other casts in this file; nicknames are listed only on federated
			// databases.
			if(((DB2ToadConnection)Connection).IsDB2Federated()){
				collection.Add(new Nickname.NicknameListTrl(Location + "NICKNAME", Connection));
			}

			// Each version gate is cumulative, so a 9.7 server gets both the 9.5 and the 9.7
			// groups.
			if(Connection.Version >= Constants.Versions.V95) {
				collection.Add(new ArrayTypeListTrl(Connection));
				collection.Add(new Variable.VariableListTrl(Connection));
			}

			if(Connection.Version >= Constants.Versions.V97) {
				collection.Add(new AssociativeArrayType.AssociativeArrayTypeListTrl(Connection));
				collection.Add(new CursorType.CursorTypeListTrl(Connection));
				collection.Add(new RowType.RowTypeListTrl(Connection));
				collection.Add(new CGTTable.CGTTableListTrl(Location + "CGTTABLE", Connection));
				collection.Add(new Module.ModuleListTrl(Connection));
				// PL/SQL packages need both version 9.7 or later and a database in PL/SQL
				// compatibility mode.
				if(((DB2ToadConnection)Connection).DBIsPLSQLCompat()) {
					collection.Add(new PlSqlPackage.PlSqlPackageListTrl(Connection));
				}
			}
			if(Connection.Version >= Constants.Versions.V10) {
				collection.Add(new Mask.MaskListTrl(Connection));
				collection.Add(new RowPermission.RowPermissionListTrl(Connection));
				collection.Add(new UsageList.UsageListListTrl(Connection));
			}

			// This runs on the entries added so far, that is the schema-scoped lists. Everything
			// added below comes after them and keeps the order written.
			Schema.SchemaTrl.SortSubschemaLists(collection);

			collection.Add(new SchemaListTrl(Location + "SCHEMA/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));
			collection.Add(new Tablespace.TablespaceListSQLTrl(Location + "TABLESPACE", Connection));
			// The database name is encoded by TrlParser before it becomes a path segment, unlike
			// the fixed placeholder used by the schema, buffer pool and event monitor lists.
			collection.Add(new LUWDatabase.LUWDatabaseListTrl(Location + "LUWDATABASE/" + TrlParser.Encode(((DB2ToadConnection)Connection).Database), Connection));
			if(Connection.Version >= Constants.Versions.V10) {
				collection.Add(new StorageGroup.StorageGroupListTrl(Location + "STORAGEGROUP", Connection));
			}
			collection.Add(new DBPartitionGroups.DBPartitionGroupListTrl(Location + "DBPARTITIONGROUP", Connection));
			collection.Add(new BufferPool.BufferPoolListTrl(Location + "BUFFER/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));
			collection.Add(new Events.EventListTrl(Location + "EVENTMONITOR/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));

			collection.Add(new UserListTrl(Connection));
			collection.Add(new GroupListTrl(Connection));
			// True for 9.5 and later, for example 9.5 or 10.1, but false for 9.1.
			if(((version.Major > 9) || (version.Major == 9 && version.Minor >= 5)))
				collection.Add(new RoleListTrl(Connection));
			// Inside GetTrls this type test is always true, because only "DB2" reaches this
			// method; it matters only when GetTrlsLUW is called directly.
			if(Connection.Version >= Constants.Versions.V95 && Connection.Type == "DB2") {
				collection.Add(new TrustedContextListTrl(Connection));
				collection.Add(new AuditPolicyListTrl(Connection));
				collection.Add(new LbacSystem.SecurityLabelComponentListTrl(Connection));
				collection.Add(new LbacSystem.SecurityPolicyListTrl(Connection));
				collection.Add(new LbacSystem.SecurityLabelListTrl(Connection));
				collection.Add(new WLMAdmin.Histogram.HistogramListTrl(Location + "HISTOGRAM", Connection));
				collection.Add(new WLMAdmin.ServiceClass.ServiceClassListTrl(Location + "SERVICECLASS", Connection));
				collection.Add(new WLMAdmin.WorkClassSet.WorkClassSetListTrl(Location + "WORKCLASSSET", Connection));
				collection.Add(new WLMAdmin.Threshold.ThresholdListTrl(Location + "THRESHOLD", Connection));
				collection.Add(new WLMAdmin.WorkActionSet.WorkActionSetListTrl(Location + "WORKACTIONSET", Connection));
				collection.Add(new WLMAdmin.Workload.WorkloadListTrl(Location + "WORKLOAD", Connection));
			}
			// Federated servers, wrappers and mappings have no schema, so each path ends in the
			// placeholder segment.
			if(((DB2ToadConnection)Connection).IsDB2Federated()) {
				collection.Add(new FederatedSystem.ServerListTrl(Location + "SERVER/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));
				collection.Add(new FederatedSystem.WrapperListTrl(Location + "WRAPPER/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));
				collection.Add(new FederatedSystem.FunctionMappingListTrl(Location + "FUNCTIONMAPPING/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));
				collection.Add(new FederatedSystem.TypeMappingListTrl(Location + "TYPEMAPPING/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));
				collection.Add(new FederatedSystem.UserMappingListTrl(Location + "USERMAPPING/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));
			}
			
			return collection;
		}

		/// <summary>
		/// Unlike the LUW builder, this one includes auxiliary tables, dataset templates, synonyms,
		/// collections and plans, and lists packages and JAR objects after the storage-level
		/// entries.
		/// </summary>
		public TrlCollection GetTrlszOS() {
			var collection = new TrlCollection();
			collection.Add(new Table.TableListTrl(Location + "TABLE", Connection));
			collection.Add(new Alias.AliasListTrl(Location + "ALIAS", Connection));
			collection.Add(new AuxTable.AuxTableListTrl(Location + "AUXTABLE", Connection));
			collection.Add(new CGTTable.CGTTableListTrl(Location + "CGTTABLE", Connection));
			collection.Add(new Constraint.ConstraintListTrl(Location + "CONSTRAINT", Connection));
			collection.Add(new DatasetTemplate.DatasetTemplateListTrl(Location + "DATASETTEMPLATE", Connection));
			collection.Add(new DistinctType.DistinctTypeListTrl(Connection));
			collection.Add(new SystemDataTypes.SysDatatypeListTrl(Location + "SYSDATATYPE", Connection));
			// On z/OS, array types, variables and associative arrays need version 11, not the 9.5
			// and 9.7 thresholds used for LUW.
			if(Connection.Version >= Constants.Versions.V11) {
				collection.Add(new ArrayType.ArrayTypeListTrl(Connection));
				collection.Add(new Variable.VariableListTrl(Connection));
				collection.Add(new AssociativeArrayType.AssociativeArrayTypeListTrl(Connection));				
			}
			collection.Add(new Subroutine.SubroutineListTrl(Location + "FUNCTION", Connection));
			collection.Add(new Index.IndexListTrl(Connection));
			collection.Add(new MQTable.MQTableListTrl(Location + "MQTABLE", Connection));
			collection.Add(new Subroutine.SubroutineListTrl(Location + "PROCEDURE", Connection));
			collection.Add(new Sequence.SequenceListTrl(Location + "SEQUENCE", Connection));
			collection.Add(new Synonym.SynonymListTrl(Location + "SYNONYM", Connection));
			collection.Add(new Trigger.TriggerListTrl(Connection));
			collection.Add(new View.ViewListTrl(Location + "VIEW", Connection));
			if(Connection.Version >= Constants.Versions.V10) {
				collection.Add(new Mask.MaskListTrl(Connection));
				collection.Add(new RowPermission.RowPermissionListTrl(Connection));
			}
			

			// As in the LUW builder, only the entries added above are passed to the sort.
			Schema.SchemaTrl.SortSubschemaLists(collection);

			collection.Add(new SchemaListTrl(Location + "SCHEMA/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));
			collection.Add(new Tablespace.TablespaceListSQLTrl(Location + "TABLESPACE", Connection));
			collection.Add(new DBListTrl(Location + "DATABASE/" + QUEST_SCHEMA_PLACE_HOLDER, Connection)); 
			collection.Add(new StorageGroup.StorageGroupListTrl(Location + "STORAGEGROUP", Connection));
			// The subsystem path is built from the encoded database name of the connection.
			collection.Add(new SubsystemListTrl(Location + "SUBSYSTEM/" + TrlParser.Encode(((DB2ToadConnection)Connection).Database), Connection));
			collection.Add(new BufferPool.BufferPoolListTrl(Location + "BUFFER/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));

			collection.Add(new Collection.CollectionListTrl(Location + "COLLECTION/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));
			collection.Add(new Package.PackageListTrl(Location + "PACKAGE", Connection));
			collection.Add(new JarObjects.JarObjectListTrl(Location + "JAROBJECT", Connection));

			collection.Add(new Plan.PlanListTrl(Location + "PLAN/" + QUEST_SCHEMA_PLACE_HOLDER, Connection));
			collection.Add(new UserListTrl(Connection));
			// Roles, trusted contexts and clone tables need version 9.1 or later.
			if(Connection.Version >= Constants.Versions.V91) {
				collection.Add(new RoleListTrl(Connection));
				collection.Add(new TrustedContextListTrl(Connection));
				collection.Add(new CloneTable.CloneTableListTrl(Location + "CLONETABLE", Connection));
			}
			// The QMF query list is added only when the connection reports QMF as installed.
			if(((DB2ToadConnection)Connection).IsQMFInstalled()) {
				collection.Add(new QMFQueries.QMFQueryListTrl(Location + "QMFQUERY", Connection));
			}
			return collection;
		}


		#endregion Public Instance Methods

		#region Public Instance Properties

		/// <summary>
		/// Display name comes from the shared string table rather than a literal.
		/// </summary>
		public override string Name {
			get { return GlobalString.Types; }
		}

		/// <summary>
		/// Always false, since this list sits above schemas.
		/// </summary>
		public bool InSchema {
			get { return false; }
		}

		/// <summary>
		/// Null because this root list has no parent to describe.
		/// </summary>
		public string ParentDescription {
			get { return null; }
		}

		/// <summary>
		/// Null; no subfolder is given for this list.
		/// </summary>
		public string SubFolder {
			get { return null; }
		}

		#endregion Public Instance Properties
	}
}
