using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using System.Collections.Generic;
using System.Text;

namespace Quest.Toad.DB2.Trl.BufferPool
{
    /// <summary>
    /// Class to represent Bufferpool properties TRL.
    /// </summary>
    public sealed class BufferPoolPropertyTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        private static Sql sqlBufferPoolProperty = null;
        private readonly string m_HelpId;

        /// <summary>
        /// Gets whether or not the ESTORE column for the bufferpool has 'Y' or 'Yes'
        /// </summary>
        public bool ExtendedStorage
        {
            get
            {
                // All these getters read row 0 and throw when the query returned no rows.
                FastRow row = this.FastTable.Rows[0];
                // The value is matched before or after ReplaceRowValue rewrites Y to Yes, so both
                // spellings are accepted.
                return this.FastTable.Columns.Contains("ESTORE") && (
                    string.Compare(((Object)(this.FastTable.Rows[0]["ESTORE"])).ToString(), "Y", true, CultureInfo.InvariantCulture) == 0 ||
                    string.Compare(((Object)(this.FastTable.Rows[0]["ESTORE"])).ToString(), "YES", true, CultureInfo.InvariantCulture) == 0);
            }
        }

        /// <summary>
        /// Gets the number of pages in the bufferpool
        /// </summary>
        public int NumberOfPages
        {
            get
            {
                return int.Parse(((Object)(this.FastTable.Rows[0]["NPAGES"])).ToString());
            }
        }

        /// <summary>
        /// Gets the number of block pages in the bufferpool
        /// </summary>
        public int NumBlockPages
        {
            get
            {
                return int.Parse(((Object)(this.FastTable.Rows[0]["NUMBLOCKPAGES"])).ToString());
            }
        }

        /// <summary>
        /// Gets the page size for the bufferpool
        /// </summary>
        public int PageSize
        {
            get
            {
                return int.Parse(((Object)(this.FastTable.Rows[0]["PAGESIZE"])).ToString());
            }
        }

        /// <summary>
        /// Gets the block size for the bufferpool
        /// </summary>
        public int BlockSize
        {
            get
            {
                return int.Parse(((Object)(this.FastTable.Rows[0]["BLOCKSIZE"])).ToString());
            }
        }

        /// <summary>
        /// Retrieves the name of the buffer pool.
        /// This is used in the CreateBufferPoolAction
        /// </summary>
        public string DatabaseObjectName
        {
            get
            {
                return ((Object)(this.FastTable.Rows[0]["BPNAME"])).ToString();
            }
        }

        /// <summary>
        /// Gets a sorted list of the dbPartitions whose NPAGES differs from the default in the SYSBUFFERPOOLS table (this.NumberOfPages)
        /// </summary>
        public SortedList<int, int> DBPartExceptions
        {
            get
            {
                // The list is rebuilt on every read. The join repeats partitions once per group
                // name, so only the first row for each partition is kept.
                dbPartExceptions = new SortedList<int, int>();
                foreach (FastRow row in this.FastTable)
                {
                    // A pool with no exception rows still yields one joined row with a null
                    // partition number; that row is skipped here.
                    if (((Object)(row["DBPARTITIONNUM"])).ToString() != String.Empty)
                    {
                        short dbPart = (short)row["DBPARTITIONNUM"];
                        if (dbPartExceptions.IndexOfKey(dbPart) < 0)
                        {
                            int npages = (int)row["EXCEPTNPAGES"];
                            dbPartExceptions.Add(dbPart, npages);
                        }
                    }
                }

                return this.dbPartExceptions;
            }
        }

        /// <summary>
        /// Retrieve a comma separated list of partition groups that are associated 
        /// with this buffer pool
        /// </summary>
        public string PartitionGroups
        {
            get
            {
                // Versions after 8 use the V9 query, which names the group column DBPGNAME rather
                // than NGNAME.
                if (this.Connection.Version.Major > 8)
                    ix = this.FastTable.Columns.IndexOf("DBPGNAME");
                else
                    ix = this.FastTable.Columns.IndexOf("NGNAME");

                FastRow row = this.FastTable.Rows[0];
                // Only the first row is read; the combined list of groups is written into row 0 by
                // ReplaceRowValue.
                return row[ix].ToString();

            }
        }        
        
        /// <summary>
        /// Assembles the CREATE BUFFERPOOL statement to create a copy of this buffer pool
        /// Does not include DBPARTITION EXCEPTION or PARTITION GROUP clauses
        /// </summary>
        /// <returns></returns>
        public string GetBufferPoolDDL()
        {
            // With no rows there is no pool to script, so null is returned instead of a partial
            // statement.
            if (this.FastTable.Rows.Count == 0)
            {
                return null;
            }

            FastRow row1 = this.FastTable.Rows[0];

            StringBuilder sb = new StringBuilder("CREATE BUFFERPOOL ");
            sb.Append(DB2TrlParser.DoubleQuote(((Object)(row1["BPNAME"])).ToString()) + " ");
            sb.Append(Environment.NewLine);
            sb.Append("SIZE " + ((Object)(row1["NPAGES"]))?.ToString() + " PAGESIZE " + ((Object)(row1["PAGESIZE"]))?.ToString());
            // The V9 query has no ESTORE column, so the column is only read when present.
            if (this.FastTable.Columns.Contains("ESTORE") &&
                (string.Compare(((Object)(row1["ESTORE"])).ToString(), "Y", true, CultureInfo.InvariantCulture) == 0 ||
                (string.Compare(((Object)(row1["ESTORE"])).ToString(), "YES", true, CultureInfo.InvariantCulture) == 0)))
            {
                sb.Append(" EXTENDED STORAGE ");
            }
            else
            {
                sb.Append(" NOT EXTENDED STORAGE ");
            }

            sb.Append(this.Connection.StatementTerminator);
            return sb.ToString();

        }
        
