/*
 * Holds the editable state of a federated DB2 nickname for a property grid: the remote server, the
 * remote schema and object, the nickname's own schema and name, its options and its columns.
 * Choosing a server looks up its type and version in the server list, and that type decides which
 * catalog query SchemaList and TableList return for the schema and object pickers. Changes cascade
 * downward: a new server clears the schema, a new schema clears the object, and a new object
 * reloads the columns from a column query plus syscat.coloptions, then raises
 * OnColumnsTableUpdated. ForceReadOnly locks each picker until the one above it is set.
 * OptionProperties holds one key/value option, and its collection can report duplicate keys.
 */
using System;

namespace Quest.Toad.DB2.Doe.Nickname
{
	/// <summary>Contains all properties of a nickname</summary>
	[System.Xml.Serialization.XmlRoot(ElementName="Nickname")]
	public sealed class NicknameProperty : BaseObjectProperties
	{
		#region Various Constants

		/// <summary>Event signature for doing something when the ColumnsTable is updated</summary>
		public delegate void ColumnsTableUpdated();
		/// <summary>This event is called when something wants to be done when the ColumnsTable is updated</summary>
		public event ColumnsTableUpdated OnColumnsTableUpdated;
		/// <summary>
		/// Category labels for the GlobalizedCategory attributes below. The leading spaces and tabs
		/// are part of each value, so editing them changes the category text.
		/// </summary>
		private const string STR_OBJECT = " \tRemote Object Information";
		private const string STR_SERVER = " \t\t\tServer Information";
		private const string STR_GENERAL = " General";

		/// <summary>
		/// Compared with the SERVERTYPE value read in RefreshServerInformation using plain string
		/// equality, so case and spelling must match exactly. Any other server type makes
		/// SchemaList and TableList return null.
		/// </summary>
		private const string OracleServerType = "ORACLE";
		private const string Db2UdbServerType = "DB2/UDB";
		private const string Db2ZosServerType = "DB2/ZOS";

		#endregion

		#region Private member vars

		/// <summary>
		/// Set to true only by DoCreateLikeModCheck, in create-like mode. Once set,
		/// BuildColumnSqlStatement reads the columns of the remote object through passthru instead
		/// of the local nickname's catalog entries. Nothing in this class sets it back to false.
		/// </summary>
		private bool _CreateLikeModified;
		/// <summary>
		/// Created once with the instance. NicknameOptions exposes only a getter, so callers edit
		/// this list in place and never replace it.
		/// </summary>
		private NicknameOptionsPropertiesCollection _nicknameOptions = new NicknameOptionsPropertiesCollection();
		/// <summary>
		/// Shared between the column loaders and ColumnPropertyMatcher, because List.Find takes a
		/// predicate with no extra argument. It must be assigned before each Find call.
		/// </summary>
		private string _CurrentColumnName;
		private string _SchemaName;
		private string _Name;
		private string _ServerType;
		private string _ServerVersion;
		private Quest.Toad.Trl.ITrl _ServerNameTrl;
		private Quest.Toad.Trl.ITrl _objectSchema;
		private string _Comment = string.Empty;
		private Quest.Toad.Trl.ITrl _objectName;
		/// <summary>
		/// Created lazily by the TableColumns getter. The setter may store null, and the next get
		/// then creates a new empty list.
		/// </summary>
		private System.Collections.Generic.List<NicknameColumnProperties> _TableColumns;
		/// <summary>
		/// These three mode flags are normally given by the four-argument constructor. _IsAlter
		/// locks the server, schema and object pickers. _IsCreate and _IsCreateLike decide whether
		/// columns come from the local nickname or from the remote object.
		/// </summary>
		private bool _IsCreate;
		private bool _IsCreateLike;
		private bool _IsAlter;

		#endregion

		#region Additional DB-Queries

		/// <summary>Standard Query for retrieving the schemas on the remote database</summary>
		private const string Db2GetSchemasQuery = @"
SELECT DISTINCT sysibm.rtrim(tabschema)
FROM {0}.syscat.tables 
WHERE type IN ('T', 'V') AND length(sysibm.rtrim(tabschema)) > 0
ORDER BY 1 
for fetch only with ur
";

		/// <summary>Standard Query for retrieving the tables and views on the remote database for a given schema.</summary>
		private const string Db2GetSchemaObjectsQuery = @"
SELECT DISTINCT sysibm.rtrim(tabname)
FROM {0}.syscat.tables WHERE sysibm.rtrim(tabschema) = '{1}' 
 AND type IN ('T', 'V') 
ORDER BY 1 
for fetch only with ur
";

		/// <summary>
		/// The catalog queries below all take the server name as {0}, either as a three-part-name
		/// prefix or as the passthru target. The object queries also take the schema as {1}, which
		/// TableList escapes with EscapeSqlLiteral before formatting. The z/OS variants read
		/// sysibm.systables, where the schema is the creator column.
		/// </summary>
		private const string Db2ZosGetSchemasQuery = @"
SELECT DISTINCT sysibm.rtrim(creator)
FROM {0}.sysibm.systables
WHERE type IN ('T', 'V') AND length(sysibm.rtrim(creator)) > 0
ORDER BY 1 
for fetch only with ur
";

