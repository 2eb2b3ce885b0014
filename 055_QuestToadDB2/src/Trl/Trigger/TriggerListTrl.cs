/*
 * Lists triggers, optionally for one schema, from syscat.triggers for the DB2 connection type and
 * from sysibm.systriggers for DB2ZOS. Init registers the "TRIGGER" key with factories for this
 * list and for TriggerTrl. The filter class and the extra columns offered depend on
 * Connection.Type, and each query variant is tagged with a connection type and version. Done
 * applies the default columns, then replaces the coded TrigTime, TrigEvent, Granularity and Valid
 * values with localized words.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.Trl;

using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Trigger
{
	/// <summary>
	/// TriggerListTrl class
	/// </summary>
	[DB2InitStep(Loading.InitPriority.Low)]
	public sealed class TriggerListTrl :
		DB2BaseSubSchemaObjectListTrl, ITrlListSource, ITrlExtraColumnsAvailable
	{
		/// <summary>
		/// TriggerListTrl constructor
		/// </summary>
		/// <param name="conn">DataConnection</param>
		/// <param name="schemaName">Schema</param>
		public TriggerListTrl(IConnection conn, string schemaName = null) :
			this(CombineLocation(conn.TypeTrlPath, ConstTypePrefix, schemaName), conn)
		{
			CheckStringIsNotTrl(schemaName);
		}

		private TriggerListTrl(string trl, IConnection conn) :
			base(GlobalString.Triggers, 113, "145", trl, conn)
		{
		}
		
		#region BaseSqlTrl members
		/// <summary>
		/// Generates Sql             
		/// </summary>
		/// <returns>Sql</returns>
		protected internal override Sql GenerateSql()
		{
			// The Sql object starts empty and is keyed by the full type name; each Add below
			// contributes one variant.
			Sql sql = new Sql(GetType(), GetType().FullName, "List of triggers");
			// COALESCE(?, TrigSchema) lets a null schema parameter compare each row's schema with
			// itself, so one text serves both the all-schema and the single-schema list. Type
			// becomes the PL/SQL marker when SYSCAT.TRIGDEP has a row with BTYPE 'K' for the
			// trigger, and the SQL marker otherwise.
			sql.Add(@"
SELECT {{Count(Start)}} TrigName, TrigSchema,
    Definer, TabName, TabSchema, TrigTime, TrigEvent,
    Granularity, Valid, Qualifier, Func_Path, Create_Time, 
    Remarks,

    CASE WHEN EXISTS (
        SELECT 1 FROM SYSCAT.TRIGDEP td
        WHERE td.TRIGSCHEMA = t.TRIGSCHEMA
        AND td.TRIGNAME = t.TRIGNAME
        AND td.BTYPE = 'K') THEN '" + DB2Constants.TYPE_PLSQL + "' ELSE '" + DB2Constants.TYPE_SQL + @"' END AS Type
{{Count(End)}}

FROM syscat.triggers t
WHERE TrigSchema =  COALESCE(?, TrigSchema)
{{Filter}}
{{Count(Start)}}
ORDER BY TrigSchema, TrigName
{{Count(End)}} 
FOR FETCH ONLY WITH UR", DB2Constants.DTYPE_DB2, DB2Constants.VERSION_8_1);

			// Columns are right-trimmed and aliased to the same names the DB2 query returns, so
			// the caption and value maps fit both. Valid is always 'Y' and Func_Path is always
			// empty here because they are constants. Only rows with seqno 0 or 1 are read.
			sql.Add(@"
SELECT {{Count(Start)}} sysibm.rtrim(name) as TrigName,
    sysibm.rtrim(Schema) as TrigSchema,
    sysibm.rtrim(CreatedBy) as Definer,
    TBName as TabName, sysibm.rtrim(TBOwner) as TabSchema,
    TrigTime, TrigEvent, Granularity, 'Y' as Valid,
    sysibm.rtrim(Owner) as Qualifier,
    '' as Func_Path, CreatedTS as Create_Time, DBID, OBID,
    Remarks {{Count(End)}}
FROM sysibm.systriggers
WHERE seqno IN (0, 1) AND Schema =  COALESCE(?, Schema)
{{Filter}}
{{Count(Start)}} ORDER BY Schema, Name {{Count(End)}}
FOR FETCH ONLY WITH UR", DB2Constants.DTYPE_DB2ZOS, DB2Constants.VERSION_8_1);

			return sql;
		}

		/// <summary>
		/// Name of TriggerListTrl
		/// </summary>
		public override string Name
		{
			get { return GlobalString.Triggers; }
		}

		#endregion

		#region Factory
		/// <summary>
		/// Initializes Trl object. Must be called from its DB2Provider 
		/// </summary>
		public static void Init()
		{
			DB2ObjectTypeInfo.Register(ConstTypePrefix, GlobalString.Trigger, GlobalString.Triggers, delegate(IConnection conn, string schema)
			{
				return new TriggerListTrl(conn, schema);
			},
			delegate(string trl, IConnection conn)
			{
				return new TriggerTrl(trl, conn);
			});
		}
		#endregion

		#region ITrlSource Members
		/// <summary>
		/// Sources available
		/// </summary>
		public bool Sources
		{
			get { return true; }
		}
		#endregion

		#region ITrl Members
		/// <summary>
		/// Caption of TriggerListTrl
		/// </summary>
		public string Caption
		{
			get { return Name; }
		}

		/// <summary>
		/// Trigger has no deeper TRL location
		/// </summary> 
		public string DeeperTrlLocation
		{
			get { return null; }
		}
		#endregion

		/// <summary>
		/// Returns the filter description class for the connection's flavour. For any other
		/// connection type it returns null.
		/// </summary>
		public override Type FilterInfoType
		{
			get
			{
				if (Connection.Type == DB2Constants.DTYPE_DB2ZOS)
					return typeof(TriggerFilterInfo);
				if (Connection.Type == DB2Constants.DTYPE_DB2)
					return typeof(TriggerFilterInfoLUW);
				else
					return null;
			}
		}

		/// <summary>
		/// Both queries place {{Filter}} after an open WHERE clause, which is why the connective is
		/// AND.
		/// </summary>
		protected override string FilterString 
		{
			get{ return "AND"; }
		}

		/// <summary>
		/// The second argument matches the column's zero-based position in the matching query. For
		/// example, Remarks is "12" in the DB2 select but "14" in the z/OS select, where DBID and
		/// OBID precede it. Connections of any other type get an empty list.
		/// </summary>
		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> availableColumns = new List<TrlExtraColumn>();
				if (Connection.Type == DB2Constants.DTYPE_DB2)
				{
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Schema, "1", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Definer, "2", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.TableName, "3", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.TableSchema, "4", false));
					// Type is column 13 of the DB2 query and is offered only in PL/SQL
					// compatibility mode. It is also the only entry whose third argument is true.
					// The cast requires the connection to be a DB2ToadConnection.
					if (((DB2ToadConnection)Connection).DBIsPLSQLCompat())
					{
						availableColumns.Add(new SimpleExtraColumn(DB2Captions.Type, "13", true));
					}
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Time, "5", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Event, "6", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Granularity, "7", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Valid, "8", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Qualifier, "9", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.FunctionPath, "10", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Created, "11", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "12", false));
				}
				else if (Connection.Type == DB2Constants.DTYPE_DB2ZOS)
				{
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Schema, "1", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Definer, "2", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.TableName, "3", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.TableSchema, "4", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Time, "5", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Event, "6", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Granularity, "7", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Valid, "8", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Qualifier, "9", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.FunctionPath, "10", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Created, "11", false));
					// DBID and OBID exist only in the z/OS select, at positions 12 and 13, and
					// their labels come from localized literals rather than DB2Captions.
					availableColumns.Add(new SimpleExtraColumn(Util.Global.GetString("DBID"), "12", false));
					availableColumns.Add(new SimpleExtraColumn(Util.Global.GetString("OBID"), "13", false));
					availableColumns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "14", false));
				}
				return availableColumns;
			}
		}
		
		/// <summary>
		/// Each inner map turns a stored code into a localized label for its column. In the Valid
		/// map, the inoperative code is shown as "Invalid".
		/// </summary>
		protected override void Done(object sender, EventArgs args)
        {
			TrlUtil.ProcessDefaultColumns(this);
			TrlUtil.SetCellValues(FastTable,
				new Dictionary<string, IDictionary<string, string>>
				{
					{ 
						Columns.TrigTime, 
						new Dictionary<string, string>
                        { 
                            { DB2Constants.TD_AFTER, Util.Global.GetString("After")},
                            { DB2Constants.TD_BEFORE, Util.Global.GetString("Before")},            
                            { DB2Constants.TD_INSTEAD, Util.Global.GetString("Instead")}            
						}
					},
					{ 
						Columns.TrigEvent, 
						new Dictionary<string, string>
                        { 
                            { DB2Constants.TE_INSERT, Util.Global.GetString("Insert")},
                            { DB2Constants.TE_UPDATE, Util.Global.GetString("Update")},
                            { DB2Constants.TE_DELETE, Util.Global.GetString("Delete")},
                            { DB2Constants.TE_MULTIPLE, Util.Global.GetString("Multiple events")}
						}
					},
					{
						Columns.Granularity,
						new Dictionary<string, string>
                        { 
                            { DB2Constants.GR_STATEMENT, Util.Global.GetString("Statement")},
                            { DB2Constants.GR_ROW, Util.Global.GetString("Row")}
						}
					},
					{
						Columns.Valid,
						new Dictionary<string, string>
                        { 
                            { DB2Constants.V_VALID, Util.Global.GetString("Valid")},
                            { DB2Constants.V_INOPERATIVE, Util.Global.GetString("Invalid")}
						}
					}
				});
			base.Done(sender, args);
        }
		#region Fields
		/// <summary>
		/// Serves as the registration key in Init and as the path segment in the public
		/// constructor.
		/// </summary>
		private const string ConstTypePrefix = "TRIGGER";
		#endregion
	}

}
