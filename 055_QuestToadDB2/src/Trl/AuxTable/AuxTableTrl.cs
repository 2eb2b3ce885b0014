/*
 * Represents a DB2 for z/OS auxiliary table in the object tree and lists the tablespaces eligible
 * to hold one. AuxTableTrl builds child nodes for properties, indexes, dependencies and script.
 * Its list nodes come from CreateShowTrl, which takes the query parameters from the node path. It
 * also builds drop SQL, reads and caches the table comment, and forwards dependency lookups to
 * AuxTableDependencyTrl. AuxTableTSListTrl runs a filtered query for empty tablespaces of type O
 * in one database and can merge extra nodes into its results. Both classes need Init called first
 * to create their static Sql objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Controls;
using Quest.Toad.Img;
using System.Data;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Filter;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Common;

using Quest.Toad.Cache;
using Quest.Toad.Cache.Controller;
using Quest.Toad.Dov.Base;
using Quest.Toad.DB2.DB;


namespace Quest.Toad.DB2.Trl.AuxTable
{
    public sealed class AuxTableTrl : DB2ObjectTrl, ITrlDrop, ITrlComment, ITrlDependencies, ICloneable
    {
        static private Sql sqlAuxTableProperties;
        static private Sql sqlAuxTableComment;
        /// <summary>
        /// Copied into new instances by Clone.
        /// </summary>
        private bool m_IndexDefined = false;

        public AuxTableTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser p = new TrlParser(trl);
            Description = string.Format(GlobalString.AuxTable + @" {0}.{1}", p.Schema, p.DatabaseObject);
            ImageIndex = CompositeImageManager.CompositeImageIndex(462, 111);
        }

        /// <summary>
        /// Every child path starts with this node's Location. Each show node parses its own uri to
        /// get the schema and table name.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
        {
            return new TrlCollection(
                CreateAuxTablePropertiesTrl(Location + "/PROPERTIES", Connection, Description),
                CreateAuxTableIndexesTrl(Location + "/INDEXES", Connection, Description),
                new AuxTableDependencyTrl(Location + "/DEPENDENCY", Connection),
                new DB2ScriptTrl(Location + "/SCRIPT", Connection));
        }

        /// <summary>
        /// The properties query binds name, then creator, which is the order CreateShowTrl sets its
        /// parameters.
        /// </summary>
        public static ITrl CreateAuxTablePropertiesTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description,
                GlobalString.Properties,
                sqlAuxTableProperties,
                ObjectInfoViewControl.CreateControl,
                null,
                AuxTablePropertiesQueryDone
                );
        }

        public static ITrl CreateAuxTableIndexesTrl(string uri, IConnection conn, string description)
        {
            return CreateShowTrl(uri, conn, description,
                GlobalString.Indexes,
                CommonSql.DescribeTableIndexes,
                TableIndexViewControl.CreateControl,
                TableIndexViewControl.CreateIndexTrl,

                TableTrl.TableIndexesQueryDone
                );
        }

        /// <summary>
        /// Shared factory for the list nodes. Parameters come from parsing uri, object name first
        /// and schema second, so sql must expect them in that order. A null queryDone leaves the
        /// node without a completion handler.
        /// </summary>
        public static ShowTrl CreateShowTrl(string uri, IConnection conn, string description, string caption, Sql sql, ShowTrlCallback showCallback, CreateTrlCallback createCallback, EventHandler queryDone)
        {
            ShowListTrl trl = new ShowListTrl(uri, conn, showCallback, createCallback);
            trl.Sql = sql;
            trl.Name = caption;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            if (queryDone != null) trl.QueryDone += queryDone;
            TrlParser p = new TrlParser(uri);
            trl.Parameters = new object[] { p.DatabaseObject, p.Schema };
            return trl;
        }

        public bool IndexDefined
        {
            get { return m_IndexDefined; }
            set { m_IndexDefined = value; }
        }

        /// <summary>
        /// Captions the columns returned by the properties query, returning early when the sender
        /// yields no table.
        /// </summary>
        public static void AuxTablePropertiesQueryDone(object sender, EventArgs e)
        {
            FastData.FastTable ft = TrlUtil.GetDataTable(sender);
            if (ft == null) return;

            TrlUtil.SetColumnCaption(ft, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(ft, "CREATOR", DB2Captions.Owner);
            TrlUtil.SetColumnCaption(ft, "DBNAME", DB2Captions.Database);
            TrlUtil.SetColumnCaption(ft, "TSNAME", DB2Captions.Tablespace);
            TrlUtil.SetColumnCaption(ft, "CREATEDBY", DB2Captions.CreatedBy);
            TrlUtil.SetColumnCaption(ft, "CREATEDTS", DB2Captions.Created);
            TrlUtil.SetColumnCaption(ft, "ALTEREDTS", DB2Captions.Altered);
            TrlUtil.SetColumnCaption(ft, "TBOWNER", DB2Captions.BaseTableCreator);
            TrlUtil.SetColumnCaption(ft, "TBNAME", DB2Captions.BaseTableName);
            TrlUtil.SetColumnCaption(ft, "COLNAME", DB2Captions.BaseColumnName);
            TrlUtil.SetColumnCaption(ft, "PARTITION", DB2Captions.Partition);
            TrlUtil.SetColumnCaption(ft, "REMARKS", DB2Captions.Remarks);
        }

        /// <summary>
        /// Has no guard, so each call replaces both Sql objects. The left outer join still returns
        /// one row for a table with no SYSAUXRELS entry, with the base-table columns null.
        /// </summary>
        public static void Init()
        {
            sqlAuxTableProperties = new Sql(typeof(AuxTableTrl), "AuxTableProperties", "Auxiliary Table Properties",
    @"Select T.Name, SYSIBM.RTRIM(T.Creator) as Creator, SYSIBM.RTRIM(T.DBName) as DBName,
          SYSIBM.RTRIM(T.TSNAME) as TSNAME, SYSIBM.RTRIM(T.CreatedBy) as CreatedBy, T.CreatedTS, T.AlteredTS,
          SYSIBM.RTRIM(A.TBOwner) as TBOwner, A.TBName, A.ColName, A.Partition, T.Remarks
        from SYSIBM.SYSTABLES T 
        left outer join SYSIBM.SYSAUXRELS A
          on T.Creator = A.AuxTBOwner and T.Name = A.AuxTBName 
        where T.Name = ? and T.Creator = ? 
        for fetch only with UR",
   "DB2ZOS", "8.1");

            sqlAuxTableComment = new Sql(typeof(AuxTableTrl), "GetAuxTableComment", "Get Auxiliary Table Comment",
    @"Select Remarks from Sysibm.Systables
        where Name = ? and Creator = ? 
        for fetch only with UR",
   "DB2ZOS", "8.1");
        }


        #region ITrlDrop Members

        /// <summary>
        /// Rebuilt from Location on every read.
        /// </summary>
        public override string Description
        {
            get
            {
                TrlParser p = new TrlParser(Location);
                return string.Format(GlobalString.AuxTable + @" {0}.{1}", p.Schema, p.DatabaseObject);
            }

            set
            {
                
            }
        }

        /// <summary>
        /// The options argument is not read. Schema and name are trimmed and passed to DoubleQuote
        /// separately, then the configured statement terminator is appended.
        /// </summary>
        public string GetDropSql(object optons)
        {
            TrlParser p = new TrlParser(Location);
            return @"DROP TABLE " + DB2TrlParser.DoubleQuote(p.Schema.Trim()) + @"." + DB2TrlParser.DoubleQuote(p.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
        }

        #endregion

        #region ITrlComment Members

        /// <summary>
        /// Return the Comment of the current object.
        /// </summary>
        public string Comment
        {
            // Runs the query only when HasCachedComment is false, and stores the result in
            // CachedComment before returning it.
            get
            {
                if (!HasCachedComment)
                {
                    TrlParser p = new TrlParser(this);
                    IDataReader reader = null;
                    // Only DB2ZOS connections run the query; for any other type reader stays null
                    // and the comment becomes null.
                    if (Connection.Type == "DB2ZOS")
                        reader = Connection.Query(sqlAuxTableComment.String(Connection, false), new object[] { p.DatabaseObject, p.Schema });

                    if (reader == null)
                    {
                        CachedComment = null;
                    }
                    else
                    {
                        // A missing row and a NULL Remarks value both give a null comment.
                        if (reader.Read() && !reader.IsDBNull(0))
                            CachedComment = reader.GetString(0);
                        else
                            CachedComment = null;

                        reader.Dispose();
                    }
                }

                return CachedComment;
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Used by Clone to carry IndexDefined over, since the public constructor leaves it false.
        /// </summary>
        private AuxTableTrl(string trl, IConnection conn, bool indexDefined)
            : this(trl, conn)
        {
            this.IndexDefined = indexDefined;
        }

        public object Clone()
        {
            return new AuxTableTrl(Location, Connection, this.m_IndexDefined);
        }

        #endregion

        #region ITrlDependencies Members

        /// <summary>
        /// Each call creates a new dependency node under this table's DEPENDENCY path and forwards
        /// to it.
        /// </summary>
        public TrlCollection GetDependUses()
        {
            return new AuxTableDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            return new AuxTableDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
        }

        #endregion
    }

    #region AuxTableTSListTrl

    public sealed class AuxTableTSListTrl : DB2FilteredSqlTrl
    {
        static private Sql sqlAuxTablespaces;
        private readonly TrlCollection includeTrls;

        public AuxTableTSListTrl(string trl, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            // parser.Schema is bound to DBName, so in this node's path the schema part names the
            // database.
            this.Sql = sqlAuxTablespaces;
            this.BackgroundProcessing = false;
            Parameters = new object[] { parser.Schema };
            Description = Global.GetString(@"Aux Table Eligible Tablespaces in DB {0}", parser.Schema);
        }

        public AuxTableTSListTrl(string trl, TrlCollection include, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
            includeTrls = include;
        }

        public AuxTableTSListTrl(string trl, IConnection conn)
            : this(trl, new TrlParser(trl), conn)
        {
        }

        public static void Init()
        {
            sqlAuxTablespaces = new Sql(typeof(AuxTableTSListTrl),
                "AuxTableEligibleTablespaces", "Aux Table Eligible Tablespaces",
    @"Select SYSIBM.RTRIM(Name) as Name
            from sysibm.systablespace
              where DBName = ? and TYPE = 'O' and NTables = 0
 				        {{Filter}}
            order by Name
            for fetch only with UR",
     "DB2ZOS", "8.1");

        }


        public override string Name
        {
            get { return "AuxTableTSList"; }
        }

        /// <summary>
        /// Each include not already in the list is inserted at index 0, which reverses their order:
        /// includes A, B end up as B, A, followed by the query rows.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            TrlCollection coll = base.GetTrls();
            if (includeTrls != null)
            {
                foreach (ITrl trl in includeTrls)
                {
                    if (!coll.Contains(trl))
                        coll.Insert(0, trl);
                }
            }
            return coll;
        }

        /// <summary>
        /// Filtered results get every include appended at the end, without the Contains check that
        /// GetTrls makes.
        /// </summary>
        public override TrlCollection GetFilteredTrls(FilterInfo info)
        {
            TrlCollection coll = base.GetFilteredTrls(info);
            if (includeTrls != null)
                coll.AddRange(includeTrls);
            return coll;
        }

        /// <summary>
        /// The trimmed tablespace name becomes both the node's name and the encoded last segment of
        /// its path.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            string name = row["NAME"].ToString().TrimEnd();

            BaseTrl trl = new BaseTrl(Location + @"/" + TrlParser.Encode(name), Connection);
            trl.Name = name;
            trl.Description = Global.GetString(@"Available empty lob tablespace {0}.{1}", trl.Parser.Schema, trl.Parser.DatabaseObject);
            return trl;
        }

        /// <summary>
        /// Wraps the query data in a FilterLiveCache tied to this node.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }

    }

    #endregion
}
