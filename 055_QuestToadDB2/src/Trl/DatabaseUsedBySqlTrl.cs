/*
 * Lists the objects stored in one database: tables and similar objects, indexes and table spaces.
 * It queries the catalog with the database name as the only parameter. The constructor assigns the
 * static Sql built by Init, so Init has to run first or the node gets a null query. When a query
 * completes, MyQueryDone sets captions, renames TYPE to OBJECT TYPE and translates the type text
 * for the connection.
 */
using System;
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Dov;
using Quest.Toad.Grids;
using Quest.Toad.Common.Highlighting;
using Quest.Toad.Db.Oracle;
using Quest.Toad.Util;
using Quest.Toad.Plugins;
using Quest.FastData;
using static Quest.Toad.DB2.DB.DB2Captions;

namespace Quest.Toad.DB2.Trl
{
	public sealed class DatabaseUsedBySqlTrl : ShowListTrl
	{
		#region QUERIES

		/// <summary>
		/// Built once by Init and shared by every instance.
		/// </summary>
		private static Sql sqlDatabaseUsedBy;
		/// <summary>
		/// The single ? marker receives the database name. Table TYPE codes become labels, for
		/// example T becomes Table, and codes not listed yield null. UNION together with GROUP BY
		/// removes duplicate rows, and WITH UR reads uncommitted data.
		/// </summary>
		private static string sqlStringDatabaseUsedBy = @"with result (DB)
          as (select cast(? as varchar(128)) from sysibm.sysdummy1),
          objects ( OWNER, NAME, TYPE)
          as
          (
            SELECT 		            
	            SYSIBM.RTRIM(CREATOR) AS CREATOR, 
              NAME, 
              CASE TYPE            
               WHEN 'T' THEN 'Table'
               WHEN 'V' THEN 'View'
               WHEN 'A' THEN 'Alias'
               WHEN 'M' THEN 'MQ Table'
               WHEN 'G' THEN 'Global temp table'
               WHEN 'X' THEN 'Auxiliary Table'
              END
            FROM SYSIBM.SYSTABLES			 
            WHERE
              DBNAME = (select DB from result)
			      UNION
			      SELECT 		            
	            SYSIBM.RTRIM(CREATOR) AS CREATOR, SYSIBM.RTRIM(NAME) AS NAME, 'Index'           
            FROM SYSIBM.SYSINDEXES			 
            WHERE
              DBNAME = (select DB from result) 	
            UNION
            SELECT 
              SYSIBM.RTRIM(CREATOR) as CREATOR, SYSIBM.RTRIM(NAME) AS NAME, 'Tablespace'
            FROM SYSIBM.SYSTABLESPACE
            WHERE   
              DBNAME = (select DB from result)                                                 
          )          
          select owner, name, type from objects
          group by type, owner, name
          FOR FETCH ONLY WITH UR";

		#endregion QUERIES

		#region Static Functions

		public static void Init()
		{
			// Registers the query under the key DatabaseUsedBy for "DB2ZOS" "8.1", as given.
			sqlDatabaseUsedBy = new Sql(typeof(DatabaseUsedBySqlTrl), "DatabaseUsedBy", "Database used by",
				sqlStringDatabaseUsedBy, "DB2ZOS", "8.1");
		}

		#endregion Static Functions

		public DatabaseUsedBySqlTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);
			this.Sql = sqlDatabaseUsedBy;
			this.Description = Global.GetString("Used By");
			this.Name = Quest.Toad.DB2.DB.DB2Captions.UsedBy;
			this.HelpTopic = "24";
			this.HelpFile = "TS90.chm";

			// Only the parsed object name is bound, matching the single ? marker.
			this.Parameters = new object[] { parser.DatabaseObject };
			// The grid and the callback that creates trls from it both come from
			// SimpleGridViewControl.
			this.ShowCallback = Quest.Toad.DB2.Dov.SimpleGridViewControl.CreateControl;
			this.CreateTrlCallback += Quest.Toad.DB2.Dov.SimpleGridViewControl.CreateDependencyTrl;
			// Subscribed in the constructor, so every query this instance runs gets relabelled.
			this.QueryDone += new EventHandler(MyQueryDone);
		}

		public void MyQueryDone(object sender, EventArgs e)
		{
			// get all columns from FastTable
			FastTable table = TrlUtil.GetDataTable(sender);
			// If there is no FastTable, then ther was something wrong in the query execution. Do nothing, exception was already throwed.
			if (table == null)
				return;

			// set compoct names of columns
			TrlUtil.SetColumnCaption(table, "NAME", Quest.Toad.DB2.DB.DB2Captions.Name);
			
			// TYPE must be renamed before translation, because TranslateDB2ObjectTypeName is given
			// the new name OBJECT TYPE.
			TrlUtil.SetColumnCaption(table, "OWNER", Quest.Toad.DB2.DB.DB2Captions.Owner);
			TrlUtil.SetColumnName(table, "TYPE", "OBJECT TYPE", Quest.Toad.DB2.DB.DB2Captions.ObjectType);
			DB2DependencyTrl.TranslateDB2ObjectTypeName(table, "OBJECT TYPE", this.Connection);
		}


	}// end DatabaseUsedBySqlTrl
}