		private const string Db2ZosGetSchemaObjectsQuery = @"
SELECT DISTINCT sysibm.rtrim(name)
FROM {0}.sysibm.systables WHERE sysibm.rtrim(creator) = '{1}' 
 AND type IN ('T', 'V') 
ORDER BY 1 
for fetch only with ur
";

		/// <summary>Standard Query for retrieving the schemas on the remote database</summary>
		private const string OracleGetSchemasQuery = @"
SET PASSTHRU ""{0}"";
select owner from all_tables
union
select owner from all_views
order by owner;
SET PASSTHRU RESET;
";

		/// <summary>Standard Query for retrieving the tables and views on the remote database for a given schema.</summary>
		private const string OracleGetSchemaObjectsQuery = @"
SET PASSTHRU ""{0}"";
select table_name as name from all_tables where owner = '{1}'
union
select view_name as name from all_views where owner = '{1}'
order by name;
SET PASSTHRU RESET;
";

		#endregion

		#region Contructor(s)

		/// <summary>Default constructor</summary>
		public NicknameProperty()
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="connection">Connection</param>
		public NicknameProperty(Quest.Toad.Db.IConnection connection) : this()
		{
			// Connection must be set before any of the list properties or column loading are used,
			// because they all build their command names from Connection.TypeTrl.
			Connection = connection;
		}

		/// <summary>Constructor</summary>
		/// <param name="connection">Connection</param>
		/// <param name="isCreate">IsCreate</param>
		/// <param name="isAlter">IsAlter</param>
		/// <param name="isCreateLike">IsCreateLike</param>
		public NicknameProperty(Quest.Toad.Db.IConnection connection, bool isCreate, bool isAlter, bool isCreateLike)
			: this( connection )
		{
			_IsCreate = isCreate;
			_IsCreateLike = isCreateLike;
			_IsAlter = isAlter;
		}

		#endregion

		#region Properties

		/// <summary>Server type of remote database</summary>
		[Quest.Toad.GlobalizedProperties.GlobalizedName("Type")]
		[Quest.Toad.GlobalizedProperties.GlobalizedDescription("server type")]
		[Quest.Toad.GlobalizedProperties.GlobalizedCategory(STR_SERVER)]
		[Quest.Toad.GlobalizedProperties.PropertyOrder(2)]
		public string ServerType
		{
			get { return _ServerType; }
			set { _ServerType = value; }
		}

		/// <summary>Server version of remote database</summary>
		[Quest.Toad.GlobalizedProperties.GlobalizedName("Version")]
		[Quest.Toad.GlobalizedProperties.GlobalizedDescription("server version")]
		[Quest.Toad.GlobalizedProperties.GlobalizedCategory(STR_SERVER)]
		[Quest.Toad.GlobalizedProperties.PropertyOrder(3)]
		public string ServerVersion
		{
			get { return _ServerVersion; }
			set { _ServerVersion = value; }
		}

