/*
 * Shows the containers of one LUW DB2 tablespace. On version 9 or later, or on 8.2.2 or later with
 * SNAP_GET table functions, the base SQL path runs whichever registered query variant fits the
 * version. Otherwise it falls back to TSContainers, limited to the partitions of the tablespace's
 * partition group, and copies that DataTable into FastTable itself. Both paths end with captioning
 * and value substitution, which turn container type and accessible codes into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Common;
using Quest.Toad.Util;
using Quest.Toad.ToadGrid;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using System.Windows.Forms;

using System.Data;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Tablespace
{
	public sealed class TablespaceContainerSQLTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		#region SQL
		private static Sql sqlContainers;
		/// <summary>
		/// The 8.1 variant reads the snap_get_container table function and converts CONTAINER_TYPE
		/// and ACCESSIBLE with CHAR.
		/// </summary>
		private static string strContainerQuery =
			@"select 
        DBPARTITIONNUM,        
        STRIPE_SET,
        CONTAINER_NAME,    
        CONTAINER_ID,      
        CHAR(CONTAINER_TYPE) as CONTAINER_TYPE,    
        TOTAL_PAGES,       
        USABLE_PAGES,      
        CHAR(ACCESSIBLE) AS ACCESSIBLE        
      from table(snap_get_container('',-2)) as t 
      where t.TBSP_NAME = ?
      order by 1, 2, 3
      for fetch only with UR";
		/// <summary>
		/// The 9.1 variant reads the SYSIBMADM.SNAPCONTAINER view, where CONTAINER_TYPE comes back
		/// as a name rather than a number.
		/// </summary>
		private static string strContainerQuery_v91 =
		@"select 
        DBPARTITIONNUM,        
        STRIPE_SET,
        CONTAINER_NAME,    
        CONTAINER_ID,      
        CONTAINER_TYPE,    
        TOTAL_PAGES,       
        USABLE_PAGES,      
        char(ACCESSIBLE) AS ACCESSIBLE        
      from SYSIBMADM.SNAPCONTAINER
      where TBSP_NAME = ?
      order by 1, 2, 3
      for fetch only with UR";
		/// <summary>
		/// The 10.1 variant reads MON_GET_CONTAINER with the same column list.
		/// </summary>
		private static string strContainerQuery_v101 =
		@"select 
        t.DBPARTITIONNUM,        
        t.STRIPE_SET,
        t.CONTAINER_NAME,    
        t.CONTAINER_ID,      
        t.CONTAINER_TYPE,    
        t.TOTAL_PAGES,       
        t.USABLE_PAGES,      
        char(t.ACCESSIBLE) AS ACCESSIBLE        
      from TABLE(MON_GET_CONTAINER('',-1)) AS t
      where t.TBSP_NAME = ?
      order by 1, 2, 3
      for fetch only with UR";
		#endregion SQL

		public TablespaceContainerSQLTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlContainers;
			TrlParser parser = new TrlParser(trl);
			this.Parameters = new object[] { parser.DatabaseObject };
			Name = DB2Captions.Containers;
		}

		/// <summary>
		/// The Sql object picks among the three variants registered here by DB2 version: 8.1, 9.1
		/// and 10.1.
		/// </summary>
		public static void Init()
		{
			sqlContainers = new Sql(typeof(TablespaceContainerSQLTrl), "TablespaceContainers", "Tablespace containers", strContainerQuery, "DB2", "8.1");
			sqlContainers.Add(strContainerQuery_v91, "DB2", "9.1");
			sqlContainers.Add(strContainerQuery_v101, "DB2", "10.1");
		}

		/// <summary>
		/// Counts SYSPROC table functions named SNAP_GET%. The query runs on a connection taken
		/// without a transaction that is rolled back first and always released in finally. Any
		/// exception, or a zero count, yields false.
		/// </summary>
		public static bool HasSnapGetFunctions(IConnection conn)
		{
			bool Has = false;
			string SQL = @"Select count(*) from SYSCAT.ROUTINES 
             where RoutineSchema = 'SYSPROC' and RoutineName LIKE 'SNAP_GET%' and
                   RoutineType = 'F' and FunctionType = 'T'";

			IFastDataAdapter adapter = null;
			FastTable tblFunc = new FastTable();
			System.Data.IDbConnection dbc = ((Quest.Toad.Db.Connection)conn).DbWithoutTransaction();

			conn.RollbackConnection(dbc);
			try
			{
				adapter = conn.Adapter(dbc, SQL);
				adapter.Fill(tblFunc);
				if (tblFunc.Rows.Count > 0 && (int)tblFunc.Rows[0][0] > 0)
					Has = true;
			}
			catch { }
			finally
			{
				conn.Release(dbc);
			}

			return Has;
		}

		protected override Control GetControl(Control previous)
		{
			BaseGridViewControl control;
			if (previous is BaseGridViewControl)
			{
				control = (BaseGridViewControl)previous;
			}
			else
			{
				control = new BaseGridViewControl();
			}
			control.Trl = this;
			return control;
		}

		protected override void ExecuteQuery()
		{
			// Example: version 8.2.2 with the functions present takes the base path, while 8.1 or
			// 8.2.1 takes the TSContainers fallback.
			if ((Connection.Version >= Constants.Versions.V9) || ((Connection.Version >= new DatabaseVersion(8, 2, 2) && HasSnapGetFunctions(Connection))))
			{
				base.ExecuteQuery();
			}
			else
			{
				try
				{
					TSContainers ts = new TSContainers(base.Parser.DatabaseObject, ((DB2ToadConnection)Connection).Database,
					                                   ((DB2ToadConnection)Connection).User, ((DB2ToadConnection)Connection).Password, true);

					// The properties path uses QUEST_SCHEMA_PLACE_HOLDER as schema and the encoded
					// tablespace name.
					TablespacePropertySQLTrl tblProp = new TablespacePropertySQLTrl((Connection.TypeTrlPath + "TABLESPACE/QUEST_SCHEMA_PLACE_HOLDER/" + Quest.Toad.Trl.TrlParser.Encode((base.Parser.DatabaseObject)) + "/" + "PROPERTIES"), Connection);

					FastTable tblPropData = tblProp.FastTable;

					if (tblPropData != null &&
						tblPropData.Rows.Count >= 1 &&
						tblPropData.Columns.Contains("DBPGNAME"))
					{

						// The partition group name comes from DBPGNAME in the first property row.
						// Each child trl whose Name parses as an integer becomes a partition
						// number, and non-numeric names are skipped. Without a DBPGNAME,
						// Partitions stays unset.
						TrlCollection trls = (new Quest.Toad.DB2.Trl.DBPartitionGroups.DBPartitionGroupPartitionTrl(Connection.TypeTrlPath + "DBPARTITIONGROUP/QUEST_SCHEMA_PLACE_HOLDER/" + Quest.Toad.Trl.TrlParser.Encode(tblPropData.Rows[0]["DBPGNAME"].ToString().TrimEnd()) + "/" + "PARTITIONS", Connection)).GetTrls();

						System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
						int intPartition = 0;
						foreach (ITrl t2 in trls)
						{
							if (int.TryParse(t2.Name, out intPartition))
							{
								list.Add(intPartition);
							}
						}
						ts.Partitions = list.ToArray();
					}
					System.Data.DataTable table = ts.Table;

					// Columns are copied from the DataTable first, so each ItemArray added below
					// lines up with them.
					FastTable.BeginLoadData();
					foreach (DataColumn col in table.Columns)
					{
						FastTable.Columns.Add(new FastColumn(col));
					}

					foreach (DataRow row in table.Rows)
					{
						FastTable.AddRow(row.ItemArray);
					}

					FastTable.EndLoadData();
					FastTable.AcceptChanges();

					// The fallback bypasses base.ExecuteQuery, so it applies captions and value
					// substitution itself before marking completion.
					SetColumnCaptions(FastTable);
					ReplaceRowValue(FastTable);
					CompletelyDone();
				}
				catch
				{
					// Completion is signalled before rethrowing, so the trl is marked finished
					// even when the fallback fails.
					CompletelyDone();
					throw;
				}
			}


		}

		protected override void SetColumnCaptions(FastData.FastTable table)
		{
			DB2Captions.SetContainerCaptions(table);
		}

		private void replaceRowValue(FastData.FastRow row, string rowName,
			string[] originals, string[] substitutions)
		{
			DBUtil.ReplaceRowValue(row, rowName, originals, substitutions);
		}

		protected override void ReplaceRowValue(FastData.FastTable table)
		{
			// From version 9 CONTAINER_TYPE arrives as a name, while earlier versions give numeric
			// codes via CHAR. Example: "FILE_PAGE_TAG" on 9 and "2" on 8 both become "File".
			bool isV9 = (Connection.Version.Major >= 9);

			foreach (FastData.FastRow row in table.Rows)
			{
				if (isV9)
				{
					replaceRowValue(row, "CONTAINER_TYPE",
						new string[] { "PATH", "DISK_PAGE_TAG", "FILE_PAGE_TAG", "DISK_EXTENT_TAG", "FILE_EXTENT_TAG" },
						new string[] { "Directory path", "Raw device", "File", "Striped disk", "Striped file" });
				}
				else
				{
					replaceRowValue(row, "CONTAINER_TYPE",
						new string[] { "0", "1", "2", "5", "6" },
						new string[] { "Directory path", "Raw device", "File", "Striped disk", "Striped file" });
				}
				// ACCESSIBLE "0" and "1" become the localized No and Yes.
				replaceRowValue(row, "ACCESSIBLE", new string[] { "0", "1" }, new string[] { GlobalString.No, GlobalString.Yes });
			}
		}

		#region ITrlHelpTopic Members

		public override string Description
		{
			get
			{
				return DB2Captions.TablespaceContainers;
			}
			set
			{
			}
		}

		public string HelpTopic
		{
			get { return "1003"; }
		}

		public string HelpFile
		{
			get { return "Toad.chm"; }
		}

		#endregion
	}
}
