/*
 * Lists the z/OS catalog datasets behind one tablespace. ExecuteQuery first calls
 * GetTablespaceInfo, which reads partition, names, catalog name and prefix from
 * SYSIBM.SYSTABLEPART into fields. It then builds a dataset name pattern from those fields and
 * runs a DatasetListCatTrl for it. Finally it copies that trl's twenty columns row by row into
 * this table. Only a DB2ZOS connection issues the catalog query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;

using Quest.Toad.DB2;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Common;
using System.Windows.Forms;
using System.Data;

namespace Quest.Toad.DB2.Trl.Tablespace
{
	public sealed class TablespaceCatalogTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		#region SQL
		private static Sql sqlTSpaceInfo;
		#endregion SQL

		/// <summary>
		/// Twenty columns, in the same order ExecuteQuery reads the DatasetListCatTrl rows by
		/// position.
		/// </summary>
		private static readonly FastColumn[] listcatColumns = new FastColumn[] {
			new FastColumn("VOLNO", typeof(Int16)),
			new FastColumn("VOL", typeof(string)),
			new FastColumn("VOLFLAG", typeof(string)),
			new FastColumn("TYPE", typeof(string)),
			new FastColumn("ALLOC", typeof(long)),
			new FastColumn("USED", typeof(long)),
			new FastColumn("FREE", typeof(int)),
			new FastColumn("PHYBLKSZ", typeof(int)),
			new FastColumn("NOBLKTRK", typeof(Int16)),
			new FastColumn("TRACKUNT", typeof(Int16)),
			new FastColumn("DSN", typeof(string)),
			new FastColumn("TOTEXT", typeof(Int16)),
			new FastColumn("TOTVOL", typeof(Int16)),
			new FastColumn("ERASE", typeof(string)),
			new FastColumn("ALLOCDS", typeof(long)),
			new FastColumn("USEDDS", typeof(long)),
			new FastColumn("CREATED", typeof(string)),
			new FastColumn("CISZ", typeof(int)),
			new FastColumn("MAXRECSZ", typeof(int)),
			new FastColumn("PASSWORDS", typeof(string))
		};

		private readonly IConnection m_conn;
		readonly TrlParser parser;
		/// <summary>
		/// Set only when a catalog row is read; otherwise it keeps its previous value, initially 0.
		/// </summary>
		private Int16 m_partition;
		private string m_vcatname;
		private string m_dbname;
		private string m_tsname;
		private string m_iprefix; // 'A' is index, blank is tablespace

		public static void Init()
		{
			sqlTSpaceInfo = new Sql(typeof(TablespaceCatalogTrl), "GetTSpaceInfo", "Get Tablespace Info",
			" Select PARTITION, TSNAME, DBNAME, VCATNAME, IPREFIX " +
			" from SYSIBM.SYSTABLEPART " +
			" where (TSNAME = ? and DBNAME = ?) " +
			" order by DBNAME, TSNAME, PARTITION " +
			" for fetch only with UR", "DB2ZOS", "8.1");
		}

		public TablespaceCatalogTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			this.m_conn = conn;

			Name = DB2Captions.Datasets;
			this.parser = new TrlParser(trl);

			Parameters = new object[] { this.parser.DatabaseObject, this.parser.Schema };
		}

		public void GetTablespaceInfo()
		{
			TrlParser parser = new TrlParser(this);
			IDataReader reader = null;

			switch (Connection.Type)
			{
				case "DB2":
					break;
				case "DB2ZOS":
					reader = Connection.Query(sqlTSpaceInfo.String(Connection, false), parser.DatabaseObject, parser.Schema);
					break;
			}

			// Reset before reading so that, when no row comes back, the names are empty rather
			// than left over from an earlier call.
			m_vcatname = "";
			m_dbname = "";
			m_tsname = "";
			m_iprefix = "";

			if (reader != null)
			{
				// Only the first row is used, which is the lowest partition given the ORDER BY. A
				// NULL PARTITION skips filling every field.
				if (reader.Read() && (!reader.IsDBNull(0)))
				{
					m_partition = reader.GetInt16(0);
					m_tsname = reader.GetString(1);
					m_dbname = reader.GetString(2);
					m_vcatname = reader.GetString(3);
					// IPREFIX is read as a single char and stored as a one-character string.
					m_iprefix = reader.GetChar(4).ToString();
				}
				reader.Dispose();

			}
			return;
		}


		protected override System.Windows.Forms.Control GetControl(System.Windows.Forms.Control previous)
		{
			DatasetListCatViewControl control;

			if (previous is DatasetListCatViewControl)
			{
				control = (DatasetListCatViewControl)previous;
			}
			else
			{
				control = new DatasetListCatViewControl();
			}
			control.Trl = this;

			return control;
		}

		protected override void ExecuteQuery()
		{
			GetTablespaceInfo();

			FastTable.Columns.AddRange(listcatColumns);

			int partitionNumber = m_partition;
			if (partitionNumber == 0)
				partitionNumber = 1;

			// A catalog name beginning with the character '0' or a NUL char is replaced by the
			// connection's ZParmVCAT value.
			if (m_vcatname[0] == '0' || m_vcatname[0] == 0)
				m_vcatname = ((DB2ToadConnection)m_conn).ZParmVCAT;

			// Example: VCAT "DSNC10  ", database "DB1", tablespace "TS1" gives
			// "DSNC10.DSNDBD.DB1.TS1.*0001.*", with trailing blanks trimmed from each part.
			string dsname = m_vcatname.TrimEnd() + ".DSNDBD." + m_dbname.TrimEnd() + "." + m_tsname.TrimEnd() + ".*0001.*";

			// The listing path is this trl's base path plus /DATASET/, the pattern and /LISTCAT;
			// reading FastTable on it yields the matching datasets.
			BaseSqlTrl trlList = new DatasetListCatTrl(parser.BaseTrl + "/DATASET/" + dsname + "/LISTCAT", Connection);
			// No matching datasets leaves only the column headers.
			if (trlList.FastTable.Count < 1)
			{
				CompletelyDone();
				return;
			}
			foreach (FastRow row in trlList.FastTable.Rows)
			{
				// Columns 0 to 19 are copied by position, so the source column order must match
				// listcatColumns.
				object[] rowarr = { row[0], row[1], row[2], row[3], row[4], row[5], row[6], row[7],
														   row[8], row[9],row[10], row[11], row[12], row[13], row[14], row[15], 
														   row[16], row[17], row[18], row[19]
                                 };

				FastTable.AddRow(rowarr);
			}

			(FastTable).AcceptChanges();

			// Marks the trl finished on the path that had rows, mirroring the early return above.
			CompletelyDone();
		}


		#region ITrlHelpTopic Members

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
