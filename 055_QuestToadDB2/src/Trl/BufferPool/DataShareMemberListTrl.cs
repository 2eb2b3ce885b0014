/*
 * Lists the members of a DB2 data sharing group by running a DISPLAY GROUP command through a table
 * function and scanning its text output row by row. CreateTrl keeps state in two fields across
 * rows. It waits for the MEMBER header, then for a dashed line, and then returns a member node for
 * each following line until it reaches a line whose first word contains a dash. Rows that are not
 * member lines yield null.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.Trl;
using System;
using System.Linq;

namespace Quest.Toad.DB2.Trl.BufferPool
{
    public sealed class DataShareMemberListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic
    {
        private readonly int imageIndex;
        /// <summary>
        /// True while rows inside the member block are being read.
        /// </summary>
        private bool inTheZone;
        /// <summary>
        /// Set once the MEMBER header line has been seen; dashed lines before it are ignored.
        /// </summary>
        private bool memberFound;
       
        /// <summary>
        /// Each line of the command output comes back as a row; CreateTrl reads that row's third
        /// column.
        /// </summary>
        private const string strBufferPoolsZOS = "Select * from Table(QUEST.QC200COMMAND('-DISPLAY GROUP')) as udf";

        private static Sql sqlBufferPools;
        public static void Init() 
        {
            sqlBufferPools = new Sql(typeof(BufferPoolListTrl), "ShowDataShareMembers",
                "Data share members", strBufferPoolsZOS, "DB2ZOS", "8.1");
        }

        public DataShareMemberListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlBufferPools;
            imageIndex = 206;
            inTheZone = false;
            memberFound = false;
        }

        public DataShareMemberListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
            inTheZone = false;
            memberFound = false;
        }

        #region ITrl

        public override string Name
        {
            get { return DB2Captions.Database; }
        }
        #endregion

        #region FastTrl

        protected override ITrl CreateTrl(FastRow row)
        {
            // Split always returns at least one element, so values[0] is the first space-separated
            // word of the line.
            string[] values = row[2].ToString().Split(' ');
            
            // For example, rows beginning "MEMBER", "--------", "DB1A", "DB2A", "-------" give
            // nodes DB1A and DB2A. The last line ends the block, and a later "--------" line would
            // open another block.
            if (memberFound)
            {
                if (inTheZone)
                {
                    if (values.Length > 0)
                        if (values[0].Contains("-"))
                            inTheZone = false;
                        else
                            return new DataShareMemberTrl(values[0], Connection);
                }
                else if (values.Length > 0)
                {
                    if (values[0] == "--------")
                        inTheZone = true;
                }
            }
            else if (values.Length > 0)
            {
                // The header must match the whole first word exactly.
                if (values[0] == "MEMBER")
                    memberFound = true;
            }

            return null;
        }
        #endregion

        #region ITrlImage Members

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
            get { return -1; }
        }

        #endregion

        #region ITrlType Members

        public bool InSchema
        {
            get { return false; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }
        #endregion
        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return "5"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        #endregion

        public override Type FilterInfoType
        {
            get
            {
                return base.FilterInfoType;
            }
        }

        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        protected override string FilterString
        {
            // The command query has no WHERE clause of its own, so filter text is introduced with
            // WHERE.
            get { return "WHERE"; }
        }
    }
}
