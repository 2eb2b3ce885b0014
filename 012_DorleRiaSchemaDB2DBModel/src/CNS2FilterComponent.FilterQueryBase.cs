/*
 * Defines the catalog queries used by the filter processor to list DB2 objects and to record them
 * in a dictionary of node IDs. Each concrete FilterQuery subclass supplies a SQL template and the
 * column names it returns. The shared Exec method fills that template with a WHERE clause built
 * from the requested schemas. It runs the query, turns each row into a NodeId joined to its parent
 * schema, and adds a FilterNodeInfo to the caller's dictionary. For tables it also records the
 * table kind and, on request, runs a row count to check whether data exists.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;

using System.Collections;
using System.Data;
using System.Text;

#endregion

namespace DorleRia.Schema.DB2.DBModel
{

	public partial class CNS2FilterComponent : CNS2FilterComponentBase, IFilterComponent
	{
		private partial class FilterProcessor
		{
			/// <summary>
			/// Resets every cached filter setting to its start value. The references table, filter
			/// string, current schema and all three ID lists become null, both flags become false,
			/// and the dependency kind goes back to rfAllKind.
			/// </summary>
			public void ClearCache()
			{
				m_oRefsTable = null;
				m_bIncludeStatistic = false;
				m_bMigrateData = false;
				m_indDependenciesKind = ReferencesKindInd.rfAllKind;
				m_sFilterString = null;
				m_sCurrentSchema = null;
				m_ilistIDsSelected = null;
				m_ilistIDsFull = null;
				m_ilistIDsFullPreview = null;
			}
			/// <summary>
			/// Exposes the per-platform query lists as non-generic IList. The UDB and z/OS getters
			/// return the stored list objects directly, not copies.
			/// </summary>
			public IList GetObjectListUDB
			{
				get { return m_listQueries_UDB; }
			}
			public IList GetObjectListZOS
			{
				get { return m_listQueries_ZOS; }
			}

			/// <summary>
			/// Base for one catalog query. Subclasses add the object kinds they produce to
			/// list_Details in their constructors and override Query and the column-name
			/// properties. Exec then runs the query and reads results by those names.
			/// </summary>
			protected abstract class FilterQuery : IQuerieDetails
			{
				/// <summary>
				/// Backs Active. Each query starts enabled.
				/// </summary>
				protected bool is_Checked = true;
				/// <summary>
				/// Object kinds this query yields, filled by subclass constructors. Exec uses them
				/// to choose which requested IDs count towards its WHERE clause.
				/// </summary>
				protected readonly List<SQLObject> list_Details = new List<SQLObject>();
                /// <summary>
                /// Catalog level the query works at. It is Schema unless a subclass changes it, as
                /// the tablespace query does.
                /// </summary>
                protected SQLObject sqlObj = SQLObject.Schema;
				/// <summary>
				/// SQL template with a single {0} placeholder. Exec puts the generated WHERE
				/// condition there with String.Format, so any literal braces in the SQL would have
				/// to be doubled.
				/// </summary>
				protected abstract string Query { get; }
				/// <summary>
				/// Lowest server version the query is meant for. Every query reports 8.0.0 unless a
				/// subclass overrides this.
				/// </summary>
				public virtual string VersionObject
				{
					get { return "8.0.0"; }
				}
				public virtual bool Active
				{
					get { return is_Checked; }
					set { is_Checked = value; }
				}
				public virtual SQLObject Level
				{
					get { return sqlObj; }
				}
				public virtual List<SQLObject> Objects
				{
					get { return list_Details; }
				}
				/// <summary>
				/// Catalog name of the query, such as syscat.tables. A null CreationTimeField makes
				/// AdaptFilterString use a fixed date instead.
				/// </summary>
				public abstract string Name { get; }
				protected abstract string CreationTimeField { get; }
				/// <summary>
				/// Column names Exec reads from the result set. They must match the upper-cased
				/// aliases in Query, because DB2 returns unquoted aliases in upper case and the
				/// names are compared exactly.
				/// </summary>
				protected virtual string ObjectNameField { get { return "NAME"; } }
				protected virtual string SchemaNameField { get { return "SCHEMA"; } }
				protected virtual string StorageGroupField { get { return "NAME"; } }
				/// <summary>
				/// The two-quote value is a SQL empty-string literal, not a column name. Exec
				/// treats it, like null, as meaning there is no parent column.
				/// </summary>
				protected virtual string DatabaseNameField { get { return "''"; } }
				protected virtual string TSFromDatabaseNameField { get { return "''"; } }
				protected virtual string ObjectTypeField { get { return "TYPE"; } }
				protected virtual string ObjectHasDataField { get { return "HASDATA"; } }
				protected virtual string TableType { get { return "TABLETYPE"; } }
				/// <summary>
				/// Null means the query has no tablespace column. AdaptFilterString then puts an
				/// empty literal in place of the tablespace placeholder.
				/// </summary>
				protected virtual string TablespaceField { get { return null; } }

				/// <summary>
				/// Wraps a field token in brackets, for example "X" becomes "[X]". This is the form
				/// the placeholders take in a filter string.
				/// </summary>
				private static String Squared(String str)
				{
					return string.Format("[{0}]", str);
				}
				/// <summary>
				/// A single WhereBuilder shared by every FilterQuery subclass, because a static
				/// field in a non-generic class has only one instance.
				/// </summary>
				private static readonly WhereBuilder _wb = new WhereBuilder();
			    /// <summary>
			    /// Registers the schema and name WHERE parts once, before any query runs. Both are
			    /// marked ForBase, and the schema part is tied to SQLObject.Schema.
			    /// </summary>
			    static FilterQuery()
			    {
			        _wb.Add(new WherePart("Schema") {SqlObject = SQLObject.Schema, ForBase = true});
			        _wb.Add(new WherePart("Name") {ForBase = true});
			    }
				/// <summary>
				/// Rewrites a user filter expression so it can run against this query's result
				/// columns. Each bracketed field placeholder is replaced by the subclass's column
				/// expression, or by a neutral literal when the subclass has none.
				/// </summary>
				private string AdaptFilterString(String sSourceFilterString)
				{
					StringBuilder sFilter = new StringBuilder(sSourceFilterString);
					// Without a creation-time column, the placeholder becomes the date 0001-01-01.
					// A comparison on creation time then still parses and is judged against that
					// fixed value.
					if (CreationTimeField != null)
					{ sFilter.Replace(Squared(FIELD_CREATION_TIME), CreationTimeField); }
					else
					{ sFilter.Replace(Squared(FIELD_CREATION_TIME), "sysibm.date('0001-01-01')"); }
					if (ObjectNameField != null)
					{ sFilter.Replace(Squared(FIELD_OBJECT_NAME), ObjectNameField); }
					else
					{ sFilter.Replace(Squared(FIELD_OBJECT_NAME), "''"); }
					if (SchemaNameField != null)
					{ sFilter.Replace(Squared(FIELD_SCHEMA_NAME), SchemaNameField); }
					else
					{ sFilter.Replace(Squared(FIELD_SCHEMA_NAME), "''"); }
					if (DatabaseNameField != null)
					{ sFilter.Replace(Squared(FIELD_DBSET_NAME), DatabaseNameField); }
					else
					{ sFilter.Replace(Squared(FIELD_DBSET_NAME), "''"); }
					if (TSFromDatabaseNameField != null)
					{ sFilter.Replace(Squared(FIELD_TSFROMDBSET_NAME), DatabaseNameField); }
					else
					{ sFilter.Replace(Squared(FIELD_TSFROMDBSET_NAME), "''"); }
					if (ObjectTypeField != null)
					{ sFilter.Replace(Squared(FIELD_OBJECT_TYPE), ObjectTypeField); }
					else
					{ sFilter.Replace(Squared(FIELD_OBJECT_TYPE), "''"); }
					if (TablespaceField != null)
					{ sFilter.Replace(Squared(FIELD_SPACE_NAME), TablespaceField); }
					else
					{ sFilter.Replace(Squared(FIELD_SPACE_NAME), "''"); }
					if (StorageGroupField != null)
					{ sFilter.Replace(Squared(FIELD_STGR_NAME), StorageGroupField); }
					else
					{ sFilter.Replace(Squared(FIELD_STGR_NAME), "''"); }

					// The filter may contain object-type names as localized resource strings
					// inside quotes. Each one is replaced with the invariant name that the query's
					// TYPE column produces. For example, a quoted localized Datatype label becomes
					// 'Datatype', so the comparison matches the catalog output.
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.Datatype) + "'", "'Datatype'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.ArrayDataType) + "'", "'ArrayDataType'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.StructuredType) + "'", "'StructuredType'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.CursorType) + "'", "'CursorType'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.RowType) + "'", "'RowType'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.__IndexExtension) + "'", "'IndexExtension'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.AuditPolicy) + "'", "'AuditPolicy'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.__HistogramTemplate) + "'", "'HistogramTemplate'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.__EventMonitor) + "'", "'EventMonitor'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.RemoteServer) + "'", "'RemoteServer'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.SecurityLabelComponent) + "'", "'SecurityLabelComponent'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.SecurityLabel) + "'", "'SecurityLabel'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.SecurityPolicy) + "'", "'SecurityPolicy'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.ServiceClass) + "'", "'ServiceClass'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.TrustedContext) + "'", "'TrustedContext'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.UserMapping) + "'", "'UserMapping'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.WorkClassSet) + "'", "'WorkClassSet'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.WorkActionSet) + "'", "'WorkActionSet'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.WorkLoad) + "'", "'WorkLoad'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.FunctionMapping) + "'", "'FunctionMapping'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.TypeMapping) + "'", "'TypeMapping'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.DBPartitionGroup) + "'", "'DBPartitionGroup'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.Collection) + "'", "'Collection'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.Package) + "'", "'Package'");
					sFilter.Replace("'" + PLHelper.GetResString("SQLObject_" + SQLObject.Plan) + "'", "'Plan'");
					return sFilter.ToString();
				}

				/// <summary>
				/// Fills listIDs with the objects found by this query. It reads the IDs already
				/// requested, builds one SQL statement per WHERE clause group, reads each row into
				/// a NodeId and creates or completes its FilterNodeInfo. When bCheckDataExistence
				/// is set, it then counts rows in each table flagged as holding data.
				/// possibleTypes, if not null, limits which node types are added.
				/// </summary>
				public void Exec(Dictionary<NodeId, INodeMigrationInfo> listIDs, ICNSConnection iConnection, DBInd indDB, bool bCheckDataExistence, ICollection<SQLObject> possibleTypes)
				{
					// Runs only for queries whose schema column is named SCHEMA. The tablespace
					// query returns null here, so it returns at once without touching the
					// connection.
					if (SchemaNameField != "SCHEMA") { return;  }


	                // Keys requested at schema level or of a kind this query produces. These are
	                // the keys that shape the WHERE clause.
	                var shemaQ = listIDs.Keys.Where(id => id.Type == SQLObject.Schema || Objects.Contains(id.Type));

				    // GetWhereGeneral may yield several groups of WHERE fragments. Each group is
				    // joined into one condition and runs as a separate query against the same
				    // dictionary.
				    foreach (var whereParts in _wb.GetWhereGeneral(shemaQ, Enumerable.Empty<NodeId>(), new QueryParams(), false))
				    {
				        var s = String.Concat(whereParts.ToArray());
                        // An empty condition would leave an empty WHERE clause and produce invalid
                        // SQL, so that group is skipped.
                        if (!String.IsNullOrEmpty(s))
                        {
                            string sql = String.Format(Query, s);
                            List<FilterNodeInfo> listInfo = new List<FilterNodeInfo>();
                            NodeId parentNodeId = null;

                            // The SQL is passed by ref, so the connection may rewrite the text
                            // before it runs.
                            IDataReader reader = iConnection.ExecuteReader(ref sql);
                            try
                            {
                                // Because of the early return, SchemaNameField is non-null here,
                                // so this resolves to the schema column.
                                string parentIDFieldName = SchemaNameField ?? DatabaseNameField ?? TSFromDatabaseNameField;
                                bool hasIsHavingDataField = false;
                                bool hasTableTypeField = false;
                                // The data-existence and table-type columns are optional. Only the
                                // table queries return HASDATA and TABLETYPE, so their presence is
                                // checked once before the rows are read.
                                for (int j = 0; j < reader.FieldCount; j++)
                                {
                                    if (reader.GetName(j) == ObjectHasDataField) { hasIsHavingDataField = true; }
                                    if (reader.GetName(j) == TableType) { hasTableTypeField = true; }
                                }
                                while (reader.Read())
                                {
                                    try
                                    {
                                        // A name that is empty after trimming becomes a single
                                        // space. This keeps a non-empty name for NodeId.Create.
                                        String sName = CNSTextHelper.TrimEndDB2Name((string) reader[ObjectNameField]);
                                        if (sName.Length == 0) { sName = " "; }
                                        string objectType = reader[ObjectTypeField].ToString();
                                        SQLObject eObjectType;
                                        // The catalog type string must match a SQLObject member
                                        // name exactly, because Enum.Parse is case-sensitive by
                                        // default. An unknown value throws, and the empty catch
                                        // below then drops that row.
                                        if (objectType != null && objectType == "PL/SQL Package") { eObjectType = SQLObject.Module; }
                                        else { eObjectType = (SQLObject) Enum.Parse(typeof (SQLObject), objectType); }

                                        string elementType = null;
                                        bool isSynonym = false;
                                        // In the table query, catalog type S is reported as Table.
                                        // The raw TABLETYPE value S is what marks the node as a
                                        // synonym.
                                        if (eObjectType == SQLObject.Table)
                                        {
                                            if ((string) reader[TableType] == "S") { isSynonym = true; }
                                        }
                                        else if ((eObjectType == SQLObject.Procedure || eObjectType == SQLObject.Function)
                                                 && this is FilterRoutines_ZOS_V9
                                            )
                                        {
                                            // On the z/OS V9 routine query, the name carries a
                                            // trailing bracketed element type. For "PROC1 [P]",
                                            // '[' is at 6, the element type is Substring(7, 9-6-2)
                                            // = "P", and the name becomes "PROC1 " trimmed.
                                            if (sName.EndsWith("]"))
                                            {
                                                int pos = sName.LastIndexOf("[");
                                                if (pos != -1)
                                                {
                                                    elementType = sName.Substring(pos + 1, sName.Length - pos - 2);
                                                    sName = CNSTextHelper.TrimEndDB2Name(sName.Substring(0, pos));
                                                }
                                            }
                                        }
                                        else if (eObjectType == SQLObject.Alias)
                                        {
                                            // An alias gets its element type from the query that
                                            // returned it: T for the table queries, S for
                                            // sequences and M for the UDB module query.
                                            if (this is FilterTables_UDB || this is FilterTables_ZOS) { elementType = "T"; }
                                            else if (this is FilterSequences_UDB || this is FilterSequences_ZOS) { elementType = "S"; }
                                            else if (this is FilterModules_UDB) { elementType = "M"; }
                                        }
                                        // The child node is created before its parent is resolved.
                                        // It is joined to the parent only after the parent ID is
                                        // known.
                                        NodeId id = NodeId.Create(sName, eObjectType, isSynonym, elementType);

                                        // Queries without a real parent column produce top-level
                                        // nodes.
                                        if (String.IsNullOrEmpty(parentIDFieldName) || parentIDFieldName == "''")
                                        {
                                            parentNodeId = null;
                                        }
                                        else
                                        {
                                            // The parent ID is reused while consecutive rows share
                                            // the same trimmed parent name. It is rebuilt only
                                            // when the name changes.
                                            if (parentNodeId == null || parentNodeId.Name != CNSTextHelper.TrimEndDB2Name((string) reader[parentIDFieldName]))
                                            {
                                                SQLObject tmpType;
                                                // The parent kind depends on the child kind: server
                                                // statistics hang under a Server, user mappings
                                                // under a RemoteServer, and everything else under a
                                                // Schema.
                                                switch (id.Type)
                                                {
                                                    case SQLObject.__ServerStat:
                                                        tmpType = SQLObject.Server;
                                                        break;
                                                    case SQLObject.UserMapping:
                                                        tmpType = SQLObject.RemoteServer;
                                                        break;

                                                    default:
                                                        tmpType = SQLObject.Schema;
                                                        break;
                                                }
                                                parentNodeId = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string) reader[parentIDFieldName]), tmpType, null);
                                            }
                                        }

                                        NodeId nid;
                                        // A parent with an empty name is not joined, so the child
                                        // stays top-level.
                                        if (parentNodeId != null && parentNodeId.Name.Length > 0) { nid = parentNodeId + id; }
                                        else { nid = id; }

                                        // The type filter is applied to the combined ID. Rows
                                        // whose type is not allowed are not added to listIDs.
                                        if (possibleTypes != null && !possibleTypes.Contains(nid.Type)) { continue; }

                                        FilterNodeInfo info;
                                        // A requested key may already be in the dictionary with a
                                        // null value. It then gets a new info with DependencyKind
                                        // rfWhole. An existing non-null info is kept and updated
                                        // below.
                                        if (listIDs.ContainsKey(nid))
                                        {
                                            info = (FilterNodeInfo) listIDs[nid];
                                            if (info == null)
                                            {
                                                info = new FilterNodeInfo(indDB, nid) {DependencyKind = ReferencesKindInd.rfWhole};
                                                listIDs[nid] = info;
                                            }
                                        }
                                        else
                                        {
                                            info = new FilterNodeInfo(indDB, nid) {DependencyKind = ReferencesKindInd.rfWhole};
                                            listIDs.Add(nid, info);
                                        }
                                        // Table kind and data flags are set only for queries that
                                        // return HASDATA.
                                        if (hasIsHavingDataField)
                                        {
                                            // The query returns 1 only for ordinary, typed,
                                            // history and S-type tables whose status is neither X
                                            // nor C. Any other value means no data.
                                            bool bHasData = Convert.ToInt32(reader[ObjectHasDataField]) == 1;
                                            if (hasTableTypeField)
                                            {
                                                // Rows of TABLETYPE S are forced to report no data,
                                                // even when the catalog flag says otherwise.
                                                char cTableType = char.Parse((string) reader[TableType]);
                                                if (cTableType == 'S')
                                                {
                                                    bHasData = false;
                                                }
                                            }

                                            // Maps the single-letter catalog table type to an
                                            // ActionObjectType. S and M both become MQT, and
                                            // unlisted letters fall back to Base.
                                            switch ((string) reader[TableType])
                                            {
                                                case "A":
                                                    info.TableType = ActionObjectType.Alias;
                                                    break;
                                                case "G":
                                                    info.TableType = ActionObjectType.GlobalTemp;
                                                    break;
                                                case "H":
                                                    info.TableType = ActionObjectType.History;
                                                    break;
                                                case "L":
                                                    info.TableType = ActionObjectType.MQT_Unsummarized;
                                                    break;
                                                case "N":
                                                    info.TableType = ActionObjectType.Nickname;
                                                    break;
                                                case "S":
                                                case "M":
                                                    info.TableType = ActionObjectType.MQT;
                                                    break;
                                                case "T":
                                                    info.TableType = ActionObjectType.ObjectTable;
                                                    break;
                                                case "U":
                                                    info.TableType = ActionObjectType.TypedTable;
                                                    break;
                                                case "V":
                                                    info.TableType = ActionObjectType.TypedView;
                                                    break;
                                                case "W":
                                                    info.TableType = ActionObjectType.View;
                                                    break;
                                                case "P":
                                                    info.TableType = ActionObjectType.UnicodeDataView;
                                                    break;
                                                case "X":
                                                    info.TableType = ActionObjectType.XML;
                                                    break;
                                                case "C":
                                                    info.TableType = ActionObjectType.Created;
                                                    break;
                                                default:
                                                    info.TableType = ActionObjectType.Base;
                                                    break;
                                            }

                                            info.HasData = bHasData;
                                            // Only tables still flagged as holding data are
                                            // gathered here. They are checked after the catalog
                                            // reader is closed, so two readers are never open on
                                            // the connection at once.
                                            if (bCheckDataExistence)
                                            {
                                                listInfo.Add(info);
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            finally
                            {
                                // Exceptions from Close are ignored, so they cannot hide an
                                // exception already thrown in the read loop.
                                try
                                {
                                    reader.Close();
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // Each table checked here gets a separate count query.
                            if (listInfo.Count > 0)
                            {
                                foreach (FilterNodeInfo info in listInfo)
                                {
                                    if (info.HasData)
                                    {
                                        // The parent name and the table name are quoted as
                                        // defined, so mixed-case or special names are read from
                                        // the right table.
                                        string dataExistenceSql = string.Format("SELECT count(*) COUNTER FROM {0}.{1}", CNS2Node.QuoteName(info.KeyObject.Parent.Name, QuotingTypeInd.qtAsDefined), CNS2Node.QuoteName(info.Name, QuotingTypeInd.qtAsDefined));

                                        try
                                        {
                                            reader = iConnection.ExecuteReader(ref dataExistenceSql);
                                            while (reader.Read())
                                            {
                                                // HasData becomes true only if the count is
                                                // non-zero. If the count query fails, HasData keeps
                                                // its catalog value.
                                                info.HasData = Convert.ToInt32(reader["COUNTER"]) == 0 ? false : true;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            var tmp = AssertConfig.SwitchOn;
                                        }
                                        finally
                                        {
                                            try
                                            {
                                                reader.Close();
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
				}
			}
			/// <summary>
			/// All UDB queries take creation time from CREATE_TIME, cut down to a date so that
			/// filter date comparisons match.
			/// </summary>
			protected abstract class FilterQuery_UDB : FilterQuery
			{
				protected override string CreationTimeField
				{
					get { return "sysibm.date(CREATE_TIME)"; }
				}
			}

			/// <summary>
			/// Lists tables, views, nicknames and aliases from syscat.tables, leaving out objects
			/// defined by SYSIBM. Catalog types T, S, U, H and G all appear as Table, and V and W
			/// as View. The raw letter is kept as tabletype for Exec.
			/// </summary>
			private class FilterTables_UDB : FilterQuery_UDB
			{
				public FilterTables_UDB()
				{
					list_Details.Add(SQLObject.Table);
					list_Details.Add(SQLObject.View);
					list_Details.Add(SQLObject.Nickname);
					list_Details.Add(SQLObject.Alias);
				}

				public override string Name
				{
					get { return "syscat.tables"; }
				}
				protected override string Query
				{
					get
					{
						return @"
SELECT schema, name, type, hasdata, tabletype, create_time
FROM (
SELECT
  SYSIBM.RTRIM(t.tabschema) AS schema,
  t.tabname AS name,
  CASE t.type
    WHEN 'T' THEN 'Table'
    WHEN 'S' THEN 'Table'
    WHEN 'U' THEN 'Table'
    WHEN 'H' THEN 'Table'
    WHEN 'G' THEN 'Table'

    WHEN 'V' THEN 'View'
    WHEN 'W' THEN 'View'

    WHEN 'N' THEN 'Nickname'
    WHEN 'A' THEN 'Alias'
  ELSE t.type END AS type,
  t.create_time,
    CASE WHEN 
        (t.status <> 'X' AND t.status <> 'C') and
        (t.type = 'T' OR t.type = 'S' OR t.type = 'U' OR t.type = 'H')
    THEN 1 ELSE 0 END AS hasdata,
    t.type as tabletype
     
FROM syscat.tables t

WHERE t.type IN ('T','U','S','G','V','W','N','A')
  AND t.definer <> 'SYSIBM'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				/// <summary>
				/// Gives the tablespace placeholder in filter expressions a column to use.
				/// </summary>
				protected override string TablespaceField
				{
					get { return "TBSPACE"; }
				}
			}
			/// <summary>
			/// Same as FilterTables_UDB except that G is not in the type list, so global temporary
			/// tables are not listed.
			/// </summary>
			private class FilterTables_UDB_V8 : FilterQuery_UDB
			{
				public FilterTables_UDB_V8()
				{
					list_Details.Add(SQLObject.Table);
					list_Details.Add(SQLObject.View);
					list_Details.Add(SQLObject.Nickname);
					list_Details.Add(SQLObject.Alias);
				}

				public override string Name
				{
					get { return "syscat.tables"; }
				}
				protected override string Query
				{
					get
					{
						return @"
SELECT schema, name, type, hasdata, tabletype, create_time
FROM (
SELECT
  SYSIBM.RTRIM(t.tabschema) AS schema,
  t.tabname AS name,
  CASE t.type
    WHEN 'T' THEN 'Table'
    WHEN 'S' THEN 'Table'
    WHEN 'U' THEN 'Table'
    WHEN 'H' THEN 'Table'

    WHEN 'V' THEN 'View'
    WHEN 'W' THEN 'View'

    WHEN 'N' THEN 'Nickname'
    WHEN 'A' THEN 'Alias'
  ELSE t.type END AS type,
  t.create_time,
    CASE WHEN 
        (t.status <> 'X' AND t.status <> 'C') and
        (t.type = 'T' OR t.type = 'S' OR t.type = 'U' OR t.type = 'H')
    THEN 1 ELSE 0 END AS hasdata,
    t.type as tabletype
     
FROM syscat.tables t

WHERE t.type IN ('T','U','S','V','W','N','A')
  AND t.definer <> 'SYSIBM'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				protected override string TablespaceField
				{
					get { return "TBSPACE"; }
				}
			}
			/// <summary>
			/// Lists user tablespaces from syscat.tablespaces. USERSPACE1 is listed even though its
			/// definer is SYSIBM.
			/// </summary>
			private class FilterTablespaces_UDB : FilterQuery_UDB
			{
				public FilterTablespaces_UDB()
				{
					// Works at tablespace level and yields server-statistics nodes.
					sqlObj = SQLObject.TBSpace;
					list_Details.Add(SQLObject.__ServerStat);
				}
				public override string Name
				{
					get { return "syscat.tablespaces"; }
				}
				protected override string Query
				{
					get
					{
						return @"
SELECT name, type, create_time
FROM (
SELECT
  ts.tbspace AS name,
  'Tablespace' AS type,
  ts.create_time	
     
FROM syscat.tablespaces ts

WHERE ts.definer <> 'SYSIBM' OR ts.tbspace = 'USERSPACE1'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				protected override string DatabaseNameField
				{
					get { return null; }
				}
				/// <summary>
				/// With no schema column, Exec returns before running this query.
				/// </summary>
				protected override string SchemaNameField
				{
					get { return null; }
				}
			}
			/// <summary>
			/// Lists user functions and procedures by specific name. Only the routine types and
			/// origins in the SQL are kept, and routines defined by SYSIBM are left out.
			/// </summary>
			protected class FilterRoutines_UDB : FilterQuery_UDB
			{
				public FilterRoutines_UDB()
				{
					list_Details.Add(SQLObject.Function);
					list_Details.Add(SQLObject.Procedure);
				}
				public override string Name
				{
					get { return "syscat.routines"; }
				}
				protected override string Query
				{
					get
					{
						return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  SYSIBM.RTRIM(r.routineschema) AS schema,
  r.specificname AS name,
  CASE r.routinetype
    WHEN 'F' THEN 'Function'
    WHEN 'P' THEN 'Procedure'
  ELSE r.routinetype END AS type,
  r.create_time
   
FROM syscat.routines r

WHERE r.routinetype IN ('F','P')
  AND r.origin IN ('E','Q','M','U')
  AND r.definer <> 'SYSIBM'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				/// <summary>
				/// Routines have no database column, so the database placeholder becomes an empty
				/// literal.
				/// </summary>
				protected override string DatabaseNameField
				{
					get { return null; }
				}
			}

			/// <summary>
			/// Adds routinemodulename is null to the routine query, so routines that belong to a
			/// module are not listed. The Function and Procedure kinds come from the base
			/// constructor.
			/// </summary>
			protected class FilterRoutines_UDB_V97 : FilterRoutines_UDB
			{
				protected override string Query
				{
					get
					{
						return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  SYSIBM.RTRIM(r.routineschema) AS schema,
  r.specificname AS name,
  CASE r.routinetype
    WHEN 'F' THEN 'Function'
    WHEN 'P' THEN 'Procedure'
  ELSE r.routinetype END AS type,
  r.create_time
   
FROM syscat.routines r

WHERE r.routinetype IN ('F','P')
  AND r.origin IN ('E','Q','M','U')
  AND r.definer <> 'SYSIBM'
  AND r.routinemodulename is null
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
			}

			protected partial class FilterTypes_UDB : FilterQuery_UDB
			{
				/// <summary>
				/// Registers the user-defined type kinds that the datatype query produces. Exec
				/// uses them to match requested IDs to this query.
				/// </summary>
				public FilterTypes_UDB()
				{
					list_Details.Add(SQLObject.Datatype);
					list_Details.Add(SQLObject.ArrayDataType);
					list_Details.Add(SQLObject.StructuredType);
					list_Details.Add(SQLObject.CursorType);
					list_Details.Add(SQLObject.RowType);
				}
				public override string Name
				{
					get { return "syscat.datatypes"; }
				}
			}
		}
	}
}
