/*
 * Lists Oracle functions, either in one schema named by the parsed path or across all schemas,
 * using SQL texts kept per server version and per DBA or non-DBA role. Init fills the shared
 * static Sql objects and has to run before any instance is built, because the all-schemas branch
 * of the constructor copies listAllFunctionsSql as it stands at that moment. Query results are
 * wrapped in a FilterLiveCache, and CreateTrl turns each row into a FunctionTrl child whose path
 * depends on whether a schema was given. The interface members at the end return fixed answers.
 */
using System;
using System.Collections.Generic;


using Quest.FastData;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Common;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Procedures
{
	public class FunctionListTrl : SqlTrl
													, ITrlImages
													, ITrlHelpTopic
													, ITrlListSource
													, ITrlTypeExtended
													, ITrlExtraColumnsAvailable
	{
		/// <summary>
		/// Set only when a schema is present, so the all-schemas list keeps the default 0.
		/// </summary>
		private int imageIndex;

		private static Sql listAllFunctionsSql;

		/// <summary>
		/// Column order matters to CreateTrl: index 0 is object_name and index 8 is owner, the last
		/// selected column.
		/// </summary>
		private static string listAllFuntionsAll = @"SELECT {{Count(Start)}} object_name, object_type, 
		DECODE (status,'VALID', 'true', 'false') valid, 
		last_ddl_time, 
		object_id, 
		created, 
		NVL((SELECT 
  DECODE(NVL(c.debuginfo, 'F'),'T', 'true', 'F','false')
FROM 
  sys.all_probe_objects c WHERE c.object_id = o.object_id), 'false'), 
		STATUS, owner {{Count(End)}}
	FROM 
	  SYS.all_objects o	
	WHERE 
		object_type = 'FUNCTION' 
		{{Filter}} {{Count(Start)}} 
	ORDER BY owner, object_name  {{Count(End)}}";

		/// <summary>
		/// Same layout as the query above, but it reads SYS.dba_objects and is registered for the
		/// DBA role.
		/// </summary>
		private static string listAllFuntionsDba = @"SELECT {{Count(Start)}} object_name, object_type, 
		DECODE (status,'VALID', 'true', 'false') valid, 
		last_ddl_time, 
		object_id, 
		created, 
		NVL((SELECT 
  DECODE(NVL(c.debuginfo, 'F'),'T', 'true', 'F','false')
FROM 
  sys.all_probe_objects c WHERE c.object_id = o.object_id), 'false'), 
		STATUS, owner {{Count(End)}}
	FROM 
	  SYS.dba_objects o
	WHERE 
		object_type = 'FUNCTION' 
		{{Filter}} {{Count(Start)}} 	ORDER BY owner, object_name  {{Count(End)}}";

		public FunctionListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			// With a schema, the per-schema queries in CommonSql.ListFunctions are used and the
			// schema is bound as every parameter; without one, the all-schemas query runs with no
			// parameters.
			if (Parser.Schema != null)
			{
				Name = ProcedureListTrl.ConvertTypeName(parser.Type);
				Parameters = new[] { parser.Schema, parser.Schema, parser.Schema };
				// Name reads back through the getter override below as GlobalString.Functions, so
				// for schema SCOTT the description is that text followed by " SCOTT".
				Description = String.Format("{0} {1}", Name, parser.Schema);
				Sql         = CommonSql.ListFunctions;
				imageIndex  = ProcedureListTrl.GetImageIndex(parser.Type);
			}
			else
			{
				Sql = listAllFunctionsSql;
				Description = GlobalString.Functions;
			}
		}


		/// <summary>
		/// authid comes from a left join to all_procedures: a matched row with a null authid gives
		/// CURRENT_USER, and no matching row gives null. ORDER BY 2, 1 sorts by object_type and
		/// then object_name, and because the type is always FUNCTION this amounts to sorting by
		/// name.
		/// </summary>
		private static string sqlFunctions9iAll = @"SELECT {{Count(Start)}} a.object_name, a.object_type,
 DECODE (a.status, 'VALID', 'true', 'false') as valid,
       a.last_ddl_time,
       a.object_id,
       a.created,
       case nvl (b.debuginfo, 'F')
         when 'F' then 'false'
         when 'T' then 'true'
         else 'false'
       end as debuginfo,
       case
         when c.owner is not null
           then nvl (c.authid, 'CURRENT_USER')
         else null
       end as authid,
       a.status  {{Count(End)}}  
from all_objects a
  left outer join sys.all_probe_objects b on (a.object_id = b.object_id)
  left outer join all_procedures c
   on (c.owner = a.owner and c.object_name = a.object_name)
 WHERE a.owner = :f1 AND a.object_type = 'FUNCTION'
 {{Filter}} {{Count(Start)}} ORDER BY 2, 1 {{Count(End)}}";

		private static string sqlFunctions9iDba = @"SELECT {{Count(Start)}} a.object_name, a.object_type,
 DECODE (a.status, 'VALID', 'true', 'false') as valid,
       a.last_ddl_time,
       a.object_id,
       a.created,
       case nvl (b.debuginfo, 'F')
         when 'F' then 'false'
         when 'T' then 'true'
         else 'false'
       end as debuginfo,
       case
         when c.owner is not null
           then nvl (c.authid, 'CURRENT_USER')
         else null
       end as authid,
       a.status   {{Count(End)}}
from dba_objects a
  left outer join sys.all_probe_objects b on (a.object_id = b.object_id)
  left outer join all_procedures c
   on (c.owner = a.owner and c.object_name = a.object_name)
 WHERE a.owner = :f1 AND a.object_type = 'FUNCTION'
 {{Filter}} {{Count(Start)}} ORDER BY 2, 1 {{Count(End)}}";

		/// <summary>
		/// The 8.1 variants select NULL AUTHID so their columns line up with the 9.0 queries.
		/// </summary>
		private static string sqlFunctions8iAll = @"SELECT {{Count(Start)}} object_name, object_type, 
			DECODE (status, 'VALID', 'true', 'false') valid, 
			last_ddl_time, 
			object_id, 
			created, 
			NVL((select DECODE(NVL (c.debuginfo, 'F'),  
      			'T', 'true', 'F', 
      			'false') 
      		from sys.all_probe_objects c 
      		where c.object_id = o.object_id), 'false') debuginfo,
			NULL AUTHID , STATUS {{Count(End)}}
		FROM SYS.all_objects o
		WHERE o.owner  = :f1 AND 
		o.object_type = 'FUNCTION' {{Filter}} 
		{{Count(Start)}} ORDER BY 2, 1 {{Count(End)}}";
		
		private static string sqlFunctions8iDba = @"SELECT {{Count(Start)}} object_name, object_type, 
			DECODE (status, 'VALID', 'true', 'false') valid, 
			last_ddl_time, 
			object_id, 
			created, 
      NVL((select DECODE(NVL (c.debuginfo, 'F'),  
      			'T', 'true', 'F', 
      			'false') 
      		from sys.all_probe_objects c 
      		where c.object_id = o.object_id), 'false') debuginfo,
			NULL AUTHID , STATUS {{Count(End)}}
		FROM SYS.dba_objects o
		WHERE o.owner  = :f1 AND
		object_type = 'FUNCTION' {{Filter}}
		{{Count(Start)}} ORDER BY 2, 1 {{Count(End)}}";

		public FunctionListTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		protected override object EncapsulateData(object data)
		{
			FilterLiveCache cache = new FilterLiveCache(this, data);
			return cache;
		}

		/// <summary>
		/// The per-schema list gets both 9.0 and 8.1 texts for each role, while the all-schemas
		/// list gets only 8.1 texts.
		/// </summary>
		public static void Init()
		{
			CommonSql.ListFunctions.Add(sqlFunctions9iDba, "Oracle", "9.0", "DBA");
			CommonSql.ListFunctions.Add(sqlFunctions9iAll, "Oracle", "9.0", "NONDBA");
			CommonSql.ListFunctions.Add(sqlFunctions8iDba, "Oracle", "8.1", "DBA");
			CommonSql.ListFunctions.Add(sqlFunctions8iAll, "Oracle", "8.1", "NONDBA");

			listAllFunctionsSql = new Sql(typeof(FunctionListTrl), "ListAllFunctions", "List all functions in the server instance");
  	  listAllFunctionsSql.Add(listAllFuntionsDba, "Oracle", "8.1", "DBA");
  	  listAllFunctionsSql.Add(listAllFuntionsAll, "Oracle", "8.1", "NONDBA");
		}

		public override string Name
		{
			get { return GlobalString.Functions; }
		}

		/// <summary>
		/// In all-schemas mode the path is Location/owner/name, built from row[8] and row[0] with
		/// trailing spaces trimmed before encoding, and the child is told to show its schema. In
		/// schema mode only row[0] is appended, encoded without trimming.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			FunctionTrl f;
			if (Parser.Schema == null)
			{
				f = new FunctionTrl(Location + "/" + TrlParser.Encode(row[8].ToString().TrimEnd()) + "/"
				                    + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
				f.ShowSchema = true;
			}
			else
				f = new FunctionTrl(Location + "/" + TrlParser.Encode(row[0]), Connection);
			return f;
		}

		#region ITrlImages members
		public int ImageIndex
		{
			get { return imageIndex; }
		}

		public int SelectedImageIndex
		{
			get { return imageIndex; }
		}

		public int StateImageIndex
		{
			// -1 means this node has no state image.
			get { return -1; }
		}
		#endregion

		#region ITrlHelpTopic Members
		public string HelpTopic
		{
			get { return "";}
		}

		public string HelpFile
		{
			get { return "";}
		}
		#endregion

		#region ITrlListSource Members

		public bool Sources
		{
			get
			{
				return true;
			}
		}

		public string Caption
		{
			get { return Description; }
		}

		public string DeeperTrlLocation
		{
			get { return null; }
		}
		#endregion

		#region ITrlExtraColumnsAvailable Members
		/// <summary>
		/// A new list is built on every read, so callers may change it freely.
		/// </summary>
		public virtual List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> cols = new List<TrlExtraColumn>();
				cols.Add(new SimpleExtraColumn(Global.GetString("Status"), "STATUS", false));
				// "3" points to column index 3, last_ddl_time, in the select lists. STATUS is
				// referred to by column name instead.
				cols.Add(new SimpleExtraColumn(Global.GetString("Last DDL"), "3", false));
				return cols;
			}
		}

		#endregion

		#region ITrlTypeExtended Members

		public bool AvailableInSchema(string schema)
		{
			return true;
		}

		public bool SupportsAllSchemas
		{
			get { return true; }
		}

		public bool InSchema
		{
			get { return true; }
		}

		public string ParentDescription
		{
			get { return null; }
		}

		public string SubFolder
		{
			get { return null; }
		}

		public bool SupportsColumnCategories
		{
			get { return false; }
		}
		#endregion
	}
}
