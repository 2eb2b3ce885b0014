/*
 * Lists buffer pools as child nodes, filtered by the folder named in the fourth TRL segment. On
 * DB2 connections each result row becomes a BufferPoolTrl directly. On DB2ZOS connections each row
 * of a display-command report is parsed, and a node is made only when the constructor's size flags
 * accept the pool name. Init must run first to build the shared Sql.
 */
using System;
using Quest.Toad;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DB2 = Quest.Toad.DB2.DB;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl
{
    public sealed class BufferPoolSpecificListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic
    {
        private readonly int imageIndex;
        /// <summary>
        /// Overwritten on every parsed DB2ZOS row, so it holds only the last report parsed.
        /// </summary>
        private DBBufferPoolZOS BPInfo;
        private readonly string trlin;
        /// <summary>
        /// The size flags default to false and only the two-argument constructor sets them. On
        /// DB2ZOS, a node built with the three-argument constructor therefore yields no children.
        /// </summary>
        private readonly bool b4k;
        private readonly bool b8k;
        private readonly bool b16k;
        private readonly bool b32k;

        public BufferPoolSpecificListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlBufferPools;
            imageIndex = 233;
        }

        public BufferPoolSpecificListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
            trlin = trl;
            string[] parts = new string[10];

            // Index 3 is the fourth slash-separated segment. A TRL with fewer than four segments
            // throws IndexOutOfRangeException here.
            parts = trlin.Split('/');

            // TSBUFFERPOOLS enables all four flags, IXBUFFERPOOLS only b4k, and WFBUFFERPOOLS b4k
            // and b32k. Any other segment leaves every flag false.
            if (parts[3] == "TSBUFFERPOOLS")
            {
                b4k = true;
                b8k = true;
                b16k = true;
                b32k = true;

                return;
            }
            else if (parts[3] == "IXBUFFERPOOLS")
            {
                b4k = true;
                return;

            }
            else if (parts[3] == "WFBUFFERPOOLS")
            {
                b4k = true;
                b32k = true;
                return;
            }
        }

        public override string Name
        {
            get
            {
                return DB2Captions.BufferPools;
            }
        }
        public static void Init()
        {
            // The LUW text is registered for DB2 8.1 and the DB2ZOS text is added as a second
            // variant. The owning type passed is BufferPool.BufferPoolListTrl, not this class.
            sqlBufferPools = new Sql(typeof(BufferPool.BufferPoolListTrl), "ShowSpecificBufferPools", "Some bufferpools in a database", strBufferPools, "DB2", "8.1");

            sqlBufferPools.Add(strBufferPoolsZOS, "DB2ZOS", "8.1");
        }

        protected override ITrl CreateTrl(Quest.FastData.FastRow row)
        {
            if ("DB2" == Connection.Type)
            {
                // Column 0 is the pool name: trailing blanks are trimmed, it is TRL-encoded, and
                // it is appended to this node's location. Column 1 goes to the child as its extra
                // argument.
                return new BufferPool.BufferPoolTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection, row[1]);
            }
            else 
            {
                // Only rows whose third column contains "BUFFERPOOL NAME" are parsed; any other
                // report line returns null.
                if (row[2].ToString().Contains("BUFFERPOOL NAME"))
                {
                    bool found = false;
                    BPInfo = new DBBufferPoolZOS();
                    BPInfo.ParseDisplayReport(row[2].ToString().TrimEnd());

                    // Names of at most four characters are checked against b4k. Longer names are
                    // checked by their third character: '8' against b8k, '1' against b16k, '3'
                    // against b32k. For example, a five-character name with '1' in position 2 is
                    // kept only if b16k is set; any other third character is never kept.
                    if (BPInfo.Name.Length <= 4)
                    {
                        if (b4k)
                        {
                            found = true;
                        }

                    }
                    else if (BPInfo.Name[2] == '8')
                    {
                        if (b8k)
                        {
                            found = true;
                        }

                    }
                    else if (BPInfo.Name[2] == '1')
                    {
                        if (b16k)
                        {
                            found = true;
                        }

                    }
                    else if (BPInfo.Name[2] == '3')
                    {
                        if (b32k)
                        {
                            found = true;
                        }
                    }

                    if (found)
                    {
                        // The child TRL is rebuilt from this node's TRL, with a placeholder schema
                        // and the parsed pool name as the object.
                        TrlParser parser = new TrlParser(this);
                        parser.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
                        parser.DatabaseObject = BPInfo.Name;

                        return new BufferPool.BufferPoolTrl(parser.ToString(), Connection, parser.DatabaseObject);
                    }
                    return null;


                }
                else return null;
            }
        }

        #region ITrl_Images Interface
        /// <summary>
        /// The selected state uses the same image index, 233, and StateImageIndex returns -1.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return imageIndex;
            }
        }
        public int SelectedImageIndex
        {
            get
            {
                return imageIndex;
            }
        }
        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        public bool InSchema
        {
            get
            {
                return false;
            }
        }

        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        public string SubFolder
        {
            get { return null; }
        }

        public string HelpTopic
        {
            get
            {
                return "5";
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

        //-------------------------------------------START FILTER------------------------------------------

        public override Type FilterInfoType
        {
            // Each connection type gets its own filter info type; unknown types fall back to the
            // base.
            get
            {
                if (Connection.Type == "DB2ZOS")
                {
                    return typeof(Filter.BufferPoolFilterInfo);
                }
                else if (Connection.Type == "DB2")
                {
                    return typeof(Filter.BufferPoolFilterInfoLUW);
                }
                else
                    return base.FilterInfoType;

            }
        }

        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

        protected override string FilterString
        {
            get { return "WHERE"; }
        }
        //------------------------------------------- END FILTER------------------------------------------

        #region SQL
        private static Sql sqlBufferPools;

        /// <summary>
        /// The inner select yields distinct BPNAME, BUFFERPOOLID pairs in that column order, which
        /// CreateTrl reads as row[0] and row[1].
        /// </summary>
        private const string strBufferPools = @"select {{Count(Start)}} * {{Count(End)}} from (select distinct BPNAME, BUFFERPOOLID
			from SYSCAT.BUFFERPOOLS 
			{{Filter}} ) a
			{{Count(Start)}} ORDER BY BPNAME {{Count(End)}}
			for fetch only WITH UR ";


        /// <summary>
        /// Returns the DISPLAY BUFFERPOOL command output as rows, and CreateTrl parses the report
        /// text from column index 2.
        /// </summary>
        private const string strBufferPoolsZOS = @"Select * from Table(QUEST.QC200COMMAND('-DISPLAY BUFFERPOOL(*)')) as udf";

        #endregion
    }

}