        /// <summary>
        /// Init DB2 Bufferpool property sql
        /// </summary>
        public static void Init()
        {
           sqlBufferPoolProperty = new Sql(typeof(BufferPoolTrl),
              "BufferpoolProperty", "Bufferpool Property",
          strBufferPoolProperty, "DB2", "8.1");
           sqlBufferPoolProperty.Add(strBufferPoolPropertyV9, "DB2", "9.1");
        }

        /// <summary>
        /// Managed constructor.  Use this to create the TRL.
        /// </summary>
        /// <param name="trl">The Trl string</param>
        /// <param name="conn">The connection</param>
        public BufferPoolPropertyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            this.Sql = sqlBufferPoolProperty;
            this.Name = DB2Captions.Properties;
            this.m_HelpId = "1003";
            TrlParser parser = new TrlParser(trl);
            this.Parameters = new object[] { parser.DatabaseObject };
        }

        /// <summary>
        /// Implements GetControl for TRLs
        /// </summary>
        /// <param name="previous">Previous Control created that can be reused or upgraded</param>
        /// <returns>The user control for view</returns>
        protected override Control GetControl(Control previous)
        {
            BasePropertyViewControl dovControl = BasePropertyViewControl.CheckControl(this, previous);
            dovControl.Trl = this;
            return dovControl;
        }

        /// <summary>
        /// Set the VGrid row captions with user friendly names
        /// </summary>
        /// <param name="table">The table</param>
        protected override void SetColumnCaptions(FastTable table)
        {
            DB2Captions.SetDataTableCaptions(table);
        }

        /// <summary>
        /// Change data values of the underline DataTable so the VGrid can display them 
        /// in more user friendly values
        /// </summary>
        /// <param name="table"></param>
        protected override void ReplaceRowValue(FastTable table)
        {
            String dbPgName = null;
            // This is the same column choice as PartitionGroups; ix is a field that both of them
            // set.
            if (this.Connection.Version.Major > 8)
                ix = this.FastTable.Columns.IndexOf("DBPGNAME");
            else
                ix = this.FastTable.Columns.IndexOf("NGNAME");

            foreach (FastRow row in this.FastTable.Rows)
            {
                // The V9 query has no ESTORE column, so the rewrite is skipped there.
                if (this.FastTable.Columns.Contains("ESTORE"))
                    row["ESTORE"] = DBUtil.ReplaceColumnValue(((Object)(row["ESTORE"])).ToString().TrimEnd(), new String[] { "Y", "N" }, new String[] { "Yes", "No" });

                if (((Object)(row[ix])).ToString() != "")
                {
                    if (dbPgName != null)
                    {
                        // Names already present are skipped, so a group repeated across partition
                        // rows appears once. This is a substring test, so "PG1" counts as present
                        // once "PG12" is in the list.
                        if (!dbPgName.Contains(((Object)(row[ix])).ToString()))
                            dbPgName = dbPgName + ", " + ((Object)(row[ix]))?.ToString();
                    }
                    else
                        dbPgName = ((Object)(row[ix])).ToString();
                }
            }

            if (this.FastTable.Rows.Count > 0)
            {
                // Only the first row carries the joined list, and only that row is what callers
                // such as PartitionGroups read.
                FastRow copyRow = table.Rows[0];
                if (dbPgName != null)
                    copyRow[ix] = dbPgName;
            }
        }

        /// <summary>
        /// Help ID.
        /// </summary>
        public string HelpTopic
        {
            get 
            { 
                return this.m_HelpId; 
            }
        }

        /// <summary>
        /// Help chm file.
        /// </summary>
        public string HelpFile
        {
            get 
            { 
                return "Toad.chm"; 
            }
        }

        private SortedList<int, int> dbPartExceptions;
        private int ix;
        private static string strBufferPoolProperty = "select a.BPNAME, a.BUFFERPOOLID, a.NGNAME, a.numblockpages, a.blocksize, a.NPAGES, a.PAGESIZE, a.ESTORE, " +
                    "b.DBPARTITIONNUM, b.NPAGES AS EXCEPTNPAGES from SYSCAT.BUFFERPOOLS a " +
                    " left outer join SYSCAT.BUFFERPOOLDBPARTITIONS b ON a.BUFFERPOOLID = b.BUFFERPOOLID" +
        "\twhere a.BPNAME = ? order by a.NGNAME, b.DBPARTITIONNUM for fetch only with UR";

        private static string strBufferPoolPropertyV9 = "select a.BPNAME, a.BUFFERPOOLID, a.DBPGNAME, a.numblockpages, a.blocksize, a.NPAGES, a.PAGESIZE, " +
          "b.DBPARTITIONNUM, b.NPAGES AS EXCEPTNPAGES from SYSCAT.BUFFERPOOLS a left outer join " +
          "SYSCAT.BUFFERPOOLDBPARTITIONS b on a.BUFFERPOOLID = b.BUFFERPOOLID where BPNAME = ? " +
          "order by a.DBPGNAME, b.DBPARTITIONNUM for fetch only with UR";      
    }
}
