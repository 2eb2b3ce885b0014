using System;
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Filter;
using Quest.Toad.Exceptions;
using Quest.Toad.Filter;
using Quest.Toad.Notification;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.BufferPool
{
    /// <summary>
    /// Class to represent Detail level TRL for DB2.
    /// </summary>
    public sealed class BufferPoolListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlHelpTopic
    {
        private readonly int imageIndex;
        /// <summary>
        /// Holds the pool whose header row was seen most recently, until its size row arrives;
        /// display output spans several rows per pool.
        /// </summary>
        private DBBufferPoolZOS BPInfo;
        /// <summary>
        /// Cleared only when the subset query is chosen; it decides which extra columns are
        /// offered.
        /// </summary>
        private bool m_bDB2CmdSupported = true;
        /// <summary>
        /// The {{Count(...)}} markers let the same text run either as a row count or as the full
        /// list; {{Filter}} is replaced with the WHERE clause.
        /// </summary>
        const string strBufferPools = "select {{Count(Start)}} * {{Count(End)}} from (select distinct BPNAME, BUFFERPOOLID, NPAGES as Pages, PageSize\r\n"
            + "\t\t\tfrom SYSCAT.BUFFERPOOLS \r\n"
            + "\t\t\t{{Filter}} ) a\r\n"
            + "\t\t\t{{Count(Start)}} ORDER BY BPNAME {{Count(End)}}\r\n"
            + "\t\t\tfor fetch only WITH UR ";

        /// <summary>
        /// Runs operator display commands and returns each output line as a row in NAME, with PAGES
        /// always 0; AdapterOnPrePostProcess rebuilds one row per pool from these lines.
        /// </summary>
        const string strBufferPoolsZOS = "WITH ALLBPS (RETCODE, REASCODE, NAME) AS ( " +
               "SELECT RETCODE, REASCODE, TEXTLIN AS NAME FROM TABLE(QUEST.QC200COMMAND('-DISPLAY BUFFERPOOL(*)')) AS BP " +
               " UNION ALL SELECT RETCODE, REASCODE, TEXTLIN AS NAME FROM TABLE(QUEST.QC200COMMAND('-DISPLAY GROUPBUFFERPOOL(*)')) AS GBP " +
               ") SELECT NAME, 0 AS PAGES FROM ALLBPS";

        /// <summary>
        /// Used when display commands are not available; it lists only pools that some tablespace
        /// or index names, so unused pools do not appear.
        /// </summary>
        const string strBufferPoolZOSSubset = "with BufferPool(Name) as (Select BPOOL\r\n"
            + "\t\t\tfrom sysibm.systablespace\r\n"
            + "\t\t\tunion\r\n"
            + "\t\t\tselect BPOOL from sysibm.sysindexes)\r\n"
            + "\t\t\tselect {{Count(Start)}} name {{Count(End)}} from bufferPool\r\n"
            + "\t\t\t{{Filter}} \r\n"
            + "\t\t\t{{Count(Start)}} ORDER BY NAME {{Count(End)}}\r\n"
            + "\t\t\tFor Fetch Only with UR";
            
        private static Sql sqlBufferPools = null;
        private static Sql sqlBufferPoolsSubset = null;

        /// <summary>
        /// Initialize a new instance of the <see cref="BufferPoolListTrl"/> class.
        /// </summary>
        /// <param name="trl">Location of the object.</param>
        /// <param name="parser">Parser representing trl string.</param>
        /// <param name="conn">Connection to database.</param>
        public BufferPoolListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // Linux/Unix/Windows and mainframe connections that support commands share the Sql
            // object; the server type selects the text.
            if ((conn.Type == "DB2ZOS" && (((DB2ToadConnection)this.Connection).IsDB2CmdSupported())) ||
                conn.Type == "DB2")
            {
                this.Sql = sqlBufferPools;
            }
            else
            {
                this.Sql = sqlBufferPoolsSubset;
                m_bDB2CmdSupported = false;
            }
            this.imageIndex = (int)Common.DB2Images.BufferPool;
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="BufferPoolListTrl "/> class.
        /// </summary>
        /// <param name="trl">Location of the object.</param>
        /// <param name="conn">Connection to database.</param>
        public BufferPoolListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }

        /// <summary>
        /// The name of the TRL, used in the tree.
        /// </summary>
        public override string Name
        {
            get 
            { 
                return DB2Captions.BufferPools; 
            }
        }

        /// <summary>
        /// Init DB2 bufferpool list sql
        /// </summary>
        public static void Init()
        {
            sqlBufferPools = new Sql(typeof(BufferPoolListTrl),
                "ShowBufferPools", "All bufferpools in a database", strBufferPools, "DB2", "8.1");
            sqlBufferPools.Add(strBufferPoolsZOS, "DB2ZOS", "8.1");
            sqlBufferPoolsSubset = new Sql(typeof(BufferPoolListTrl),
                "ShowBufferPoolsSubset", "All bufferpools already used in a database", strBufferPoolZOSSubset, "DB2ZOS", "8.1");
        }

        /// <summary>
        /// Create an IDbDataAdapter
        /// </summary>
        /// <param name="connection">Connection to use</param>
        /// <param name="filterInfo">Filter to use</param>
        /// <param name="countOnly">Results only a count</param>
        /// <returns></returns>
        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
        {
            // Post-processing is only attached to full fetches, because count queries return a
            // single number and no report lines.
            ToadDataAdapter ada = base.CreateAdapter(connection, filterInfo, countOnly);
            if (!countOnly)
            {
                ada.PrePostProcess += new ToadDataAdapter.PrePostProcessHandler(AdapterOnPrePostProcess);
            }
            return ada;
        }

        private void AdapterOnPrePostProcess(object sender, ToadDataAdapter.PrePostProcessArgs args)
        {
            object[] row = args.Data;
            
            // Linux/Unix/Windows rows are already one per pool.
            if ("DB2" == this.Connection.Type)
            {
                //Skip processing
            }
            else if ("DB2ZOS" != this.Connection.Type ||
                     ((DB2ToadConnection)this.Connection).IsDB2CmdSupported())
            {
                // A header line starts a new pool; the name is parsed from it and the row itself
                // is dropped, except for group pools.
                if (row[0].ToString().Contains("BUFFERPOOL NAME") || row[0].ToString().Contains("DSNB750I"))
                {
                    //start of buffer pool (BP) info.  Name will appear in final row
                    BPInfo = new DBBufferPoolZOS();
                    BPInfo.ParseDisplayReport(row[0].ToString().TrimEnd());
                    // A group pool returns no size line, so it is emitted now, with "N/A" in place
                    // of the page count.
                    if (BPInfo.Name.StartsWith("G"))
                    {
                        // if BP is a group BP, that is the only info returned so we need to pass it to our controller
                        row[0] = BPInfo.Name;
                        row[1] = "N/A";
                        BPInfo = null;
                        return;
                    }
                    else
                    {
                        // This only clears the row; the code then jumps past the inner branches to
                        // the shared args.Data = null at the end.
                        args.Data = null;
                    }
                }
                else if (row[0].ToString().ToUpperInvariant().Contains("BUFFER POOL SIZE") || row[0].ToString().ToUpperInvariant().Contains("BUFFERPOOL SIZE"))
                {
                    //final row - in which BP name will be listed
                    int ixStart = row[0].ToString().IndexOf("SIZE");
                    // For example "SIZE = 2000" splits into ["SIZE", "2000"], so arr[1] is the
                    // page count. int.Parse throws if that token is not a number.
                    string[] delim = { "=", " " };
                    string[] arr = row[0].ToString().Substring(ixStart).Split(delim, StringSplitOptions.RemoveEmptyEntries);
                    int iPages = int.Parse(arr[1]);
                    // If no header row came before this one, BPInfo is null and the size line is
                    // dropped.
                    if (iPages > 0 && BPInfo != null) //if iPages = 0, BP may not be activated yet, so skip it
                    {
                        row[0] = BPInfo.Name;
                        row[1] = iPages;
                        BPInfo = null;
                        return;
                    }
                }
                else
                {
                    // Any other line ends the pool being collected, so a later size line cannot
                    // attach to the wrong name.
                    if (BPInfo != null)
                    {
                        BPInfo = null;
                    }

                    // This message id in the output marks a failed command; the user is told, and
                    // the line itself is dropped.
                    if (row[0].ToString().ToUpperInvariant().Contains("DSN9016I"))
                    {
                        string sqlRes = "Attempted -DISPLAY BUFFERPOOL(*)\r\n\r\n" + row[0];

                        NotificationManager.Exception(this, new DatabaseException(sqlRes, Connection));
                    }
                }

                //no useful information from z/OS -DISPLAY BUFFERPOOL command was returned.  Skip it
                args.Data = null;
            }

        }


        /// <summary>
        /// CreateTrl factory method for the rows in this TRL when a FilterString is used.
        /// It can be override to create sub FilterString class.
        /// </summary>
        /// <param name="row">Each row of the return result as a FastRow</param>
        /// <returns>A Trl to represent an row</returns>
        protected override ITrl CreateTrl(FastRow row)
        {
            if ("DB2" == this.Connection.Type)
            {
                // Here row[1] holds BUFFERPOOLID, which becomes the child dependency and
                // tablespace key.
                return new BufferPoolTrl(this.Location + "/" + TrlParser.Encode((row[0]).ToString().TrimEnd()), this.Connection, (object)row[1]);
            }
            else if ("DB2ZOS" == this.Connection.Type &&
                     !((DB2ToadConnection)this.Connection).IsDB2CmdSupported())
            {
                string sUrl = this.Location + "/" + TrlParser.Encode((row[0]).ToString().TrimEnd());

                // Without command output the name also serves as the ID, which matches the BPOOL
                // column in the mainframe queries.
                ITrl trlNew = new BufferPoolTrl(sUrl, this.Connection, (object)row[0]);

                return trlNew;
            }
            else
            { //processing z/OS -DISPLAY BP(*) for name
                // The location for a command-derived name is built through the parser with a fixed
                // schema placeholder, because buffer pools are not owned by a schema.
                TrlParser newTrl = new TrlParser(this);
                newTrl.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
                newTrl.DatabaseObject = (row[0]).ToString().TrimEnd();
                // The string overload keeps the name, which BufferPoolTrl uses to spot group pools
                // that start with "G".
                return new BufferPoolTrl(newTrl.ToString(), this.Connection, newTrl.DatabaseObject);
            }
        }

        /// <summary>
        /// Tree Image index for this TRL.
        /// </summary>
        public int ImageIndex
        {
            get 
            { 
                return this.imageIndex; 
            }
        }

        /// <summary>
        /// Tree SelectedImage index for this TRL.
        /// </summary>
        public int SelectedImageIndex
        {
            get 
            { 
                return this.imageIndex; 
            }
        }

        /// <summary>
        /// Tree StateImage index for this TRL.
        /// </summary>
        public int StateImageIndex
        {
            get 
            { 
                return -1; 
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is within a Toad Trl.?.Schema node
        /// </summary>
        public bool InSchema
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the parent node text used to generate the child, if any
        /// </summary>
        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// If this TRL is a member of a folder, this property returns the folder name
        /// </summary>
        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Get the extra columns the TRL is able to display about the underlying SQL results.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get 
            {
                List<TrlExtraColumn> colList = new List<TrlExtraColumn>();
                if (this.Connection.Type == "DB2")
                {
                    // The column indexes "2" and "3" point at Pages and PageSize in the list
                    // query; they must follow its column order.
                    colList.Add(new SimpleExtraColumn(DB2.Common.GlobalString.Size, "2", false));
                    colList.Add(new SimpleExtraColumn(DB2.Common.GlobalString.PageSize, "3", false));
                }
                else if (this.Connection.Type == "DB2ZOS" && m_bDB2CmdSupported)
                    colList.Add(new SimpleExtraColumn(DB2.Common.GlobalString.Pages, "1", false));

                return colList;
            }
        }

        /// <summary>
        /// Help ID.
        /// </summary>
        public string HelpTopic
        {
            get
            { 
                return "5"; 
            }
        }

        /// <summary>
        /// Help chm file.
        /// </summary>
        public string HelpFile
        {
            get
            { 
                return "TS90.chm"; 
            }
        }

        /// <summary>
        /// Gets a string to data the SQL FilterString for this TRL
        /// </summary>
        public override System.Type FilterInfoType
        {
            get
            {
                if (this.Connection.Type == "DB2")
                    return typeof(BufferPoolFilterInfoLUW);

                return base.FilterInfoType;
            }
        }

        /// <summary>
        /// Wrap the data (query result) in a class of some sort.
        /// </summary>
        /// <param name="data">Data, a DataTable, returned by query</param>
        /// <returns>A class of some sort to hold the data.  This class is
        /// used for the rest of the TRL processing, not the raw data, so it could be anything.</returns>
        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        /// <summary>
        /// The FilterString for the sql query plus word just prior to filter, e.g. WHERE
        /// </summary>
        protected override string FilterString
        {
            get
            {
                return "WHERE";
            }
        }

    }
}