		/// <summary>
		/// Gets or sets the remote server of the nickname
		/// </summary>
		[Quest.Toad.GlobalizedProperties.GlobalizedName("Name")]
		[Quest.Toad.GlobalizedProperties.GlobalizedCategory(STR_SERVER)]
		[Quest.Toad.GlobalizedProperties.PropertyChange(true)]
		[Quest.Toad.GlobalizedProperties.PropertyOrder(1)]
		[Quest.Toad.GlobalizedProperties.GlobalizedDescription("KEYWORD: data-source-name")]
		[Quest.Toad.GlobalizedProperties.TrlEditor("ServerList", Quest.Toad.GlobalizedProperties.TrlDisplayType.ONLY_NAME)]
		[System.ComponentModel.Editor(typeof(Quest.Toad.GlobalizedProperties.TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Quest.Toad.GlobalizedProperties.Required(typeof(Quest.Toad.GlobalizedProperties.TrlEditor))]
		[System.Xml.Serialization.XmlIgnore]
		public Quest.Toad.Trl.ITrl ServerName
		{
			get { return _ServerNameTrl; }
			set
			{
				if (_ServerNameTrl != value)
				{
					// Clearing the schema first also clears the object name through the
					// ObjectSchema setter. That empties the column list before the new server's
					// type is looked up. The cascade only runs when a schema was set, because that
					// setter ignores a value that is already null.
					ObjectSchema = null;
					_ServerNameTrl = value;
					// This fills ServerType and ServerVersion, which every later SchemaList,
					// TableList and column query depends on.
					RefreshServerInformation();
				}
			}
		}

		/// <summary>
		/// Select
		/// </summary>
		[Quest.Toad.GlobalizedProperties.GlobalizedName("Schema")]
		[Quest.Toad.GlobalizedProperties.GlobalizedCategory(STR_OBJECT)]
		[Quest.Toad.GlobalizedProperties.PropertyChange(true)]
		[Quest.Toad.GlobalizedProperties.PropertyOrder(1)]
		[Quest.Toad.GlobalizedProperties.GlobalizedDescription("Keyword: remote-schema-name")]
		[Quest.Toad.GlobalizedProperties.TrlEditor("SchemaList", Quest.Toad.GlobalizedProperties.TrlDisplayType.ONLY_NAME)]
		[System.ComponentModel.Editor(typeof(Quest.Toad.GlobalizedProperties.TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Quest.Toad.GlobalizedProperties.Required(typeof(Quest.Toad.GlobalizedProperties.TrlEditor))]
		[System.Xml.Serialization.XmlIgnore]
		public Quest.Toad.Trl.ITrl ObjectSchema
		{
			get { return _objectSchema; }
			set
			{
				if (_objectSchema != value)
				{
					_objectSchema = value;
					// A new schema invalidates the chosen table or view. Setting ObjectName to
					// null runs RefreshColumnList, which empties the columns and raises the update
					// event.
					ObjectName = null;
				}
			}
		}

		/// <summary>
		/// Select
		/// </summary>
		[Quest.Toad.GlobalizedProperties.GlobalizedName("Name")]
		[Quest.Toad.GlobalizedProperties.GlobalizedCategory(STR_OBJECT)]
		[Quest.Toad.GlobalizedProperties.PropertyChange(true)]
		[Quest.Toad.GlobalizedProperties.PropertyOrder(2)]
		[Quest.Toad.GlobalizedProperties.GlobalizedDescription("Keyword: remote-table-name")]
		[Quest.Toad.GlobalizedProperties.TrlEditor("TableList", Quest.Toad.GlobalizedProperties.TrlDisplayType.ONLY_NAME)]
		[System.ComponentModel.Editor(typeof(Quest.Toad.GlobalizedProperties.TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Quest.Toad.GlobalizedProperties.Required(typeof(Quest.Toad.GlobalizedProperties.TrlEditor))]
		[System.Xml.Serialization.XmlIgnore]
		public Quest.Toad.Trl.ITrl ObjectName
		{
			get { return _objectName; }
			set
			{
				if (_objectName != value)
				{
					_objectName = value;
					// The columns are reloaded before the create-like check runs. A flag set by
					// DoCreateLikeModCheck therefore only affects later loads, not this one.
					RefreshColumnList();
					// The create-like check is skipped when the name is cleared, so clearing the
					// object never sets _CreateLikeModified.
					if (_objectName != null)
						DoCreateLikeModCheck(_objectName.Name);
				}
			}
		}

		/// <summary>Gets or sets the comment associated with the object.</summary>
		[Quest.Toad.GlobalizedProperties.GlobalizedName("Comment")]
		[Quest.Toad.GlobalizedProperties.GlobalizedCategory(STR_GENERAL)]
		[Quest.Toad.GlobalizedProperties.PropertyOrder(4)]
		public string Comment
		{
			get
			{
				return _Comment;
			}
			set
			{
				_Comment = value;
			}
		}

		/// <summary>Gets or sets the various options of the nickname.</summary>
		[System.ComponentModel.Browsable(false)]
		public NicknameOptionsPropertiesCollection NicknameOptions
		{
			get
			{
				return _nicknameOptions;
			}
		}

		/// <summary>Gets or sets the flag that indicates the if the nickname is new.</summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsCreate
		{
			get
			{
				return _IsCreate;
			}
			set
			{
				_IsCreate = value;
			}
		}

		/// <summary>Gets or sets the schema the nickname lives in</summary>
		[System.ComponentModel.Browsable(false)]
		public string SchemaName
		{
			get
			{
				return _SchemaName;
			}
			set
			{
				_SchemaName = value;
			}
		}

		/// <summary>Gets or sets the name of the nickname</summary>
		[System.ComponentModel.Browsable(false)]
		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}

		/// <summary>Select statement used to fill in the server type/version</summary>
		[System.ComponentModel.Browsable(false)]
		public Quest.Toad.DB2.Trl.FederatedSystem.ServerListTrl ServerList
		{
			get
			{
				// A new ServerListTrl is built on each read, at the connection type location plus
				// "SERVERNAME". RefreshServerInformation searches its FastTable by the SERVERNAME
				// column.
				Quest.Toad.Trl.ITrl trl = Connection.TypeTrl;
				string sBuilder = trl.Location + "SERVERNAME";
				Quest.Toad.DB2.Trl.FederatedSystem.ServerListTrl tRetval = new Quest.Toad.DB2.Trl.FederatedSystem.ServerListTrl(sBuilder, Connection);
				return tRetval;
			}
		}

		/// <summary>Select statement used to fill in the remote schemas</summary>
		[System.ComponentModel.Browsable(false)]
		public Quest.Toad.Trl.ITrl SchemaList
		{
			get
			{
				// With no server chosen there is nothing to query. The picker then gets null, and
				// ForceReadOnly keeps the schema field read-only anyway.
				if (ServerName == null)
				{
					return null;
				}
				Quest.Toad.Trl.ITrl trl = Connection.TypeTrl;
				string tReturn = trl.Location + @"SCHEMAS/QUEST_SCHEMA_PLACE_HOLDER/" + Quest.Toad.Trl.TrlParser.Encode(ObjectSchema);

				string strBuild;
				// ServerType picks the catalog dialect. For example, "DB2/ZOS" formats
				// Db2ZosGetSchemasQuery with the server name, and an empty type (no server row
				// found) falls through to null.
				if (ServerType == Db2UdbServerType)
				{
					strBuild = string.Format(Db2GetSchemasQuery, ServerName.Name);
				}
				else
				{
					if (ServerType == Db2ZosServerType)
					{
						strBuild = string.Format(Db2ZosGetSchemasQuery, ServerName.Name);
					}
					else
					{
						if (ServerType == OracleServerType)
						{
							strBuild = string.Format(OracleGetSchemasQuery, ServerName.Name);
						}
						else
						{
							return null;
						}
					}
				}
					
				// The command name is keyed by server, so each server gets its own command. Its
				// cache is invalidated before the command is returned.
				string commandName = Connection.TypeTrl.Location + "REMOTESCHEMAS/" + ServerName.Name;
				Quest.Toad.Trl.SqlTrl toadQuery = new Quest.Toad.Trl.SqlTrl( commandName, Connection);

				toadQuery.Statement = strBuild;
				toadQuery.InvalidateCache();
				return toadQuery;
			}
		}

		/// <summary>Select statement used to fill in the remote tables</summary>
		[System.ComponentModel.Browsable(false)]
		public Quest.Toad.Trl.ITrl TableList
		{
			get
			{
				// Returns null until a schema is chosen. ServerName is also dereferenced below, so
				// a schema without a server would throw a NullReferenceException.
				if (ObjectSchema == null)
				{
					return null;
				}
				Quest.Toad.Trl.ITrl trl = Connection.TypeTrl;
				string tReturn = trl.Location + @"TABLES/QUEST_SCHEMA_PLACE_HOLDER/" + Quest.Toad.Trl.TrlParser.Encode(ObjectSchema.Name);

				string strBuild;
				if (ServerType == Db2UdbServerType)
				{
					// The schema name is placed inside a quoted SQL literal, so its quotes are
					// doubled first. The server name is inserted as given.
					strBuild = string.Format(Db2GetSchemaObjectsQuery, ServerName.Name, EscapeSqlLiteral(ObjectSchema.Name));
				}
				else
				{
					if (ServerType == Db2ZosServerType)
					{
						strBuild = string.Format(Db2ZosGetSchemaObjectsQuery, ServerName.Name, EscapeSqlLiteral(ObjectSchema.Name));
					}
					else
					{
						if (ServerType == OracleServerType)
						{
							strBuild = string.Format(OracleGetSchemaObjectsQuery, ServerName.Name, EscapeSqlLiteral(ObjectSchema.Name));
						}
						else
						{
							return null;
						}
					}
				}

				// Keyed by both server and schema, for example ".../REMOTETABLES/SRV1/SALES" for
				// server SRV1 and schema SALES.
				string commandName = Connection.TypeTrl.Location + @"REMOTETABLES/" + ServerName.Name + @"/" + ObjectSchema.Name;
				Quest.Toad.Trl.SqlTrl toadQuery = new Quest.Toad.Trl.SqlTrl( commandName, Connection);
				toadQuery.InvalidateCache();
				toadQuery.Statement = strBuild;
				return toadQuery;
			}
		}

		/// <summary>Gets or sets the columns of the nickname</summary>
		[System.ComponentModel.Browsable(false)]
		public System.Collections.Generic.List<NicknameColumnProperties> TableColumns
		{
			get
			{
				if (_TableColumns == null)
				{
					_TableColumns = new System.Collections.Generic.List<NicknameColumnProperties>();
				}
				return _TableColumns;
			}
			set
			{
				_TableColumns = value;
			}
		}

		#endregion

		#region Private/Helper Methods

		/// <summary>Doubles single quotes so a value can be placed inside an SQL string literal</summary>
		/// <param name="value">Value</param>
		/// <returns>Escaped value</returns>
		private static string EscapeSqlLiteral(string value)
		{
			// Null passes through unchanged. Otherwise each single quote is doubled, so a'b
			// becomes a''b and can sit inside '...' in the formatted queries.
			if (value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}

		/// <summary>Builds a TRL object for the current nickname</summary>
		/// <param name="name">Name of the object</param>
		/// <returns>Trl</returns>
		private Quest.Toad.Trl.ITrl BuildNicknameTrl(string name)
		{
			// Builds a SqlTrl named NICKNAME under the connection type location, with the given
			// name set as the database object through TrlParser.
			Quest.Toad.Trl.ITrl trl = Connection.TypeTrl;
			string tReturn = trl.Location + @"NICKNAME/QUEST_SCHEMA_PLACE_HOLDER";
			Quest.Toad.Trl.TrlParser tParser = new Quest.Toad.Trl.TrlParser(tReturn);
			tParser.DatabaseObject = name;
			Quest.Toad.Trl.SqlTrl toadQuery = new Quest.Toad.Trl.SqlTrl( tParser.Trl, Connection);
			return toadQuery;
		}

		/// <summary>
		/// Sets the CreateLikeModified flag if we are in CreateLike mode and the value is empty
		/// </summary>
		/// <param name="value">The value</param>
		private void DoCreateLikeModCheck(string value)
		{
			// Only create-like mode is affected, and only by a null, empty or whitespace name.
			if (_IsCreateLike)
			{
				if (string.IsNullOrWhiteSpace(value))
				{
					_CreateLikeModified = true;
				}
			}
		}

		/// <summary>Converts an object into an int and returns it</summary>
		/// <param name="obj">Value</param>
		/// <returns>Integer value of object passed in</returns>
		private static int NotDBNullInt32(object obj)
		{
			// A DBNull value maps to 0. Anything else goes through Convert.ToInt32, which throws
			// FormatException for a non-numeric string.
			if (obj != System.DBNull.Value)
			{
				return System.Convert.ToInt32(obj);
			}
			return 0;
		}

		/// <summary>Calls any event handlers interested in knowing there is a change to the ColumnsTable</summary>
		private void TriggerOnColumnsUpdated()
		{
			// Fired even when the list was only cleared, so listeners also see the empty state.
			if (OnColumnsTableUpdated != null)
				OnColumnsTableUpdated();
		}

		/// <summary>Returns the SQL text of the columns query statement</summary>
		/// <returns>SQL statement</returns>
		private string BuildColumnSqlStatement(bool isLocal)
		{
			string tSchema = string.Empty;
			string tName = string.Empty;

			// Local lookup applies only when editing an existing nickname (not create) and the
			// create-like flag is unset. In that case the nickname's own SchemaName and Name are
			// used. Otherwise the remote ObjectSchema and ObjectName are used and must both be
			// non-null.
			if (!_IsCreate && isLocal && !_CreateLikeModified)
			{
				tSchema = SchemaName;
				tName = Name;
			}
			else
			{
				tSchema = ObjectSchema.Name;
				tName = ObjectName.Name;
			}

			// Evaluated in both branches, so ServerName must be non-null even for a local query.
			string sSetPassThru = String.Format(@"SET PASSTHRU ""{0}"";", ServerName.Name);

			// Placeholders: {0} is the passthru prefix or an empty string, {1} is the schema and
			// {2} is the table. Rows come back in COLNO order. LoadLocalColumnInformation reads
			// COLNAME, TYPENAME, LENGTH, SCALE, NULLS, REMARKS and FOR_BIT_DATA from the result.
			const string strLocalQueryUdb = @"{0}select
		          C.COLNAME,
		          C.COLNO,
		          C.Length,
		          C.Scale,
		          C.TypeName,
		          C.TypeSchema,
		          case
		            when T.TYPEID = 16 then
		              case
		                when C.SCALE > 0 then
		                    'DECIMAL(' ||
		                    SYSIBM.RTRIM(CHAR(C.LENGTH)) || ', ' ||
		                    SYSIBM.RTRIM(CHAR(C.SCALE)) || ')'
		                else
		                    'DECIMAL(' || SYSIBM.RTRIM(CHAR(C.LENGTH)) || ')'
		              end
		            when T.TYPEID in (8, 10, 20, 24, 28, 52, 84, 100, 104, 108) then C.TYPENAME
		            when T.TYPEID = 128 then 'DATALINK'
		            when T.TYPEID = 144 then 'XML'
		            when T.TYPEID in (44, 60, 56, 76, 88, 92, 124) then
		                SYSIBM.rtrim(C.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(C.LENGTH)) || CHR(41)
		            when T.TYPEID = 1 then
		                'REF(' || CHR(34) || SYSIBM.rtrim(C.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
		                CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)
		            else
		                CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.'
		                || CHR(34) || SYSIBM.rtrim(C.TYPENAME) || CHR(34)
		          end as DATATYPE,
		          C.NULLS,
		          C.IDENTITY,
		          C.GENERATED,
		          case
		            when T.TYPEID in (60, 56, 52) and C.CODEPAGE = 0 THEN 'Y'
		            else 'N'
		          end as FOR_BIT_DATA,
		          case
		            when (T.TYPEID=1) then
		              CHR(34) || SYSIBM.rtrim(SCOPE_TABSCHEMA) || CHR(34) || '.' ||
		              CHR(34) || SYSIBM.rtrim(SCOPE_TABNAME) || CHR(34)
		            else NULL
		          end as SCOPE,
		          C.KEYSEQ,
		          C.REMARKS
		        from
		          syscat.columns C
		        inner join
		          syscat.datatypes T on (T.TYPESCHEMA, T.TYPENAME) = (C.TYPESCHEMA, C.TYPENAME)
		        where
		          C.tabschema = '{1}' and C.tabname = '{2}'
		        order by C.COLNO
		        for fetch only with UR;";

			// Same result shape as the UDB query, but built from sysibm.syscolumns and
			// sysibm.sysdatatypes. It omits IDENTITY, GENERATED and SCOPE and derives FOR_BIT_DATA
			// from FOREIGNKEY = 'B'. The columns the local loader reads are all still present.
			const string strLocalQueryZOS = @"{0}select
		          C.NAME as COLNAME,
		          C.COLNO,
		          C.Length,
		          C.Scale,
		          C.TypeName,
		          C.TypeSchema,
		          case
		            when T.DATATYPEID = 16 then
		              case
		                when C.SCALE > 0 then
		                    'DECIMAL(' ||
		                    SYSIBM.RTRIM(CHAR(C.LENGTH)) || ', ' ||
		                    SYSIBM.RTRIM(CHAR(C.SCALE)) || ')'
		                else
		                    'DECIMAL(' || SYSIBM.RTRIM(CHAR(C.LENGTH)) || ')'
		              end
		            when T.DATATYPEID in (8, 10, 20, 24, 28, 52, 84, 100, 104, 108) then C.TYPENAME
		            when T.DATATYPEID = 128 then 'DATALINK'
		            when T.DATATYPEID = 144 then 'XML'
		            when T.DATATYPEID in (44, 60, 56, 76, 88, 92, 124) then
		                SYSIBM.rtrim(C.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(C.LENGTH)) || CHR(41)
		            /*when T.DATATYPEID = 1 then
		                'REF(' || CHR(34) || SYSIBM.rtrim(C.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
		                CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)*/
		            else
		                CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.'
		                || CHR(34) || SYSIBM.rtrim(C.TYPENAME) || CHR(34)
		          end as DATATYPE,
		          C.NULLS,
		          case
		            when C.FOREIGNKEY = 'B' THEN 'Y'
		            else 'N'
		          end as FOR_BIT_DATA,
		          /*C.IDENTITY,
		          C.GENERATED,
		          case
		            when T.DATATYPEID in (60, 56, 52) and C.CODEPAGE = 0 THEN 'Y'
		            else 'N'
		          end as FOR_BIT_DATA,
		          case
		            when (T.DATATYPEID=1) then
		              CHR(34) || SYSIBM.rtrim(SCOPE_TABSCHEMA) || CHR(34) || '.' ||
		              CHR(34) || SYSIBM.rtrim(SCOPE_TABNAME) || CHR(34)
		            else NULL
		          end as SCOPE,*/
		          C.KEYSEQ,
		          C.REMARKS
		        from
		          sysibm.syscolumns C
		        inner join
		          sysibm.sysdatatypes T on (T.SCHEMA, T.NAME) = (C.TYPESCHEMA, C.TYPENAME)
		        where
		          C.tbcreator = '{1}' and C.tbname = '{2}'
		        order by C.COLNO
		        for fetch only with UR;";
			string sPassTruReset = String.Format(@"SET PASSTHRU RESET; ");
			string strQueryBuild;
			// This is the exact negation of the test above, so remote names always pair with
			// passthru. Only DB2/ZOS gets its own query; every other server type, Oracle included,
			// gets the UDB catalog query.
			if (_IsCreate || !isLocal || _CreateLikeModified)
			{
				if (ServerType == Db2ZosServerType)
				{
					strQueryBuild = String.Format(strLocalQueryZOS, sSetPassThru, EscapeSqlLiteral(tSchema), EscapeSqlLiteral(tName)) + sPassTruReset;
				}
				else
				{
					strQueryBuild = String.Format(strLocalQueryUdb, sSetPassThru, EscapeSqlLiteral(tSchema), EscapeSqlLiteral(tName)) + sPassTruReset;
				}
			}
			else
			{
				// The local form runs directly against this database's syscat tables, with no
				// passthru prefix or reset.
				strQueryBuild = String.Format(strLocalQueryUdb, string.Empty, EscapeSqlLiteral(tSchema), EscapeSqlLiteral(tName));
			}

			return strQueryBuild;
		}

		/// <summary>Checks criteria for determining if we got the right property</summary>
		/// <param name="col">Column</param>
		/// <returns>True/False</returns>
		private bool ColumnPropertyMatcher(NicknameColumnProperties col)
		{
			// Matches by exact, case-sensitive name against the column named in
			// _CurrentColumnName.
			if (col.Name != _CurrentColumnName)
			{
				return false;
			}
			return true;
		}

		/// <summary>Loads the remote column options</summary>
		/// <param name="table">Column options table object</param>
		private void LoadRemoteColumnInformation(Quest.FastData.FastTable table)
		{
			NicknameColumnProperties tCol;
			// Each row holds one option of one column (COLNAME, OPTION, SETTING). Several rows for
			// the same column merge into one entry. For example, rows (C1, REMOTE_COLUMN_NAME, X)
			// and (C1, FOO, Y) give one column C1 with OriginalName X and Options [FOO=Y].
			foreach (Quest.FastData.FastRow row in table.Rows)
			{
				bool isNewCol = false;
				_CurrentColumnName = row["COLNAME"].ToString();
				tCol = TableColumns.Find(ColumnPropertyMatcher);
				if (tCol == null)
				{
					// A column seen only in the options query is created here with the nickname's
					// SchemaName. It is added to TableColumns after its option is applied.
					tCol = new NicknameColumnProperties(
						Connection,
						SchemaName,
						_IsAlter,
						false
						);
					isNewCol = true;
				}

				switch (row["OPTION"].ToString())
				{
					case "REMOTE_COLUMN_NAME":
						tCol.OriginalName = row["SETTING"].ToString();
						break;
					case "REMOTE_COLUMN_TYPE":
						tCol.RemoteDataType = row["SETTING"].ToString();
						break;
					case "REMOTE_COLUMN_TYPE_SCHEMA":
						tCol.RemoteTypeSchema = row["SETTING"].ToString();
						break;
					case "REMOTE_COLUMN_SCALE":
						tCol.RemoteScale = NotDBNullInt32(row["SETTING"]);
						break;
					case "REMOTE_COLUMN_LENGTH":
						tCol.RemoteLength = NotDBNullInt32(row["SETTING"]);
						break;
					// Any option not mapped to a dedicated property is kept as a key/value pair.
					// Repeated keys are appended again, not replaced.
					default:
						OptionProperties op = new OptionProperties
							{
								Key = row["OPTION"].ToString(),
								Value = row["SETTING"].ToString()
							};
						tCol.Options.Add(op);
						break;
				}

				// The column is added only after the switch, so a new column enters the list
				// already holding its first option.
				if (isNewCol)
				{
					TableColumns.Add(tCol);
				}
			}
		}

		/// <summary>Loads specific local column info</summary>
		/// <param name="table">Column table object</param>
		private void LoadLocalColumnInformation(Quest.FastData.FastTable table)
		{
			NicknameColumnProperties tCol;
			foreach (Quest.FastData.FastRow row in table.Rows)
			{
				bool isNewCol = false;
				_CurrentColumnName = row["COLNAME"].ToString();
				tCol = TableColumns.Find(ColumnPropertyMatcher);
				if (tCol == null)
				{
					tCol = new NicknameColumnProperties(
						Connection,
						SchemaName,
						_IsAlter,
						false
						);
					isNewCol = true;
				}
				// Both the local and the remote type, length and scale are set from the same
				// catalog row, so they start out equal.
				tCol.Name = row["COLNAME"].ToString();
				if (IsCreate)
				{
					// Only new nicknames take the current name as the original remote name.
					// Existing ones keep the OriginalName supplied by the options rows.
					tCol.OriginalName = tCol.Name;
				}
				tCol.DataType = row["TYPENAME"].ToString();
				tCol.RemoteDataType = row["TYPENAME"].ToString();
				tCol.Length = NotDBNullInt32(row["LENGTH"]);
				tCol.RemoteLength = NotDBNullInt32(row["LENGTH"]);
				tCol.Scale = NotDBNullInt32(row["SCALE"]);
				tCol.RemoteScale = NotDBNullInt32(row["SCALE"]);
				// A NULLS value of 'N' marks the column as not nullable. Any other value,
				// including DBNull converted to an empty string, leaves it nullable.
				tCol.IsNotNulls = row["NULLS"].ToString() == "N";
				tCol.LobUnit = SelectTypeControl.LOBUnits.Bytes;
				tCol.Comment = row["REMARKS"].ToString();
				tCol.IsForBitData = row["FOR_BIT_DATA"].ToString() == "Y";
				if (isNewCol)
				{
					TableColumns.Add(tCol);
				}
			}
		}

		/// <summary>Initializes and loads the columns as well as the remote column options.</summary>
		private void InitializeColumnLoader()
		{
			Quest.Toad.Trl.ITrl sCHema = Connection.TypeTrl;
			// The command name carries the server, schema and object, so each selection gets its
			// own command. All three of ServerName, ObjectSchema and ObjectName must be non-null
			// here.
			string commandName = sCHema.Location + @"LOCAL_COLUMNS/" + ServerName.Name + "/" + ObjectSchema.Name + "/" + ObjectName.Name;

			Quest.Toad.Trl.SqlTrl toadLoadCols = new Quest.Toad.Trl.SqlTrl( commandName, Connection);
			toadLoadCols.InvalidateCache();
			toadLoadCols.Statement = BuildColumnSqlStatement(true);
			// Local columns are loaded first. The options pass below then finds those same column
			// objects by name and adds its settings to them.
			LoadLocalColumnInformation(toadLoadCols.FastTable);

			commandName = sCHema.Location + @"REMOTE_COLUMNS/" + ServerName.Name + "/" + ObjectSchema.Name + "/" + ObjectName.Name;
			Quest.Toad.Trl.SqlTrl toadLoadCols2 = new Quest.Toad.Trl.SqlTrl( commandName, Connection);
			toadLoadCols2.InvalidateCache();
			// The options are filtered by the nickname's own SchemaName and Name, not by the
			// chosen remote object. Both values are escaped for the quoted literals.
			toadLoadCols2.Statement = string.Format("select * from syscat.coloptions where tabschema = '{0}' and tabname = '{1}'", EscapeSqlLiteral(SchemaName), EscapeSqlLiteral(Name));
			LoadRemoteColumnInformation(toadLoadCols2.FastTable);
		}

		/// <summary>Starts populating the grid with column info</summary>
		private void RefreshColumnList()
		{
			// Always starts from an empty list, so columns from a previous object never mix with
			// the new ones.
			TableColumns.Clear();

			if (ObjectName != null)
			{
				InitializeColumnLoader();
			}

			TriggerOnColumnsUpdated();
		}

		/// <summary>
		/// Determines whether a property should be made readonly or not
		/// </summary>
		/// <param name="property">Name of the property in question.</param>
		/// <returns>Returns true the property will be forced to readonly, otherwise returns false.</returns>
		protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor property)
		{
			// Server type and version are always display-only. The pickers follow the order
			// server, then schema, then object, and alter mode locks all three.
			switch (property.Name)
			{
				case "ServerType":
					return true;
				case "ServerVersion":
					return true;
				case "ServerName":
					if (_IsAlter)
						return true;
					break;
				case "ObjectSchema":
					if ((ServerName == null) || (_IsAlter))
						return true;
					break;
				case "ObjectName":
					if ((ServerName == null) || (ObjectSchema == null) || (_IsAlter))
						return true;
					break;
			}
			return false;
		}

		/// <summary>Clears the values of serverversion and server type</summary>
		private void ResetServerInformation()
		{
			// Empty strings match none of the server type constants, so SchemaList and TableList
			// return null after a reset.
			_ServerVersion = string.Empty;
			_ServerType = string.Empty;
		}

		/// <summary>Retrieves the servertype and serverversion from the database</summary>
		/// <remarks>
		/// <para>
		/// This needs to be called only when the servername changes
		/// </para>
		/// </remarks>
		private void RefreshServerInformation()
		{
			// Clearing the server clears the type and version too.
			if (_ServerNameTrl == null)
			{
				ResetServerInformation();
				return;
			}

			// Only the first row whose SERVERNAME equals the chosen name is used. With no match,
			// the type and version are reset.
			Quest.FastData.FastRow tempRow = ServerList.FastTable.FindFirstRow("SERVERNAME", _ServerNameTrl.Name);
			if (tempRow != null)
			{
				_ServerType = tempRow["SERVERTYPE"].ToString();
				_ServerVersion = tempRow["SERVERVERSION"].ToString();
			}
			else
			{
				ResetServerInformation();
			}
		}
		#endregion
	}

	/// <summary>The key/value pair for an option</summary>
	public sealed class OptionProperties : Quest.Toad.GlobalizedProperties.GlobalizedObject
	{
        #region Property Members

        /// <summary>
        /// Both the key and the value start as empty strings, not null, so a new option can be
        /// added to a HasDuplicates check without a null key.
        /// </summary>
        private string m_key = string.Empty;
		private string m_option = string.Empty;

        #endregion

        #region Contructor(s)

        /// <summary>Contructor</summary>
        public OptionProperties()
		{}

        #endregion

        #region Properties

        /// <summary>Gets or sets the option key (CACHE, DISTINCT, SAMEPASSWORD, etc...)</summary>
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Option")]
		[Quest.Toad.GlobalizedProperties.GlobalizedCategory(" General")]
		[Quest.Toad.GlobalizedProperties.PropertyOrder(1)]
		[Quest.Toad.GlobalizedProperties.PropertyChange(true)]
		public string Key
		{
			get
			{
				return m_key;
			}
			set
			{
				m_key = value;
			}
		}

		/// <summary>Gets or sets the option value (Y/N, definition, etc...)</summary>
		[Quest.Toad.GlobalizedProperties.GlobalizedName("Value")]
		[Quest.Toad.GlobalizedProperties.GlobalizedCategory(" General")]
		[Quest.Toad.GlobalizedProperties.PropertyOrder(2)]
		[Quest.Toad.GlobalizedProperties.PropertyChange(true)]
		public string Value
		{
			get
			{
				return m_option;
			}
			set
			{
				m_option = value;
			}
		}

        #endregion
    }

    /// <summary>Collection of the options properties</summary>
    public class NicknameOptionsPropertiesCollection : System.ComponentModel.BindingList<OptionProperties>
	{
        #region Public Methods

        /// <summary>Checks the collection for duplicate keys</summary>
        /// <returns>true if there are duplicate keys, alerting the user</returns>
        public bool HasDuplicates()
		{
			// A SortedList with the default string comparer is used only as a seen-keys set. Keys
			// that differ by case, such as CACHE and cache, count as distinct. A null key makes
			// IndexOfKey throw ArgumentNullException.
			System.Collections.Generic.SortedList<string, string> basicKeyList = new System.Collections.Generic.SortedList<string, string>();

			foreach (OptionProperties key in this)
			{
				// Stops at the first repeat. For example, keys CACHE, DISTINCT, CACHE return true
				// on the third item, and an empty collection returns false.
				if (basicKeyList.IndexOfKey(key.Key) == -1)
				{
					basicKeyList.Add(key.Key, key.Value);
				}
				else
				{
					return true;
				}
			}
			return false;
		}

        #endregion
    }
}
