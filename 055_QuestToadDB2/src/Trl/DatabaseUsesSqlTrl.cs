/*
 * Lists what one database uses: its data and index buffer pools and its storage group, all read
 * from the database's catalog row. The constructor assigns the static Sql built by Init, so Init
 * has to run first. Every row's owner is empty, so after captions are set and TYPE is renamed, the
 * OWNER column is hidden and the type text is translated.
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
	public sealed class DatabaseUsesSqlTrl : ShowListTrl
	{
		#region QUERIES

		/// <summary>
		/// Built once by Init and shared by every instance.
		/// </summary>
		private static Sql sqlDatabaseUses;
		/// <summary>
		/// Three SELECTs read the same catalog row, and UNION merges them, so a buffer pool used
		/// for both data and indexes appears once. Owner is the empty string in every row.
		/// </summary>
		private static string sqlStringDatabaseUses
			=
			@"with result (DB)
          as (select cast(? as varchar(128)) from sysibm.sysdummy1),
          objects ( OWNER, NAME, TYPE)
          as
          (
            SELECT DISTINCT 
               '', BPOOL, 'Bufferpool'
            FROM SYSIBM.SYSDATABASE
            WHERE NAME = (select DB from result)
            UNION
            SELECT DISTINCT 
               '', INDEXBP, 'Bufferpool'
            FROM SYSIBM.SYSDATABASE
            WHERE NAME = (select DB from result)
            UNION
            SELECT DISTINCT 
	           '', STGROUP, 'Storage Group'
            FROM SYSIBM.SYSDATABASE
            WHERE NAME = (select DB from result)                                  
          )          
          select owner, name, type from objects
          FOR FETCH ONLY WITH UR";


		#endregion QUERIES

		#region Static Functions

		public static void Init()
		{
			sqlDatabaseUses = new Sql(typeof(DatabaseUsesSqlTrl), "DatabaseUses", "Database uses",
				sqlStringDatabaseUses, "DB2ZOS", "8.1");

		}

		#endregion Static Functions

		public DatabaseUsesSqlTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);
			this.Sql = sqlDatabaseUses;
			this.Description = Global.GetString("Uses");
			this.Name = Quest.Toad.DB2.DB.DB2Captions.Uses;
			this.HelpTopic = "24";
			this.HelpFile = "TS90.chm";

			// The parsed database name is bound to the single ? marker.
			this.Parameters = new object[] { parser.DatabaseObject };
			this.ShowCallback = Quest.Toad.DB2.Dov.SimpleGridViewControl.CreateControl;
			this.CreateTrlCallback += Quest.Toad.DB2.Dov.SimpleGridViewControl.CreateDependencyTrl;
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
			TrlUtil.SetColumnCaption(table, "OWNER", Quest.Toad.DB2.DB.DB2Captions.Owner);
			TrlUtil.SetColumnName(table, "TYPE", "OBJECT TYPE", Quest.Toad.DB2.DB.DB2Captions.ObjectType);
			// Accepts the caption and rename edits before the column is hidden and the types are
			// translated.
			table.AcceptChanges();
			// The query never fills OWNER, so the column has nothing to show.
			TrlUtil.HideColumn(table, "OWNER");
			DB2DependencyTrl.TranslateDB2ObjectTypeName(table, "OBJECT TYPE", this.Connection);


		}

	}// end DatabaseUsesSqlTrl
}
