/*
 * Lists the catalog entries for the data sets behind a DB2 for z/OS index. ExecuteQuery first
 * calls GetTablespaceInfo, which reads the database, index space, VCAT and prefix from the catalog
 * into fields. It then builds a data set name pattern from them and creates a DatasetListCatTrl
 * for that pattern. Each of its rows is copied, column by column, into this trl's own table, which
 * uses the listcatColumns schema. GetControl shows the result in a DatasetListCatViewControl.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Dov;

namespace Quest.Toad.DB2.Trl.Index
{
	public sealed class IndexCatalogTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		#region SQL
		/// <summary>
		/// Built by Init and read by GetTablespaceInfo on a DB2ZOS connection, so Init must run
		/// before the first query. The ORDER BY puts the lowest DBNAME, INDEXSPACE and PARTITION
		/// first.
		/// </summary>
		private static Sql sqlIXSpaceInfo;

		/// <summary>
		/// Kept so ExecuteQuery can cast it to DB2ToadConnection when the catalog gives no usable
		/// VCAT name.
		/// </summary>
		private readonly IConnection m_conn;
		/// <summary>
		/// Parsed from the constructor's trl; its BaseTrl is the prefix of the LISTCAT location
		/// built in ExecuteQuery.
		/// </summary>
		private readonly TrlParser parser;
		/// <summary>
		/// Filled from the first catalog row by GetTablespaceInfo; the string fields are reset to
		/// empty on every call.
		/// </summary>
		private short m_partition;
		private string m_vcatname;
		private string m_dbname;
		private string m_ixsname;
		private string m_iprefix;

		/// <summary>
		/// Column order must match the positions r[0] to r[19] copied in ExecuteQuery, since values
		/// are copied by index and not by name.
		/// </summary>
		private static readonly FastColumn[] listcatColumns = {
																  new FastColumn("VOLNO", typeof(short)),			  //	VOLNO
																  new FastColumn("VOL", typeof(string)),              //	VOL
																  new FastColumn("VOLFLAG", typeof(string)),          //	VOLFLAG
																  new FastColumn("TYPE", typeof(string)),			  //	TYPE
																  new FastColumn("ALLOC", typeof(long)),	          //	ALLOC
																  new FastColumn("USED", typeof(long)),	              //	USED
																  new FastColumn("FREE", typeof(int)),	              //	FREE
																  new FastColumn("PHYBLKSZ", typeof(int)),	          //	PHYBLKSZ
																  new FastColumn("NOBLKTRK", typeof(short)),	      //	NOBLKTRK
																  new FastColumn("TRACKUNT", typeof(short)),	      //	TRACKUNT
																  new FastColumn("DSN", typeof(string)),	          //	DSN
																  new FastColumn("TOTEXT", typeof(short)),	          //	TOTEXT
																  new FastColumn("TOTVOL", typeof(short)),	          //	TOTVOL
																  new FastColumn("ERASE", typeof(string)),	          //	ERASE
																  new FastColumn("ALLOCDS", typeof(long)),	          //	ALLOCDS
																  new FastColumn("USEDDS", typeof(long)),	          //	USEDDS
																  new FastColumn("CREATED", typeof(string)),	      //	CREATED
																  new FastColumn("CISZ", typeof(int)),	              //	CISZ
																  new FastColumn("MAXRECSZ", typeof(int)),	          //	MAXRECSZ
																  new FastColumn("PASSWORDS", typeof(string))	      //	PASSWORDS
															  };


		/// <summary>
		/// The two ? markers are bound in GetTablespaceInfo to the schema and the index name, in
		/// that order.
		/// </summary>
		public static void Init()
		{
			// SQL...
			sqlIXSpaceInfo = new Sql(typeof(IndexCatalogTrl), "GetIXSpaceInfo", "Get Indexspace Info",
				@" Select IP.PARTITION, INDEXSPACE, T.DBNAME, IP.VCATNAME, IP.IPREFIX " +
				@" from SYSIBM.SYSINDEXES I, SYSIBM.SYSTABLES T, SYSIBM.SYSINDEXPART IP " +
				@" where I.CREATOR = ? and I.NAME = ? " +
				@" and I.TBCREATOR = T.CREATOR and I.TBNAME = T.NAME " +
				@" and I.CREATOR = IP.IXCREATOR and I.NAME = IP.IXNAME " +
				@" order by DBNAME, INDEXSPACE, PARTITION " +
				@" for fetch only with UR", "DB2ZOS", "8.1");
		}

		#endregion

		#region Constructor
		public IndexCatalogTrl(string trl, IConnection conn) : base(trl, conn)
		{
			this.m_conn = conn;
			Name = DB2Captions.Datasets;
			parser = new TrlParser(trl);
		}
		#endregion

		#region GetTablespaceInfo
		public void GetTablespaceInfo()
		{
			// This second parser reads this trl's own location to supply the schema and object
			// name for the two query parameters.
			TrlParser Parser = new TrlParser(this);
			IDataReader dr = null;
			// On any other connection type dr stays null, so every name field stays empty.
			if (Connection.Type == "DB2ZOS")
			{
				dr = Connection.Query(sqlIXSpaceInfo.String(Connection, false), Parser.Schema, Parser.DatabaseObject);
			}
			m_vcatname = String.Empty;
			m_dbname = String.Empty;
			m_ixsname = String.Empty;
			m_iprefix = String.Empty;
			if (dr != null)
			{
				// Only the first row is read, so for a partitioned index only the lowest partition
				// from the ORDER BY is used.
				if (dr.Read())
				{
					// A null PARTITION leaves every field at its empty reset value.
					if (!dr.IsDBNull(0))
					{
						m_partition = dr.GetInt16(0);
						m_ixsname = dr.GetString(1);
						m_dbname = dr.GetString(2);
						m_vcatname = dr.GetString(3);
						// IPREFIX is read as a single character and turned into a one-letter
						// string.
						m_iprefix = dr.GetChar(4).ToString();
					}
				}
				dr.Dispose();
			}
		}
		#endregion

		#region GetControl
		/// <summary>
		/// Reuses the previous control when it is already a DatasetListCatViewControl, and rebinds
		/// it to this trl.
		/// </summary>
		protected override Control GetControl(Control previous)
		{
			DatasetListCatViewControl c;
			if (previous is DatasetListCatViewControl)
			{
				c = previous as DatasetListCatViewControl;
			}
			else
			{
				c = new DatasetListCatViewControl();
			}
			c.Trl = this;
			return c;
		}
		#endregion

		protected override void ExecuteQuery()
		{
			GetTablespaceInfo();
			// The listcat schema is added before any rows so that AddRow below has 20 matching
			// columns.
			FastTable.Columns.AddRange(listcatColumns);
			// Falls back to the subsystem VCAT when the catalog value is empty or begins with the
			// character '0' or a NUL character.
			if (string.IsNullOrEmpty(m_vcatname) || m_vcatname[0] == '0' || m_vcatname[0] == 0)
			    m_vcatname = ((DB2ToadConnection)m_conn).ZParmVCAT;
            // TrimEnd drops the blank padding of the catalog values. For example, VCAT "DSNC",
            // database "DB1" and index space "IX1" give "DSNC.DSNDBD.DB1.IX1.*0001.*".
            string pattern = this.m_vcatname.TrimEnd() + ".DSNDBD." + this.m_dbname.TrimEnd() + "."
                + this.m_ixsname.TrimEnd() + ".*0001.*";
		    // The LISTCAT location is the base trl, then /DATASET/, then the pattern, then
		    // /LISTCAT. Its rows are read from its FastTable.
		    BaseSqlTrl LcTrl = new DatasetListCatTrl(this.parser.BaseTrl + "/DATASET/" + pattern + "/LISTCAT", this.Connection);

		    // Returning early adds no rows in that case.
		    if (LcTrl.FastTable.Count < 1)
		    {
                // Completion is still signalled, so the view receives an empty table with only the
                // columns.
                CompletelyDone();
                return;
            }
            
            foreach (FastRow r in LcTrl.FastTable.Rows)
            {
                // Copies the first 20 columns by position into the listcat schema order.
                object[] values = new object[] { r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7], r[8], r[9], 
                    r[10], r[11], r[12], r[13], r[14], r[15], r[16], r[17], r[18], r[19] };
                this.FastTable.AddRow(values);
            }
            // Marks the copied rows as unchanged before completion is signalled.
            FastTable.AcceptChanges();
			CompletelyDone();
		}

		#region ITrlHelpTopic
		/// <summary>
		/// Help topic and help file returned for ITrlHelpTopic.
		/// </summary>
		public string HelpTopic
		{
			get	
			{
				return "121";
			}
		}
		public string HelpFile
		{
			get
			{
				return "TS90.chm";
			}
		}
		#endregion                           
	}
}
