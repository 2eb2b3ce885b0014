/*
 * Provides the filter panel logic for DB2 schema migration. Init builds the filter columns, with
 * more columns for z/OS than for UDB, and fills their pick lists from the first server's
 * connection. LoadFromProject and SaveToProject carry the filter settings through a
 * SerializationInfo, tagged with a version number. GetCheckedIDsListSource turns the filter
 * processor's preview into the source node IDs that are checked for migration. The processor field
 * is not serialized and is created only in Init, so Init must run before any member that reaches
 * the processor: the query lists, the preview, CompileFilterProcessor and GetCheckedIDsListSource.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace DorleRia.Schema.DB2.DBModel
{
	public partial class CNS2FilterComponent : CNS2FilterComponentBase, IFilterComponent
	{
		/// <summary>
		/// Set only by ApplyCriteria. Because it is NonSerialized, it is not part of the project
		/// stream.
		/// </summary>
		[NonSerialized]
		private Dictionary<NodeId, string> _names;

		/// <summary>
		/// Read only from projects stored before version 3. LoadFromProject turns it into
		/// m_indDependenciesKind, and SaveToProject never writes it back.
		/// </summary>
		[NonSerialized]
		private bool m_bIncludeDependencies;

		/// <summary>
		/// SaveToProject always writes this version. LoadFromProject reads the dependency, migrate
		/// and multiple fields only when the stored version is at least this value.
		/// </summary>
		private const short CURRENT_FILTER_VERSION = 3;

		/// <summary>
		/// After deserialization this field is null until Init runs, and every Init call replaces
		/// it with a new processor, dropping the state of the previous one.
		/// </summary>
		[NonSerialized]
		private FilterProcessor m_oFilterProcessor;   //this field will be initialized at Init method
		
		/// <summary>
		/// Field names passed to the filter column constructors in Init. The last three columns
		/// added there (storage group, database and TS-from-database) are created only for z/OS.
		/// </summary>
		private const string FIELD_CREATION_TIME = "CreationTime";
		private const string FIELD_SCHEMA_NAME = "SchemaName";
		private const string FIELD_TSFROMDBSET_NAME = "TSFROMDatabase";
		private const string FIELD_DBSET_NAME = "Database";
		private const string FIELD_OBJECT_NAME = "ObjectName";
		private const string FIELD_OBJECT_TYPE = "ObjectType";
		private const string FIELD_SPACE_NAME = "Tablespace";
		private const string FIELD_STGR_NAME = "StorageGroup";
		
		
		/// <summary>
		/// Select all Queries (they will be presented in filter panel)
		/// </summary>
		public void  SelectAllQueries()
		{
			// Both lists are walked whatever the database type. They come from the processor, so
			// Init must have been called first.
			foreach (IQuerieDetails query in  ListDetailsUDB)
			{
				query.Active = true;
			}
			foreach (IQuerieDetails query in ListDetailsZOS)
			{
				query.Active = true;
			}
		}

		public static CNS2FilterComponent LoadFromProject(object obj, SerializationInfo info)
		{
			CNS2FilterComponent PL = (CNS2FilterComponent)obj;

			// Read as a plain object because projects can hold either a boolean or a
			// MigrateStatiscticType value under this key.
			object includeStatistics = info.GetValue("m_bIncludeStatistic", typeof(object));

			// Older projects store a boolean value, convert it in that case
			if (includeStatistics is MigrateStatiscticType)
			{
				// The stored version is read only in this branch. Boolean-era projects get version
				// 2 below instead, so they always take the pre-version-3 path further down.
				PL.m_bIncludeStatistic = (MigrateStatiscticType)includeStatistics;
				// Read persisted version
				PL.m_nVersion = info.GetInt16("m_nVersion");
			}
			else
			{
				PL.m_bIncludeStatistic = ((bool)includeStatistics) ? MigrateStatiscticType.IncludeStatistic : MigrateStatiscticType.NotIncludeStatistic;
				// We should convert filter, so set it
				PL.m_nVersion = 2;
			}

			// The column list is reset to empty here; Init rebuilds its contents.
			PL.m_sFilterString = info.GetString("m_sFilterString");
			PL.m_SelectedItems = (List<NodeId>)info.GetValue("m_SelectedItems", typeof(List<NodeId>));
			PL.m_icollFilterColumns = new List<IFilterColumn>();
			// For example, stored version 3 reads the dependency kind, migrate data, migrate
			// structure and multiple flags. Version 2 reads only the old dependencies boolean, and
			// the other fields keep whatever values they had before loading.
			if (PL.m_nVersion >= CURRENT_FILTER_VERSION)
			{
				PL.m_indDependenciesKind = (ReferencesKindInd)info.GetValue("m_indDependenciesKind", typeof(ReferencesKindInd));
				PL.m_bMigrateData = info.GetBoolean("m_bMigrateData");
				PL.m_bMigrateStructure = info.GetBoolean("m_bMigrateStructure");
				//VERSION 3, int the previous versions no multiple filter
				PL.m_Multiple = info.GetBoolean("m_Multiple");
			}
			else
			{
				PL.m_bIncludeDependencies = info.GetBoolean("m_bIncludeDependencies");
				// Maps the old boolean onto the newer kind: true becomes DependenciesOnly and
				// false becomes ConstraintsOnly.
				PL.m_indDependenciesKind = PL.m_bIncludeDependencies ? ReferencesKindInd.DependenciesOnly : ReferencesKindInd.ConstraintsOnly;
			}
			return PL;
		}

		/// <summary>
		/// Writes the filter the way LoadFromProject reads it (current version).
		/// </summary>
		public static void SaveToProject(object obj, SerializationInfo info)
		{
			CNS2FilterComponent PL = (CNS2FilterComponent)obj;
			// Written with type object so that LoadFromProject can read it back as object and test
			// its runtime type.
			info.AddValue("m_bIncludeStatistic", PL.m_bIncludeStatistic, typeof(object));
			// Always stamps the current version, so a reload takes the version-3 branch of
			// LoadFromProject.
			info.AddValue("m_nVersion", (short)CURRENT_FILTER_VERSION);
			info.AddValue("m_sFilterString", PL.m_sFilterString);
			info.AddValue("m_SelectedItems", PL.m_SelectedItems, typeof(List<NodeId>));
			info.AddValue("m_indDependenciesKind", PL.m_indDependenciesKind, typeof(ReferencesKindInd));
			info.AddValue("m_bMigrateData", PL.m_bMigrateData);
			info.AddValue("m_bMigrateStructure", PL.m_bMigrateStructure);
			info.AddValue("m_Multiple", PL.m_Multiple);
		}

		/// <summary>
		/// Calls the parameterless Init first, which creates a fresh processor, and then copies
		/// this filter's settings onto it. The selected map is built from the full preview list and
		/// keyed by each entry's KeyObject. Every entry must be a FilterNodeInfo for the cast to
		/// succeed, and ToDictionary throws if two entries share a key.
		/// </summary>
		public void Init(List<NodeId> m_ilistIDsSelected,
			IList<INodeMigrationInfo> m_ilistIDsFullPreview)
		{
			Init();
			m_oFilterProcessor.RefreshFilterString();
			m_oFilterProcessor.m_indDependenciesKind = m_indDependenciesKind;
			m_oFilterProcessor.m_bMigrateData = m_bMigrateData;

			m_oFilterProcessor.m_ilistIDsSelected = m_ilistIDsFullPreview.ToDictionary(x => ((FilterNodeInfo)x).KeyObject);
			m_oFilterProcessor.m_ilistIDsFullPreview = m_ilistIDsFullPreview;
			// The full map and the selected map refer to the same dictionary object.
			m_oFilterProcessor.m_ilistIDsFull = m_oFilterProcessor.m_ilistIDsSelected;
		}

		public void Init()
		{
			// The column list is cleared before it is rebuilt, so calling Init more than once does
			// not duplicate columns.
			m_oFilterProcessor = new FilterProcessor(this);
			if (m_icollFilterColumns == null)
				m_icollFilterColumns = new List<IFilterColumn>();
			m_icollFilterColumns.Clear();

			// The database type decides whether the z/OS-only columns are added. UDB ends with
			// five columns and z/OS with eight.
			DBInd dbInd = m_iRootMngr.DBType;

			//schema
			m_icollFilterColumns.Add(new FilterColumnSchema(FIELD_SCHEMA_NAME, GetCollectionByObject));

			//CreationTime
			m_icollFilterColumns.Add(new FilterColumnCrDate(FIELD_CREATION_TIME));

			//ObjectName
			m_icollFilterColumns.Add(new FilterColumnObjName(FIELD_OBJECT_NAME));

			//ObjectType
			m_icollFilterColumns.Add(new FilterColumnSQLObject(FIELD_OBJECT_TYPE, GetSQLObjectList()));

			//Tablespace
			m_icollFilterColumns.Add(new FilterColumnTablespace(FIELD_SPACE_NAME, GetCollectionByObject));

			//StorageGroup
			if (dbInd == DBInd.ZOS)
			{
				// These three columns, like the schema and tablespace columns, get their pick
				// lists through GetCollectionByObject.
				m_icollFilterColumns.Add(new FilterColumnStGroup(FIELD_STGR_NAME, GetCollectionByObject));
				m_icollFilterColumns.Add(new FilterColumnDbSet(FIELD_DBSET_NAME, GetCollectionByObject));
				m_icollFilterColumns.Add(new FilterColumnTSFromDbSet(FIELD_TSFROMDBSET_NAME, GetCollectionByObject));
			}
		}

		/// <summary>
		/// Callback handed to the filter columns. Object types other than the four handled here get
		/// an empty array.
		/// </summary>
		public string[] GetCollectionByObject(object sender, SQLObject SQLObjectInd)
		{
			switch (SQLObjectInd)
			{
				case SQLObject.STOGROUP:
					return GetStorageGroupList();
				case SQLObject.SCHEMA:
					return GetSchemasList();
				case SQLObject.DBSET:
					return GetDbsList();
				case SQLObject.TABLESPACE:
					return GetTablespacesList();
				default:
					return new string[0]; // none
			}
		}
		
		public string[] GetSchemasList()
		{
			// The schema list comes directly from the first server's connection, without sorting.
			return m_iRootMngr.ServerFirst.Connection.GetSchemasList();
		}

		public string[] GetDbsList()
		{
			// Names are used as SortedList keys, so the result comes out sorted. For example, B
			// and A are returned as A, B. A repeated name makes SortedList.Add throw.
			IList<NodeId> databaseIds = m_iRootMngr.ServerFirst.Connection.GetListIDs(SQLObject.DBSET);
			SortedList oSL = new SortedList();
			for (int i = 0; i < databaseIds.Count; i++)
			{
				oSL.Add(databaseIds[i].Name, databaseIds[i].Name);
			}
			// The array is sized from the ID count and filled in key order through GetByIndex.
			String[] tmp = new String[databaseIds.Count];
			for (int i = 0; i < databaseIds.Count; i++)
			{
				tmp[i] = oSL.GetByIndex(i) as String;
			}
			return tmp;
		}

		public string[] GetTablespacesList()
		{
			// Names are built by GetNames, so each tablespace that has a parent is prefixed with
			// the parent's name.
			return GetNames(m_iRootMngr.ServerFirst.Connection.GetListIDs(SQLObject.TABLESPACE));
		}

		public string[] GetStorageGroupList()
		{
			return GetNames(m_iRootMngr.ServerFirst.Connection.GetListIDs(SQLObject.STOGROUP));
		}
		
		public string[] GetSQLObjectList()
		{
			// The SortedList is keyed by enum name and holds localized resource text as values.
			// The returned array therefore lists the localized texts ordered by enum name, not the
			// enum names themselves.
			DBInd dbInd = m_iRootMngr.DBType;
			var objectTypeTexts = new SortedList();
			switch (dbInd)
			{
				case DBInd.UDB:
					objectTypeTexts.Add(SQLObject.TABLE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.TABLE.ToString()));
					objectTypeTexts.Add(SQLObject.VIEW.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.VIEW.ToString()));
					objectTypeTexts.Add(SQLObject.EVENTMONITOR.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.EVENTMONITOR.ToString()));
					objectTypeTexts.Add(SQLObject.TRIGGER.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.TRIGGER.ToString()));
					objectTypeTexts.Add(SQLObject.SEQUENCE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.SEQUENCE.ToString()));
					objectTypeTexts.Add(SQLObject.ALIAS.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.ALIAS.ToString()));
					objectTypeTexts.Add(SQLObject.INDEX.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.INDEX.ToString()));
					objectTypeTexts.Add(SQLObject.PACKAGE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.PACKAGE.ToString()));
					objectTypeTexts.Add(SQLObject.PROCEDURE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.PROCEDURE.ToString()));
					objectTypeTexts.Add(SQLObject.USERTYPE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.USERTYPE.ToString()));
					objectTypeTexts.Add(SQLObject.XSROBJECT.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.XSROBJECT.ToString()));
					objectTypeTexts.Add(SQLObject.METHOD.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.METHOD.ToString()));
					objectTypeTexts.Add(SQLObject.FUNCTION.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.FUNCTION.ToString()));
					objectTypeTexts.Add(SQLObject.PARTITIONGROUP.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.PARTITIONGROUP.ToString()));
					objectTypeTexts.Add(SQLObject.TABLESPACE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.TABLESPACE.ToString()));
					objectTypeTexts.Add(SQLObject.BUFFERPOOL.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.BUFFERPOOL.ToString()));
					objectTypeTexts.Add(SQLObject.WRAPPER.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.WRAPPER.ToString()));
					objectTypeTexts.Add(SQLObject.NICKNAME.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.NICKNAME.ToString()));
					objectTypeTexts.Add(SQLObject.SERVER.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.SERVER.ToString()));
					objectTypeTexts.Add(SQLObject.TYPEMAPPING.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.TYPEMAPPING.ToString()));
					objectTypeTexts.Add(SQLObject.USERMAPPING.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.USERMAPPING.ToString()));
					objectTypeTexts.Add(SQLObject.FUNCMAPPING.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.FUNCMAPPING.ToString()));

					// UDB starts with 22 types. A first server at version 9 or later adds three
					// security types, and version 9.5 or later adds eleven workload, role and
					// other types. With no first server, none of these version-gated types are
					// added.
					if (m_iRootMngr.ServerFirst != null && (CNSVersion)m_iRootMngr.ServerFirst.Connection.ServerVersion >= new CNSVersion(9))
					{
						objectTypeTexts.Add(SQLObject.SECURITYPOLICY.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.SECURITYPOLICY.ToString()));
						objectTypeTexts.Add(SQLObject.SECURITYLABEL.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.SECURITYLABEL.ToString()));
						objectTypeTexts.Add(SQLObject.SECURITYLABELCOMPONENT.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.SECURITYLABELCOMPONENT.ToString()));
					}
					if (m_iRootMngr.ServerFirst != null && (CNSVersion)m_iRootMngr.ServerFirst.Connection.ServerVersion >= new CNSVersion(9, 5))
					{
						objectTypeTexts.Add(SQLObject.WORKLOAD.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.WORKLOAD.ToString()));
						objectTypeTexts.Add(SQLObject.ROLE.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.ROLE.ToString()));
						objectTypeTexts.Add(SQLObject.WORKCLASSSET.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.WORKCLASSSET.ToString()));
						objectTypeTexts.Add(SQLObject.WORKACTIONSET.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.WORKACTIONSET.ToString()));
						objectTypeTexts.Add(SQLObject.HISTOGRAMTEMPLATE.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.HISTOGRAMTEMPLATE.ToString()));
						objectTypeTexts.Add(SQLObject.TRUSTEDCONTEXT.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.TRUSTEDCONTEXT.ToString()));
						objectTypeTexts.Add(SQLObject.VARIABLE.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.VARIABLE.ToString()));
						objectTypeTexts.Add(SQLObject.MODULE.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.MODULE.ToString()));
						objectTypeTexts.Add(SQLObject.AUDITPOLICY.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.AUDITPOLICY.ToString()));
						objectTypeTexts.Add(SQLObject.THRESHOLD.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.THRESHOLD.ToString()));
						objectTypeTexts.Add(SQLObject.SERVICECLASS.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.SERVICECLASS.ToString()));
					}
					break;

				// z/OS starts with 14 types, including PLAN, SYNONYM and AUXTABLE, which the UDB
				// list lacks.
				case DBInd.ZOS:
					objectTypeTexts.Add(SQLObject.TABLE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.TABLE.ToString()));
					objectTypeTexts.Add(SQLObject.VIEW.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.VIEW.ToString()));
					objectTypeTexts.Add(SQLObject.TRIGGER.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.TRIGGER.ToString()));
					objectTypeTexts.Add(SQLObject.SEQUENCE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.SEQUENCE.ToString()));
					objectTypeTexts.Add(SQLObject.ALIAS.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.ALIAS.ToString()));
					objectTypeTexts.Add(SQLObject.INDEX.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.INDEX.ToString()));
					objectTypeTexts.Add(SQLObject.PACKAGE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.PACKAGE.ToString()));
					objectTypeTexts.Add(SQLObject.USERTYPE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.USERTYPE.ToString()));
					objectTypeTexts.Add(SQLObject.PROCEDURE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.PROCEDURE.ToString()));
					objectTypeTexts.Add(SQLObject.PLAN.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.PLAN.ToString()));
					objectTypeTexts.Add(SQLObject.TABLESPACE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.TABLESPACE.ToString()));
					objectTypeTexts.Add(SQLObject.SYNONYM.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.SYNONYM.ToString()));
					objectTypeTexts.Add(SQLObject.FUNCTION.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.FUNCTION.ToString()));
					objectTypeTexts.Add(SQLObject.AUXTABLE.ToString(),
						PLHelper.GetResString("SQLObject_" + SQLObject.AUXTABLE.ToString()));
					// ROLE is added from version 9 and VARIABLE from version 11, each only when a
					// first server exists.
					if (m_iRootMngr.ServerFirst != null && (CNSVersion)m_iRootMngr.ServerFirst.Connection.ServerVersion >= new CNSVersion(9))
					{
						objectTypeTexts.Add(SQLObject.ROLE.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.ROLE.ToString()));
					}
					if (m_iRootMngr.ServerFirst != null && (CNSVersion)m_iRootMngr.ServerFirst.Connection.ServerVersion >= new CNSVersion(11))
					{
						objectTypeTexts.Add(SQLObject.VARIABLE.ToString(),
							PLHelper.GetResString("SQLObject_" + SQLObject.VARIABLE.ToString()));
					}

					break;
			}
			// Any other database type leaves the sorted list empty, so an empty array is returned.
			String[] tmp = new String[objectTypeTexts.Count];
			for (int i = 0; i <= objectTypeTexts.Count - 1; i++)
			{
				tmp[i] = (string)objectTypeTexts.GetByIndex(i);
			}
			return tmp;
		}

		/// <summary>
		/// Keeps the input order. A tablespace with a parent becomes "Parent.Name"; for example,
		/// database DB1 and tablespace TS1 give "DB1.TS1". All other nodes keep their bare name.
		/// </summary>
		private static string[] GetNames(IList<NodeId> nodeIds)
		{
			string[] names = new string[nodeIds.Count];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = nodeIds[i].Type == SQLObject.TABLESPACE && nodeIds[i].Parent != null ?
					nodeIds[i].Parent.Name + "." + nodeIds[i].Name : nodeIds[i].Name;		// Tablespace name should be "Dbname.Tbspname.
			}
			return names;
		}
		
		public IList<INodeMigrationInfo> GetIDsListPreview()
		{
			// Each call asks the processor to assemble the preview again.
			return m_oFilterProcessor.AssembleIDsPreview();
		}

		public IList ListDetailsUDB
		{
			get { return m_oFilterProcessor.GetObjectListUDB; }
		}
		
		public IList ListDetailsZOS
		{
			get { return m_oFilterProcessor.GetObjectListZOS; }
		}

		/// <summary>
		/// Collects every preview entry that has structure, data or statistics migration set.
		/// Tables, and on servers with major version 9 or later also indexes, are kept aside as
		/// well. In extended mode, the tablespace of each kept object is appended if it is not
		/// already in the list, so each tablespace appears at most once.
		/// </summary>
		public override List<NodeId> GetCheckedIDsListSource(bool extendedMode)
		{
			List<NodeId> checkedIds = new List<NodeId>();
			List<NodeId> onlySelectedIds = new List<NodeId>();

			bool IsVersion9_0 = m_iRootMngr.ServerFirst.Connection.ServerVersion.Major >= 9;

			foreach (FilterNodeInfo item in m_oFilterProcessor.AssembleIDsPreview())
			{
				if (item.MigrateStructure || item.MigrateData || item.MigrateStatistics)
				{
					NodeId id = item.KeyObject;
					checkedIds.Add(id);

					// && binds tighter than ||, so tables always qualify and indexes qualify only
					// when IsVersion9_0 is true.
					if (item.Type == SQLObject.TABLE || IsVersion9_0 && item.Type == SQLObject.INDEX)
					{
						onlySelectedIds.Add(id);
					}

				}
			}

			if (extendedMode)
			{
				IList<ObjectAndItsSpace> plusSpaces = GetListObjectsAndTheirSpace(onlySelectedIds);
				if (plusSpaces != null && plusSpaces.Count > 0)
				{
					foreach (ObjectAndItsSpace objectInfo in plusSpaces)
					{
						// List.Contains is a linear scan, so this step grows with both list sizes.
						if (!checkedIds.Contains(objectInfo.TablespaceID.FullID))
						{
							checkedIds.Add(objectInfo.TablespaceID.FullID);
						}
					}
				}
			}
			return checkedIds;
		}
		
		/// <summary>
		/// Only there objects are selected whose are selected for migration and their dependent objects selected.
		/// 
		/// </summary>
		/// <returns></returns>
		/// <remarks>0 references found</remarks>
		[Obsolete("0 references found")]
		public IList<NodeId> GetOnlyMappedObjects()
		{
			// Tablespaces are resolved through their mappings. Every other checked ID is added in
			// its mapped or unchanged form, but only if it is selected for migration.
			IList<NodeId> checkedSourceIds = GetCheckedIDsListSource(true);	//get checked object from Filter panel
			if (checkedSourceIds == null)
				return null;
				
			IList<NodeId> onlyMapped = new List<NodeId>(checkedSourceIds.Count);	//prepare for the list of mapped objects
			foreach (NodeId id in checkedSourceIds)	//pass through the checked object
			{
				bool bAdd = false;	//init flag just for tablespace
				// For UDB, each distinct mapping of the tablespace is checked in turn. A selected
				// mapping equal to the tablespace itself adds its target database and ends the
				// loop. A mapping that is not selected flips bAdd, and whenever bAdd is false
				// after that step, the tablespace's own database is added if the tablespace is
				// selected.
				if (id.Type == SQLObject.TABLESPACE)	//if this is tablespace then get database name!!!
				{
					foreach (NodeId mapped in m_iRootMngr.Mapper.GetAllDistinctMappings(id))	//ds for Tablespace
					{
						if (m_iRootMngr.DBType == DorleRia.Schema.Common.PlInterfaces.DBInd.UDB)
						{
							if (m_iRootMngr.IsItemSelectedForMigration(mapped))
							{
								//if tablespace is created just for container use REGULAR database 
								if (id == mapped)
								{
									onlyMapped.Add(MapSchemaToTarget(mapped, SQLObject.DBSET));	//mapping to TARGET!!!!
									bAdd = !bAdd;
									break;
								}
							}
							else
							{
								bAdd = !bAdd;
								if (id == mapped)
									break;	//if the names of database and a tablespace are equals
							}
							if (!bAdd)
							{
								if (m_iRootMngr.IsItemSelectedForMigration(id))	//if tablespace is migrated
									onlyMapped.Add(MapSchemaToTarget(id, SQLObject.DBSET));	//add its database also everything is OK, there is exist database with the same name as tablespace
							}
						}
						else if (m_iRootMngr.DBType == DorleRia.Schema.Common.PlInterfaces.DBInd.ZOS)
						{
							// For z/OS, every distinct mapping adds the tablespace in its mapped
							// or unchanged form once.
							onlyMapped.Add(RootManager.Mapper.GetMappedOrEqual(id, null));	//mapping to TARGET!!!!
						}
					}
					// Skips the general branch below, so tablespaces are added only through their
					// mappings.
					continue;
				}	// END OF ID = TABLESPACE
				if (m_iRootMngr.IsItemSelectedForMigration(id))	//migrate every other objects
					onlyMapped.Add(RootManager.Mapper.GetMappedOrEqual(id, null));	//add other object if they are selected
			}	// END OF checked objects
			return onlyMapped;
		}
		
		
		/// <summary>
		/// Stores the given list and dictionary as they are; no copy is made. _names is not
		/// persisted.
		/// </summary>
		public void ApplyCriteria(List<NodeId> idList, 
			Dictionary<NodeId, string> names)
		{
			m_SelectedItems = idList;
			_names = names;
		}

		/// <summary>
		/// Passes both query lists on to the processor, which Init must already have created.
		/// </summary>
		public void CompileFilterProcessor(IList listUDB, IList listZOS)
		{
			m_oFilterProcessor.CompileQueryFilter(listUDB, listZOS);
		}

		public bool IncludeStatistic
		{
			// The flag enum holds two independent bits. This property reads and sets or clears
			// only the IncludeStatistic bit. For example, with both bits set, assigning false
			// leaves RunStatistic set.
			get { return (m_bIncludeStatistic & MigrateStatiscticType.IncludeStatistic) > 0; }
			set
			{
				if (value)
				{
					m_bIncludeStatistic |= MigrateStatiscticType.IncludeStatistic;
				}
				else
				{
					m_bIncludeStatistic &= ~MigrateStatiscticType.IncludeStatistic;
				}
			}
		}
		
		public bool RunStatistic
		{
			// Same pattern as IncludeStatistic, applied to the RunStatistic bit only.
			get { return (m_bIncludeStatistic & MigrateStatiscticType.RunStatistic) > 0; }
			set
			{
				if (value)
				{
					m_bIncludeStatistic |= MigrateStatiscticType.RunStatistic;
				}
				else
				{
					m_bIncludeStatistic &= ~MigrateStatiscticType.RunStatistic;
				}
			}
		}

		/// <summary>
		/// Runs once, before the class is first used. It hooks FilterNodeInfo's resource lookup to
		/// PLHelper, and it initializes the shared switcher only if nothing else has done so yet.
		/// </summary>
		static CNS2FilterComponent()
		{
			FilterNodeInfo.GetResString = PLHelper.GetResString;
			// The lists name a node's type through the shared switcher, set up as the script machine sets it up.
			if (!CNSSwitcher.Instance.Initialized)
				CNSSwitcher.Instance.Init(DBInd.DB2, PLHelper.ResHelper);
		}

	}
}
