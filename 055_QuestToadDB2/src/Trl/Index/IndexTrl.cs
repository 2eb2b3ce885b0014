/*
 * Builds the tree node for one DB2 index, the child list views shown beneath it, and its drop,
 * rename, clone and dependency behaviour. The static Init registers every catalog query, for both
 * the "DB2" and "DB2ZOS" connection types, in the shared Sql fields and in
 * CommonSql.DescribeIndexColumns, so it has to run before any Create...Trl factory reads them.
 * CreateTlrCollection calls those factories to build ShowListTrl children. Each child gets a
 * query, parameters parsed from its own URI (object name first, then schema) and a QueryDone
 * handler. When a query completes, the handlers set captions on the result columns and rewrite
 * catalog code letters as readable text, branching on the connection type or on which columns came
 * back. SystemObject works the flag out once, caches it through m_systemObjectSet, and may read
 * the properties list synchronously to do so.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Db.Parse;
using Quest.Toad.DB2.Trl.DropObjects;
using Quest.Toad.Map;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.Table;

namespace Quest.Toad.DB2.Trl.Index
{
    using DB2 = Quest.Toad.DB2.DB;

    /// <summary>
    /// This class represents an Index Toad DB2 object.
    /// </summary>
    public sealed class IndexTrl : Quest.Toad.DB2.Trl.DB2ObjectTrl, ITrlDrop, ITrlRename, ITrlSource, ICloneable, ITrlDependencies, ITrlDropOption
    {
        /// <summary>
        /// Statistics query set shared by every IndexTrl and assigned only in Init, so it stays
        /// null until Init runs. It holds DB2 texts for 8.1 and 9.7 and a DB2ZOS text for 8.1, all
        /// reading the index by name and schema (or creator).
        /// </summary>
        private static Sql sqlIndexStatistics;
        /// <summary>
        /// Properties query set, also created in Init. It holds DB2 texts for 8.1, 9.7, 10.0 and
        /// 10.5 and DB2ZOS texts for 8.1, 9.1 and 10.0. The same field is read by
        /// CreateIndexPropertiesTrl and, indirectly, by the SystemObject getter.
        /// </summary>
        private static Sql sqlIndexProperties;
        /// <summary>
        /// Grants query set holding a single DB2 8.1 text over syscat.IndexAuth.
        /// CreateTlrCollection only attaches a grants node for connections that are not "DB2ZOS".
        /// </summary>
        private static Sql sqlIndexGrants;
        /// <summary>
        /// Storage query set holding a DB2ZOS 8.1 text over SYSIBM.SYSINDEXPART and a DB2 9.7 text
        /// that selects every column of syscat.indexes.
        /// </summary>
        private static Sql sqlIndexStorage;
        /// <summary>
        /// Partition statistics query set, with a DB2 9.7 text over SYSCAT.INDEXPARTITIONS and a
        /// DB2ZOS 8.1 text over SYSIBM.SYSINDEXPART. CreateIndexzPartStatisticsTrl is the method
        /// that reads it.
        /// </summary>
        private static Sql sqlIndexPartStatistics;
        /// <summary>
        /// Stays false until SystemObject is assigned. While it is false, the getter works the flag
        /// out. Once the setter has run, the getter returns the stored base value and runs no
        /// further query.
        /// </summary>
        private bool m_systemObjectSet = false;

        /// <summary>
        /// Constructs IndexTrl object with given List trl URI.
        /// </summary>
        /// <param name="trl">Trl URI for list node.</param>
        /// <param name="conn">A IConnection object to bind with TRL file.</param>
        public IndexTrl(string trl, IConnection conn) : base(trl, conn)
        {
            // Every index node gets the same fixed image index. Only the constructor sets it.
            ImageIndex = 88;
        }

        #region DB2ObjectTrl Implementation

        /// <summary>
        /// Factory method that creates child TRL objects.
        /// </summary>
        /// <returns>Object containing child TRL objects.</returns>
        protected internal override TrlCollection CreateTlrCollection()
        {
            // The properties node is created before the branch because both branches put it second
            // in the initial list. For example, it starts at index 1 after columns, and the later
            // Insert(1, overview) moves it to index 2.
            ITrl propTrl = CreateIndexPropertiesTrl(Location + "/PROPERTIES", Connection, Description);

            // "DB2ZOS" connections get a storage node and can get catalog and space-usage nodes,
            // but no grants node. Every other connection type gets a grants node and no storage
            // node.
            if (Connection.Type == "DB2ZOS")
            {
                TrlCollection coll;
                // The constructor order is the display order before the later appends and the
                // insert: columns, properties, storage, statistics, dependency.
                coll = new TrlCollection(
                            CreateIndexColumnsTrl(Location + "/COLUMNS", Connection, this.Description),
                            propTrl,
                            CreateIndexStorageTrl(Location + "/STORAGE", Connection, this.Description),
                            CreateIndexStatisticsTrl(Location + "/STATISTICS", Connection, this.Description),
                            new IndexDependencyTrl(Location + "/DEPENDENCY", Connection)
                            );

                // The catalog node is added only when this is a beta build or when the current
                // options enable the "DB2ZOS" DBA setting. Otherwise the list has no catalog
                // entry.
                if (Global.IsBeta || MapValidation.CurrToadOptions.Db2ZOSDba)
                    coll.Add(new IndexCatalogTrl(Location + "/CATALOG", Connection));

                // The space-usage node is guarded by the same beta-or-DBA condition. It goes after
                // the catalog node when both are present.
                if (Global.IsBeta || MapValidation.CurrToadOptions.Db2ZOSDba)
                    coll.Add(new IndexSpaceUsageZosTrl(Location + "/SPACEUSAGE", Connection));

                // Script history is appended after the optional nodes, so it is always the last
                // child in the "DB2ZOS" list.
                coll.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
                // The overview is inserted at index 1 after every other child exists, and it is
                // handed this same collection object. The final order is: columns, overview,
                // properties, storage, statistics, dependency, the optional catalog and space
                // usage, then script history.
                coll.Insert(1, new IndexOverviewTrl(Location + "/OVERVIEW", Connection, coll));
                return coll;
            }
            else
            {
                // Create base trl collection.
                TrlCollection coll;
                // The collection for other connection types starts as columns, properties,
                // statistics, dependency, grants. It has no storage node, and no beta or DBA
                // extras.
                coll = new TrlCollection(
                            CreateIndexColumnsTrl(Location + "/COLUMNS", Connection, this.Description),
                            propTrl,
                            CreateIndexStatisticsTrl(Location + "/STATISTICS", Connection, this.Description),
                            new IndexDependencyTrl(Location + "/DEPENDENCY", Connection),
                            CreateIndexGrantsTrl(Location + "/GRANTS", Connection, this.Description)
                            );

                // Add script trl.
                

                ITrl script = new DB2ScriptTrl(Location + "/SCRIPT", Connection);
                // Appends the script history node, built from this index's own location, after
                // grants.
                if (script != null)
                    coll.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));



                // As in the "DB2ZOS" branch, the overview goes in last at index 1 and receives the
                // finished collection. The resulting order is columns, overview, properties,
                // statistics, dependency, grants, script history.
                coll.Insert(1, new IndexOverviewTrl(Location + "/OVERVIEW", Connection, coll));
                return coll;
            }


        }

        /// <summary>
        /// Returns help topic id for trl object.
        /// </summary>
        /// <param name="connection">Connection object to get help topic for.</param>
        /// <returns>Help index for trl object.</returns>
        public static string GetHelpTopic(IConnection connection)
        {
            // Returns one fixed topic id whatever connection is passed. The parameter is not read.
            return "49";
        }

        #endregion

        #region IndexColumnsTrl

        /// <summary>
        /// Creates index columns list view trl.
        /// </summary>
        /// <param name="uri">URI for new trl.</param>
        /// <param name="conn">Connection object.</param>
        /// <param name="description">Description for parent trl.</param>
        /// <returns>New trl object.</returns>
        public static ITrl CreateIndexColumnsTrl(string uri, IConnection conn, string description)
        {
            // Index columns reuse the table-column view's control factory and child factory, so
            // they are displayed the same way as table columns.
            ShowListTrl trl = new ShowListTrl(
                        uri, conn,
                        new ShowTrlCallback(Dov.TableColumnViewControl.CreateControl),
                        new CreateTrlCallback(Dov.TableColumnViewControl.CreateChildTrl));
            // TrlParser splits this child's URI. DatabaseObject and Schema then fill the two ?
            // markers that every index query here puts in the order name, then schema (or name,
            // then creator on z/OS).
            TrlParser u = new TrlParser(uri);

            // setup sql
            trl.Sql = CommonSql.DescribeIndexColumns;

            // init other properties
            trl.Name = Global.GetString("Columns");
            // The description comes from the parent node, so the child list carries the parent
            // index's label rather than one of its own.
            trl.Description = description;
            // Every child list built in this class uses the same help file and topic id.
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";

            // Specify SQL parameters
            trl.Parameters = new object[] { u.DatabaseObject, u.Schema };

            // Set event handlers
            trl.QueryDone += new EventHandler(IndexColumnsQueryDone);

            return trl;
        }

        #endregion

        #region IndexPropertiesTrl

        /// <summary>
        /// Creates index properties view trl.
        /// </summary>
        /// <param name="uri">URI for new trl.</param>
        /// <param name="conn">Connection object.</param>
        /// <param name="description">Description for parent trl.</param>
        /// <returns>New trl object.</returns>
        public static ITrl CreateIndexPropertiesTrl(string uri, IConnection conn, string description)
        {
            // Properties are shown in the generic object-info view. No child factory is passed
            // here, unlike the columns and grants lists.
            ShowListTrl trl = new ShowListTrl(
                        uri, conn,
                        new ShowTrlCallback(Dov.ObjectInfoViewControl.CreateControl), null);
            // The URI is parsed again here because each factory is static and gets only the URI
            // string, not the parent node.
            TrlParser u = new TrlParser(uri);

            // setup sql
            trl.Sql = sqlIndexProperties;

            // init other properties
            trl.Name = Global.GetString("Properties");
            // The parent's description is kept, as in the other factories.
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";

            // Specify SQL parameters
            trl.Parameters = new object[] { u.DatabaseObject, u.Schema };

            // Set event handlers
            trl.QueryDone += new EventHandler(IndexPropertiesQueryDone);

            return trl;
        }

        #endregion

        #region IndexGrantsTrl

        /// <summary>
        /// Creates index grants list view trl.
        /// </summary>
        /// <param name="uri">URI for new trl.</param>
        /// <param name="conn">Connection object.</param>
        /// <param name="description">Description for parent trl.</param>
        /// <returns>New trl object.</returns>
        public static ITrl CreateIndexGrantsTrl(string uri, IConnection conn, string description)
        {
            // Grants use the object-grants view, and its child factory is passed along with the
            // control factory.
            ShowListTrl trl = new ShowListTrl(
                        uri, conn,
                        new ShowTrlCallback(Dov.ObjectGrantsViewControl.CreateControl),
                        new CreateTrlCallback(Dov.ObjectGrantsViewControl.CreateChildTrl));
            // Name and schema come from the URI. They match the IndName and IndSchema markers of
            // the grants query.
            TrlParser u = new TrlParser(uri);

            // setup sql
            trl.Sql = sqlIndexGrants;

            // init other properties
            trl.Name = Global.GetString("Grants");
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";

            // Specify SQL parameters
            trl.Parameters = new object[] { u.DatabaseObject, u.Schema };

            // Set event handlers
            trl.QueryDone += new EventHandler(IndexGrantsQueryDone);
            
            return trl;
        }

        #endregion
        #region IndexStorageTrl

        /// <summary>
        /// Creates index storage list view trl.
        /// </summary>
        /// <param name="uri">URI for new trl.</param>
        /// <param name="conn">Connection object.</param>
        /// <param name="description">Description for parent trl.</param>
        /// <returns>New trl object.</returns>
        public static ITrl CreateIndexStorageTrl(string uri, IConnection conn, string description)
        {
            // Storage rows are shown with the same table-column view as index columns.
            // CreateTlrCollection only builds this node for "DB2ZOS".
            ShowListTrl trl = new ShowListTrl(
                        uri, conn,
                        new ShowTrlCallback(Dov.TableColumnViewControl.CreateControl),
                        new CreateTrlCallback(Dov.TableColumnViewControl.CreateChildTrl));
            // Parsed parameters bind to ixname and ixcreator in the z/OS storage text, and to
            // INDNAME and INDSCHEMA in the DB2 text.
            TrlParser u = new TrlParser(uri);

            // setup sql
            trl.Sql = sqlIndexStorage;

            // init other properties
            trl.Name = Global.GetString("Storage");
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";

            // Specify SQL parameters
            trl.Parameters = new object[] { u.DatabaseObject, u.Schema };

            // Set event handlers
            trl.QueryDone += new EventHandler(IndexStorageQueryDone);

            return trl;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Sets display captions on the index-columns result after its query finishes. The caption
        /// list covers names from several query shapes: COLORDER, TYPENAME, TABNAME, TEXT and
        /// VIRTUAL from the DB2 texts, and KEY_EXPRESSION from the z/OS 9.1 text. No single result
        /// holds all of them.
        /// </summary>
        public static void IndexColumnsQueryDone(object sender, EventArgs e)
        {
            // The result is taken from the sender. A null table means there is nothing to label,
            // so the handler returns without touching anything.
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null) return;

            TrlUtil.SetColumnCaption(dt, "COLNAME", DB2.DB2Captions.Name);
            TrlUtil.SetColumnCaption(dt, "COLSEQ", DB2.DB2Captions.Position);
            TrlUtil.SetColumnCaption(dt, "KEY_EXPRESSION", DB2.DB2Captions.Expression);
            TrlUtil.SetColumnCaption(dt, "COLORDER", DB2.DB2Captions.Order);
            TrlUtil.SetColumnCaption(dt, "TYPENAME", DB2.DB2Captions.DataType);
            TrlUtil.SetColumnCaption(dt, "NULLS", DB2.DB2Captions.Nulls);
            TrlUtil.SetColumnCaption(dt, "TABNAME", DB2.DB2Captions.TableName);
            TrlUtil.SetColumnCaption(dt, "TABSCHEMA", DB2.DB2Captions.TableSchema);
            TrlUtil.SetColumnCaption(dt, "TEXT", DB2.DB2Captions.Text);
            TrlUtil.SetColumnCaption(dt, "VIRTUAL", DB2.DB2Captions.Virtual);

            // Only the z/OS column queries return ORDERING. They name the type and order columns
            // COLTYPE and ORDERING where DB2 uses TYPENAME and COLORDER, so ORDERING acts as the
            // marker for that result shape.
            if (dt.Columns.Contains("ORDERING"))
            {
                TrlUtil.SetColumnCaption(dt, "POSITION", DB2.DB2Captions.Position);
                TrlUtil.SetColumnCaption(dt, "COLTYPE", DB2.DB2Captions.DataType);
                TrlUtil.SetColumnCaption(dt, "ORDERING", DB2.DB2Captions.Order);
            };

            // The table node's shared column describer runs after every caption is set, so it sees
            // the final headers.
            TableTrl.DescribeTableColumns(dt);

        }

        /// <summary>
        /// Labels the properties result. Both statistics handlers also call this method at their
        /// end, so its captions, its table-column description and its code rewrites apply to
        /// statistics results as well.
        /// </summary>
        public static void IndexPropertiesQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null) return;

            // These captions use DB2Captions constants and match the column names of the DB2
            // properties texts.
            TrlUtil.SetColumnCaption(dt, "INDNAME", DB2.DB2Captions.Name);
            TrlUtil.SetColumnCaption(dt, "INDSCHEMA", DB2.DB2Captions.Schema);
            TrlUtil.SetColumnCaption(dt, "DEFINER", DB2.DB2Captions.Definer);
            TrlUtil.SetColumnCaption(dt, "TABNAME", DB2.DB2Captions.TableName);
            TrlUtil.SetColumnCaption(dt, "TBSPACE", DB2.DB2Captions.Tablespace);
            TrlUtil.SetColumnCaption(dt, "TABSCHEMA", DB2.DB2Captions.TableSchema);
            TrlUtil.SetColumnCaption(dt, "INDEXTYPE", DB2.DB2Captions.Type);
            TrlUtil.SetColumnCaption(dt, "UNIQUERULE", DB2.DB2Captions.UniqueRule);
            TrlUtil.SetColumnCaption(dt, "MADE_UNIQUE", DB2.DB2Captions.MadeUnique);
            TrlUtil.SetColumnCaption(dt, "CREATE_TIME", DB2.DB2Captions.Created);
            TrlUtil.SetColumnCaption(dt, "STATS_TIME", DB2.DB2Captions.StatisticsTime);
            TrlUtil.SetColumnCaption(dt, "REMARKS", DB2.DB2Captions.Remarks);
            TrlUtil.SetColumnCaption(dt, "REVERSE_SCANS", DB2.DB2Captions.ReverseScans);
            TrlUtil.SetColumnCaption(dt, "USER_DEFINED", DB2.DB2Captions.UserDefined);
            TrlUtil.SetColumnCaption(dt, "SYSTEM_REQUIRED", DB2.DB2Captions.SystemRequired);
            TrlUtil.SetColumnCaption(dt, "COMPRESSION", DB2.DB2Captions.Compression);
            TrlUtil.SetColumnCaption(dt, "SPECIFICATIONONLY", DB2.DB2Captions.SpecificationOnly);
            TrlUtil.SetColumnCaption(dt, "LASTUSED", DB2.DB2Captions.LastUsed);
            // PERIODPOLICY, returned only by the DB2 10.0 and 10.5 properties texts, shares its
            // caption with the z/OS BT_WO_OVERLAPS column.
            TrlUtil.SetColumnCaption(dt, "PERIODPOLICY", DB2.DB2Captions.BusinessTimeWOOverlaps);
            // NULLKEYS comes only from the DB2 10.5 text, so its caption is set only when the
            // column is present.
            if (dt.Columns.Contains("NULLKEYS"))
                TrlUtil.SetColumnCaption(dt, "NULLKEYS", DB2.DB2Captions.NullKeys);
            // Maps the period policy code to text: N shows as No and O shows as Yes.
            TrlUtil.TranslateColumn(dt, "PERIODPOLICY",
                    new string[,] { { "N", "No" }, { "O", "Yes" } });

            // COPYLRSN is selected only by the z/OS properties texts, so its presence marks that
            // result shape. These captions come from Global.GetString rather than from
            // DB2Captions.
            if (dt.Columns.Contains("COPYLRSN"))
            {
                TrlUtil.SetColumnCaption(dt, "NAME", Global.GetString("Name"));
                TrlUtil.SetColumnCaption(dt, "CREATOR", Global.GetString("Creator"));
                TrlUtil.SetColumnCaption(dt, "TBNAME", Global.GetString("Table Name"));
                TrlUtil.SetColumnCaption(dt, "TBCREATOR", Global.GetString("Table Creator"));
                TrlUtil.SetColumnCaption(dt, "COLCOUNT", Global.GetString("Number of Columns"));
                TrlUtil.SetColumnCaption(dt, "CLUSTERING", Global.GetString("Clustering"));
                TrlUtil.SetColumnCaption(dt, "CLUSTERED", Global.GetString("Clustered"));
                TrlUtil.SetColumnCaption(dt, "BPOOL", Global.GetString("Bufferpool"));
                TrlUtil.SetColumnCaption(dt, "PGSIZE", Global.GetString("Page Size"));
                TrlUtil.SetColumnCaption(dt, "ERASERULE", Global.GetString("Erase Rule"));
                TrlUtil.SetColumnCaption(dt, "CLOSERULE", Global.GetString("Close Rule"));
                TrlUtil.SetColumnCaption(dt, "DBNAME", Global.GetString("Database"));
                TrlUtil.SetColumnCaption(dt, "INDEXSPACE", Global.GetString("Index Space"));
                TrlUtil.SetColumnCaption(dt, "PARTITIONS", Global.GetString("Partitions"));
                TrlUtil.SetColumnCaption(dt, "CREATEDTS", Global.GetString("Created"));
                TrlUtil.SetColumnCaption(dt, "CREATEDBY", Global.GetString("Created By"));
                TrlUtil.SetColumnCaption(dt, "IOFACTOR", Global.GetString("IO Factor"));
                TrlUtil.SetColumnCaption(dt, "PREFETCHFACTOR", Global.GetString("Prefetch Factor"));
                TrlUtil.SetColumnCaption(dt, "STATSTIME", Global.GetString("Stats Time"));
                TrlUtil.SetColumnCaption(dt, "ALTEREDTS", Global.GetString("Altered"));
                TrlUtil.SetColumnCaption(dt, "PIECESIZE", Global.GetString("Piece Size"));
                TrlUtil.SetColumnCaption(dt, "COPY", Global.GetString("Copy"));
                TrlUtil.SetColumnCaption(dt, "COPYLRSN", Global.GetString("Copy LRSN"));
                TrlUtil.SetColumnCaption(dt, "PADDED", Global.GetString("Padded"));
                TrlUtil.SetColumnCaption(dt, "VERSION", Global.GetString("Version"));
                TrlUtil.SetColumnCaption(dt, "OLDEST_VERSION", Global.GetString("Oldest Version"));
                TrlUtil.SetColumnCaption(dt, "CURRENT_VERSION", Global.GetString("Current Version"));
                TrlUtil.SetColumnCaption(dt, "RELCREATED", Global.GetString("Release Created"));
                TrlUtil.SetColumnCaption(dt, "REMARKS", Global.GetString("Remarks"));
                TrlUtil.SetColumnCaption(dt, "AVGKEYLEN", Global.GetString("Avg Key Length"));
                TrlUtil.SetColumnCaption(dt, "COMPRESS", Global.GetString("Compress"));
                // BT_WO_OVERLAPS and SPARSE come only from the z/OS 10.0 text. The first is
                // computed there as 'Y' or 'N' and is then shown as Yes or No.
                TrlUtil.SetColumnCaption(dt, "BT_WO_OVERLAPS", DB2.DB2Captions.BusinessTimeWOOverlaps);
                TrlUtil.SetColumnCaption(dt, "SPARSE", DB2.DB2Captions.Sparse);
                TrlUtil.TranslateYesNoColumn(dt, "BT_WO_OVERLAPS");
            }

            // Runs the table column description before the value rewrites, after all captions are
            // in place.
            TableTrl.DescribeTableColumns(dt);

            // Runs last and changes cell values, not headers. For example, an INDEXTYPE of 'REG '
            // becomes 'REG = Regular' and a MADE_UNIQUE of 'Y' becomes 'Yes'.
            DescribeIndexProperties(dt);
        }

        /// <summary>
        /// Rewrites catalog code letters in every row in place. Type and uniqueness codes become
        /// 'code = meaning', and flag columns become Yes or No. Each column's presence is checked
        /// row by row, so a result without that column skips the rewrite. Values are trimmed before
        /// matching, and a code that matches no case keeps its original value.
        /// </summary>
        public static void DescribeIndexProperties(FastTable dt)
        {
            // The rewrites for each row are independent switches. One column's value never
            // influences another's.
            foreach (FastRow row in dt.Rows)
            {
                // Codes from the different property texts share one switch. Trimming lets padded
                // catalog values match, so 'CLUS ' gives 'CLUS = Clustering'.
                if (dt.Columns.Contains("INDEXTYPE"))
                    switch (row["INDEXTYPE"].ToString().Trim())
                    {
                        case "CLUS":
                            row["INDEXTYPE"] = "CLUS = Clustering";
                            break;
                        case "REG":
                            row["INDEXTYPE"] = "REG = Regular";
                            break;
                        case "DIM":
                            row["INDEXTYPE"] = "DIM = Dimension block index";
                            break;
                        case "BLOK":
                            row["INDEXTYPE"] = "BLOK = Block index";
                            break;
                        case "XPTH":
                            row["INDEXTYPE"] = "XPTH = XML path index";
                            break;
                        case "XRGN":
                            row["INDEXTYPE"] = "XRGN = XML region index";
                            break;
                        case "XVIL":
                            row["INDEXTYPE"] = "XVIL = Logical index over XML column";
                            break;
                        case "XVIP":
                            row["INDEXTYPE"] = "XVIP = Physical index over XML column";
                            break;
                        case "D":
                            row["INDEXTYPE"] = "D = Data-partitioned secondary index";
                            break;
                        case "P":
                            row["INDEXTYPE"] = "P = Partitioning index";
                            break;
                    };

                // The letters D and P here belong to UNIQUERULE and are unrelated to the D and P
                // cases of INDEXTYPE above, because each switch reads its own column.
                if (dt.Columns.Contains("UNIQUERULE"))
                    switch (row["UNIQUERULE"].ToString().Trim())
                    {
                        case "D":
                            row["UNIQUERULE"] = "D = Duplicates allowed";
                            break;
                        case "P":
                            row["UNIQUERULE"] = "P = Primary Index";
                            break;
                        case "U":
                            row["UNIQUERULE"] = "U = Unique entries only allowed";
                            break;
                        case "C":
                            row["UNIQUERULE"] = "C = Unique Key";
                            break;
                        case "R":
                            row["UNIQUERULE"] = "R = Unique Key";
                            break;
                        case "N":
                            row["UNIQUERULE"] = "N = Unique where not NULL";
                            break;
                        case "G":
                            row["UNIQUERULE"] = "G = Unique ROWID Generated by default";
                            break;
                    };

                // MADE_UNIQUE flags become Yes or No. Any other stored letter is shown unchanged.
                if (dt.Columns.Contains("MADE_UNIQUE"))
                    switch (row["MADE_UNIQUE"].ToString().Trim())
                    {
                        case "Y":
                            row["MADE_UNIQUE"] = "Yes";
                            break;
                        case "N":
                            row["MADE_UNIQUE"] = "No";
                            break;
                    };

                // REVERSE_SCANS gets the same Y and N mapping.
                if (dt.Columns.Contains("REVERSE_SCANS"))
                    switch (row["REVERSE_SCANS"].ToString().Trim())
                    {
                        case "Y":
                            row["REVERSE_SCANS"] = "Yes";
                            break;
                        case "N":
                            row["REVERSE_SCANS"] = "No";
                            break;
                    };

                // COMPRESSION is returned by the DB2 properties texts from 9.7 on. Its flag is
                // mapped to Yes or No.
                if (dt.Columns.Contains("COMPRESSION"))
                    switch (row["COMPRESSION"].ToString().Trim())
                    {
                        case "Y":
                            row["COMPRESSION"] = "Yes";
                            break;
                        case "N":
                            row["COMPRESSION"] = "No";
                            break;
                    };

                // SPECIFICATIONONLY is derived in every DB2 properties text as 'Y' when the base
                // table's type is 'N' and 'N' otherwise, so here it always reads Yes or No.
                if (dt.Columns.Contains("SPECIFICATIONONLY"))
                    switch (row["SPECIFICATIONONLY"].ToString().Trim())
                    {
                        case "Y":
                            row["SPECIFICATIONONLY"] = "Yes";
                            break;
                        case "N":
                            row["SPECIFICATIONONLY"] = "No";
                            break;
                    };

                // COMPRESS is selected by the z/OS 9.1 and 10.0 properties texts, and its flag is
                // mapped the same way.
                if (dt.Columns.Contains("COMPRESS"))
                    switch (row["COMPRESS"].ToString().Trim())
                    {
                        case "Y":
                            row["COMPRESS"] = "Yes";
                            break;
                        case "N":
                            row["COMPRESS"] = "No";
                            break;
                    };
            }
        }

        /// <summary>
        /// QueryDone handler that CreateIndexStatisticsTrl wires up for "DB2" connections below
        /// Constants.Versions.V97. It sets the statistics captions, then runs the properties
        /// handler, then FixColumnCaptions.
        /// </summary>
        public static void IndexV8StatisticsQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null) return;

            // The DB2 8.1 statistics text returns COLNAMES, COLCOUNT and UNIQUE_COLCOUNT, which
            // get captions from DB2Captions.
            TrlUtil.SetColumnCaption(dt, "COLNAMES", DB2.DB2Captions.Columns);
            TrlUtil.SetColumnCaption(dt, "COLCOUNT", DB2.DB2Captions.ColumnCount);
            TrlUtil.SetColumnCaption(dt, "UNIQUE_COLCOUNT", DB2.DB2Captions.UniqueColumnCount);
            TrlUtil.SetColumnCaption(dt, "ENTRYTYPE", DB2.DB2Captions.EntryType);
            TrlUtil.SetColumnCaption(dt, "PCTFREE", DB2.DB2Captions.PctFree);
            TrlUtil.SetColumnCaption(dt, "USER_DEFINED", DB2.DB2Captions.UserDefined);
            TrlUtil.SetColumnCaption(dt, "SYSTEM_REQUIRED", DB2.DB2Captions.SystemRequired);

            // LUW captions
            TrlUtil.SetColumnCaption(dt, "TBSPACEID", Global.GetString("Tablespace ID"));
            // The remaining statistics captions come from Global.GetString, with a few DB2Captions
            // constants for key size and pages saved.
            TrlUtil.SetColumnCaption(dt, "NLEAF", Global.GetString("Nleaf"));
            TrlUtil.SetColumnCaption(dt, "NLEVELS", Global.GetString("Nlevels"));
            TrlUtil.SetColumnCaption(dt, "FIRSTKEYCARD", Global.GetString("Firstkeycard"));
            TrlUtil.SetColumnCaption(dt, "FIRST2KEYCARD", Global.GetString("First2keycard"));
            TrlUtil.SetColumnCaption(dt, "FIRST3KEYCARD", Global.GetString("First3keycard"));
            TrlUtil.SetColumnCaption(dt, "FIRST4KEYCARD", Global.GetString("First4keycard"));
            TrlUtil.SetColumnCaption(dt, "FULLKEYCARD", Global.GetString("Fullkeycard"));
            TrlUtil.SetColumnCaption(dt, "CLUSTERRATIO", Global.GetString("Cluster Ratio"));
            TrlUtil.SetColumnCaption(dt, "CLUSTERFACTOR", Global.GetString("Cluster Factor"));
            TrlUtil.SetColumnCaption(dt, "SEQUENTIAL_PAGES", Global.GetString("Sequential Pages"));
            TrlUtil.SetColumnCaption(dt, "PAGE_FETCH_PAIRS", Global.GetString("Page Fetch Pairs"));
            TrlUtil.SetColumnCaption(dt, "MINPCTUSED", Global.GetString("Minpctused"));
            TrlUtil.SetColumnCaption(dt, "INTERNAL_FORMAT", Global.GetString("Internal Format"));
            TrlUtil.SetColumnCaption(dt, "IESCHEMA", Global.GetString("Index extension Schema"));
            TrlUtil.SetColumnCaption(dt, "IENAME", Global.GetString("Index Extension Name"));
            TrlUtil.SetColumnCaption(dt, "INDEX_OBJECTID", Global.GetString("Index Object ID"));
            TrlUtil.SetColumnCaption(dt, "NUMRIDS", Global.GetString("Numrids"));
            TrlUtil.SetColumnCaption(dt, "NUMRIDS_DELETED", Global.GetString("Numrids Deleted"));
            TrlUtil.SetColumnCaption(dt, "NUM_EMPTY_LEAFS", Global.GetString("Num Empty Leafs"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_RANDOM_FETCH_PAGES", Global.GetString("Average Random Fetch Pages"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_RANDOM_PAGES", Global.GetString("Average Random Pages"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_GAP", Global.GetString("Average Sequence Gap"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_FETCH_GAP", Global.GetString("Average Sequence Fetch Gap"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_PAGES", Global.GetString("Average Sequence Pages"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_FETCH_PAGES", Global.GetString("Average Sequence Fetch Pages"));
            TrlUtil.SetColumnCaption(dt, "AVGLEAFKEYSIZE", DB2.DB2Captions.AvgLeafKeySize);
            TrlUtil.SetColumnCaption(dt, "AVGNLEAFKEYSIZE", DB2.DB2Captions.AvgNLeafKeySize);
            TrlUtil.SetColumnCaption(dt, "PCTPAGESSAVED", DB2.DB2Captions.PctPagesSaved);

            // The 8.1 statistics text also returns IndexType, UniqueRule, Made_Unique and
            // Reverse_Scans, so this call decodes those codes too. USER_DEFINED and
            // SYSTEM_REQUIRED are captioned in both places, and because the properties handler
            // runs second, its setting is the one left on those columns.
            IndexPropertiesQueryDone(sender, e);

            // Runs after every caption from both handlers has been set, so it works on the final
            // set of headers.
            TrlUtil.FixColumnCaptions(dt);
        }

        /// <summary>
        /// Rewrites grant cell values without setting any captions. The grants query aliases
        /// GranteeType as TYPE and ControlAuth as CONTROL, and this handler reads those alias
        /// names. Renaming the aliases in the SQL would break these lookups.
        /// </summary>
        public static void IndexGrantsQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null) return;

            foreach (FastRow row in dt.Rows)
            {
                // The CONTROL flag Y shows as Yes and N as No. Any other value is left as stored.
                switch (row["CONTROL"].ToString().Trim())
                {
                    case "Y":
                        row["CONTROL"] = "Yes";
                        break;
                    case "N":
                        row["CONTROL"] = "No";
                        break;
                }

                // Grantee type U becomes User and G becomes Group. Other letters keep their raw
                // value.
                switch (row["TYPE"].ToString().Trim())
                {
                    case "U":
                        row["TYPE"] = "User";
                        break;
                    case "G":
                        row["TYPE"] = "Group";
                        break;
                }
            }
        }

        /// <summary>
        /// Sets storage captions only, with no value rewrites. The names follow the z/OS
        /// SYSINDEXPART storage text. On the DB2 storage text, which selects every syscat.indexes
        /// column, only matching names such as PCTFREE and INDEXTYPE receive these captions.
        /// </summary>
        public static void IndexStorageQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null) return;

            // PARTITION heads the z/OS storage result, which the query orders by ascending
            // partition number.
            TrlUtil.SetColumnCaption(dt, "PARTITION", Global.GetString("Partition"));
            TrlUtil.SetColumnCaption(dt, "IXNAME", Global.GetString("Index Name"));
            TrlUtil.SetColumnCaption(dt, "IXCREATOR", Global.GetString("Index Creator"));
            TrlUtil.SetColumnCaption(dt, "PQTY", Global.GetString("Primary Quantity"));
            TrlUtil.SetColumnCaption(dt, "SQTY", Global.GetString("Secondary Quantity"));
            TrlUtil.SetColumnCaption(dt, "STORTYPE", Global.GetString("Storage Type"));
            TrlUtil.SetColumnCaption(dt, "STORNAME", Global.GetString("Storage Name"));
            TrlUtil.SetColumnCaption(dt, "VCATNAME", Global.GetString("VCAT Name"));
            TrlUtil.SetColumnCaption(dt, "FREEPAGE", Global.GetString("Free Page"));
            TrlUtil.SetColumnCaption(dt, "PCTFREE", Global.GetString("Percent Free"));
            TrlUtil.SetColumnCaption(dt, "STATSTIME", Global.GetString("Stats Time"));
            TrlUtil.SetColumnCaption(dt, "CREATEDTS", Global.GetString("Created"));
            TrlUtil.SetColumnCaption(dt, "INDEXTYPE", Global.GetString("Index Type"));
            TrlUtil.SetColumnCaption(dt, "GBPCACHE", Global.GetString("Group Bufferpool Cache"));
            TrlUtil.SetColumnCaption(dt, "CREATEDBY", Global.GetString("Created By"));
            TrlUtil.SetColumnCaption(dt, "IPREFIX", Global.GetString("Index Prefix"));
            TrlUtil.SetColumnCaption(dt, "ALTEREDTS", Global.GetString("Altered"));
            TrlUtil.SetColumnCaption(dt, "VERSION", Global.GetString("Version"));
            TrlUtil.SetColumnCaption(dt, "OLDEST_VERSION", Global.GetString("Oldest Version"));
        }
        #endregion

        #region IndexStatisticsTrl
        /// <summary>
        /// Creates index statistics list view trl.
        /// </summary>
        /// <param name="uri">URI for new trl.</param>
        /// <param name="conn">Connection object.</param>
        /// <param name="description">Description for parent trl.</param>
        /// <returns>New trl object.</returns>
        public static ITrl CreateIndexStatisticsTrl(string uri, IConnection conn, string description)
        {
            // The view and the handler depend on the connection type and version. "DB2" at or
            // above Constants.Versions.V97 and every "DB2ZOS" connection use the statistics view
            // with IndexStatisticsQueryDone. Older "DB2" connections use the generic info view
            // with IndexV8StatisticsQueryDone.
            ShowListTrl trl = null;
            switch (conn.Type)
            {
                case "DB2":
                    // The version comparison picks the newer view. Only older "DB2" versions fall
                    // through to the info view and the older-version handler.
                    if (conn.Version >= Constants.Versions.V97)
                    {
                        trl = new ShowListTrl(
                            uri, conn,
                            new ShowTrlCallback(Dov.IndexzStatsViewControl.CreateControl),
                            new CreateTrlCallback(Dov.IndexzStatsViewControl.CreateChildTrl));
                        trl.QueryDone += new EventHandler(IndexStatisticsQueryDone);
                    }
                    else
                    {
                        // The older path passes no child factory, matching the properties view.
                        trl = new ShowListTrl(
                            uri, conn,
                            new ShowTrlCallback(Dov.ObjectInfoViewControl.CreateControl), null);
                        trl.QueryDone += new EventHandler(IndexV8StatisticsQueryDone);
                    }
                    break;
                case "DB2ZOS":
                    // For z/OS, the view and handler are the same as for newer "DB2" versions. The
                    // handler itself branches on the connection type later.
                    trl = new ShowListTrl(
                            uri, conn,
                            new ShowTrlCallback(Dov.IndexzStatsViewControl.CreateControl),
                            new CreateTrlCallback(Dov.IndexzStatsViewControl.CreateChildTrl));
                    trl.QueryDone += new EventHandler(IndexStatisticsQueryDone);
                    break;
            }

            // The remaining setup applies to every branch: the shared statistics query, name,
            // description, help and the name-then-schema parameters.
            TrlParser u = new TrlParser(uri);

            //// setup sql
            trl.Sql = sqlIndexStatistics;

            // init other properties
            trl.Name = Global.GetString("Statistics");
            // The parent's description is passed on, as in the other factories.
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";

            // Specify SQL parameters
            trl.Parameters = new object[] { u.DatabaseObject, u.Schema };

            return trl;
        }

        /// <summary>
        /// Statistics handler used by newer "DB2" connections and by "DB2ZOS". z/OS results get a
        /// short caption set and return early, so they skip the properties handler and
        /// FixColumnCaptions. All other results get the full caption set, then the properties
        /// handler, then FixColumnCaptions.
        /// </summary>
        public static void IndexStatisticsQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null) return;

            // The sender is cast directly to ITrl, so this handler must only be attached to ITrl
            // senders, as CreateIndexStatisticsTrl does.
            if (((ITrl)sender).Connection.Type == "DB2ZOS")
            {
                // These names match the z/OS 8.1 statistics text, which trims NAME and CREATOR in
                // SQL.
                TrlUtil.SetColumnCaption(dt, "NAME", Global.GetString("Name"));
                TrlUtil.SetColumnCaption(dt, "CREATOR", Global.GetString("Creator"));

                TrlUtil.SetColumnCaption(dt, "FIRSTKEYCARDF", Global.GetString("Firstkey Card"));
                TrlUtil.SetColumnCaption(dt, "FULLKEYCARDF", Global.GetString("Fullkey Card"));
                TrlUtil.SetColumnCaption(dt, "NLEAF", Global.GetString("NLeaf"));
                TrlUtil.SetColumnCaption(dt, "NLEVELS", Global.GetString("NLevels"));
                TrlUtil.SetColumnCaption(dt, "CLUSTERED", Global.GetString("Clustered"));
                TrlUtil.SetColumnCaption(dt, "CLUSTERRATIO", Global.GetString("Cluster Ratio"));
                TrlUtil.SetColumnCaption(dt, "SPACEF", Global.GetString("Space"));
                TrlUtil.SetColumnCaption(dt, "AVGKEYLEN", Global.GetString("Avg Key Length"));
                TrlUtil.SetColumnCaption(dt, "STATSTIME", Global.GetString("Stats Time"));

                // Returning here keeps z/OS statistics out of the properties handler, so none of
                // their values are rewritten.
                return;
            }


            // Captions set for the non-z/OS statistics result. Several of them also cover the
            // older-version text's columns.
            TrlUtil.SetColumnCaption(dt, "COLNAMES", DB2.DB2Captions.Columns);
            TrlUtil.SetColumnCaption(dt, "COLCOUNT", DB2.DB2Captions.ColumnCount);
            TrlUtil.SetColumnCaption(dt, "UNIQUE_COLCOUNT", DB2.DB2Captions.UniqueColumnCount);
            TrlUtil.SetColumnCaption(dt, "ENTRYTYPE", DB2.DB2Captions.EntryType);
            TrlUtil.SetColumnCaption(dt, "PCTFREE", DB2.DB2Captions.PctFree);
            TrlUtil.SetColumnCaption(dt, "USER_DEFINED", DB2.DB2Captions.UserDefined);
            TrlUtil.SetColumnCaption(dt, "SYSTEM_REQUIRED", DB2.DB2Captions.SystemRequired);

            // LUW captions
            TrlUtil.SetColumnCaption(dt, "TBSPACEID", Global.GetString("Tablespace ID"));
            // Key cardinality, cluster and page captions come from Global.GetString.
            TrlUtil.SetColumnCaption(dt, "NLEAF", Global.GetString("Nleaf"));
            TrlUtil.SetColumnCaption(dt, "NLEVELS", Global.GetString("Nlevels"));
            TrlUtil.SetColumnCaption(dt, "FIRSTKEYCARD", Global.GetString("Firstkeycard"));
            TrlUtil.SetColumnCaption(dt, "FIRST2KEYCARD", Global.GetString("First2keycard"));
            TrlUtil.SetColumnCaption(dt, "FIRST3KEYCARD", Global.GetString("First3keycard"));
            TrlUtil.SetColumnCaption(dt, "FIRST4KEYCARD", Global.GetString("First4keycard"));
            TrlUtil.SetColumnCaption(dt, "FULLKEYCARD", Global.GetString("Fullkeycard"));
            TrlUtil.SetColumnCaption(dt, "CLUSTERRATIO", Global.GetString("Cluster Ratio"));
            TrlUtil.SetColumnCaption(dt, "CLUSTERFACTOR", Global.GetString("Cluster Factor"));
            TrlUtil.SetColumnCaption(dt, "SEQUENTIAL_PAGES", Global.GetString("Sequential Pages"));
            // DENSITY appears in the DB2 9.7 statistics text but not in the 8.1 text, which is why
            // only this handler gives it a caption.
            TrlUtil.SetColumnCaption(dt, "DENSITY", DB2.DB2Captions.Density);
            TrlUtil.SetColumnCaption(dt, "PAGE_FETCH_PAIRS", Global.GetString("Page Fetch Pairs"));
            TrlUtil.SetColumnCaption(dt, "MINPCTUSED", Global.GetString("Minpctused"));
            TrlUtil.SetColumnCaption(dt, "INTERNAL_FORMAT", Global.GetString("Internal Format"));
            TrlUtil.SetColumnCaption(dt, "IESCHEMA", Global.GetString("Index Extension Schema"));
            TrlUtil.SetColumnCaption(dt, "IENAME", Global.GetString("Index Extension Name"));
            TrlUtil.SetColumnCaption(dt, "INDEX_OBJECTID", Global.GetString("Index Object ID"));
            TrlUtil.SetColumnCaption(dt, "NUMRIDS", Global.GetString("Numrids"));
            TrlUtil.SetColumnCaption(dt, "NUMRIDS_DELETED", Global.GetString("Numrids Deleted"));
            TrlUtil.SetColumnCaption(dt, "NUM_EMPTY_LEAFS", Global.GetString("Num Empty Leafs"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_RANDOM_FETCH_PAGES", Global.GetString("Average Random Fetch Pages"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_RANDOM_PAGES", Global.GetString("Average Random Pages"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_GAP", Global.GetString("Average Sequence Gap"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_FETCH_GAP", Global.GetString("Average Sequence Fetch Gap"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_PAGES", Global.GetString("Average Sequence Pages"));
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_FETCH_PAGES", Global.GetString("Average Sequence Fetch Pages"));
            TrlUtil.SetColumnCaption(dt, "AVGLEAFKEYSIZE", DB2.DB2Captions.AvgLeafKeySize);
            TrlUtil.SetColumnCaption(dt, "AVGNLEAFKEYSIZE", DB2.DB2Captions.AvgNLeafKeySize);
            TrlUtil.SetColumnCaption(dt, "PCTPAGESSAVED", DB2.DB2Captions.PctPagesSaved);
            // The 9.7-only columns (LEVEL2PCTFREE, INDCARD, the partition cluster figures and
            // PAGESPLIT) get captions from DB2Captions.
            TrlUtil.SetColumnCaption(dt, "LEVEL2PCTFREE", DB2.DB2Captions.Level2PctFree);
            TrlUtil.SetColumnCaption(dt, "INDCARD", DB2.DB2Captions.Cardinality);
            TrlUtil.SetColumnCaption(dt, "COLLECTSTATISTCS", DB2.DB2Captions.CollectStatistics);
            TrlUtil.SetColumnCaption(dt, "AVGPARTITION_CLUSTERRATIO", DB2.DB2Captions.AvgPartitionClusterRatio);
            TrlUtil.SetColumnCaption(dt, "AVGPARTITION_CLUSTERFACTOR", DB2.DB2Captions.AvgPartitionClusterFactor);
            TrlUtil.SetColumnCaption(dt, "AVGPARTITION_PAGE_FETCH_PAIRS", DB2.DB2Captions.AvgPartitionPageFetchPairs);
            TrlUtil.SetColumnCaption(dt, "DATAPARTITION_CLUSTERFACTOR", DB2.DB2Captions.DataPartitionClusterFactor);
            TrlUtil.SetColumnCaption(dt, "PAGESPLIT", DB2.DB2Captions.PageSplit);

            // The 9.7 statistics text has no INDEXTYPE or UNIQUERULE columns, so this call mainly
            // adds captions for shared names such as CREATE_TIME, STATS_TIME and LASTUSED, plus
            // the table-column description.
            IndexPropertiesQueryDone(sender, e);

            // FixColumnCaptions runs last, on the captions from both passes.
            TrlUtil.FixColumnCaptions(dt);
        }
        #endregion

        #region IndexzPartStatisticsTrl
        /// <summary>
        /// Creates index partition statistics list view trl.
        /// </summary>
        /// <param name="uri">URI for new trl.</param>
        /// <param name="conn">Connection object.</param>
        /// <param name="description">Description for parent trl.</param>
        /// <returns>New trl object.</returns>
        public static ITrl CreateIndexzPartStatisticsTrl(string uri, IConnection conn, string description)
        {
            // Partition statistics use the table-column view. The statistics caption name is
            // shared with the whole-index statistics node.
            ShowListTrl trl = new ShowListTrl(
                        uri, conn,
                        new ShowTrlCallback(Dov.TableColumnViewControl.CreateControl),
                        new CreateTrlCallback(Dov.TableColumnViewControl.CreateChildTrl));
            // Name and schema (or creator on z/OS) bind to the two markers of the partition
            // statistics texts.
            TrlParser u = new TrlParser(uri);

            // setup sql
            trl.Sql = sqlIndexPartStatistics;

            // init other properties
            trl.Name = Global.GetString("Statistics");
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";

            // Specify SQL parameters
            trl.Parameters = new object[] { u.DatabaseObject, u.Schema };

            // Set event handlers
            trl.QueryDone += new EventHandler(IndexzPartStatisticsQueryDone);

            return trl;
        }


        /// <summary>
        /// Branches on the connection type the same way as the statistics handler: z/OS captions
        /// cover the SYSINDEXPART columns, and everything else gets SYSCAT.INDEXPARTITIONS
        /// captions. Unlike the other statistics handlers, it never calls the properties handler or
        /// FixColumnCaptions, so it changes captions only and never cell values.
        /// </summary>
        public static void IndexzPartStatisticsQueryDone(object sender, EventArgs e)
        {
            FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null) return;

            // Uses the sender's connection type, so the sender must be an ITrl.
            if ((sender as ITrl).Connection.Type == "DB2ZOS")
            {
                // The z/OS partition rows come back ordered by PARTITION.
                TrlUtil.SetColumnCaption(dt, "PARTITION", Global.GetString("Partition"));

                TrlUtil.SetColumnCaption(dt, "CARDF", Global.GetString("Card"));
                TrlUtil.SetColumnCaption(dt, "FAROFFPOSF", Global.GetString("Far Offset Position"));
                TrlUtil.SetColumnCaption(dt, "NEAROFFPOSF", Global.GetString("Near Offset Position"));
                TrlUtil.SetColumnCaption(dt, "LEAFDIST", Global.GetString("Leaf Distribution"));
                TrlUtil.SetColumnCaption(dt, "SPACEF", Global.GetString("Space"));
                TrlUtil.SetColumnCaption(dt, "SECQTYI", Global.GetString("Secondary Quantity"));
                TrlUtil.SetColumnCaption(dt, "DSNUM", Global.GetString("Datasets"));
                TrlUtil.SetColumnCaption(dt, "EXTENTS", Global.GetString("Extents"));
                TrlUtil.SetColumnCaption(dt, "PSEUDO_DEL_ENTRIES", Global.GetString("Pseudo Deleted Entries"));
                TrlUtil.SetColumnCaption(dt, "LEAFNEAR", Global.GetString("Near Leaf Pages"));
                TrlUtil.SetColumnCaption(dt, "LEAFFAR", Global.GetString("Far Leaf Pages"));
                TrlUtil.SetColumnCaption(dt, "AVGKEYLEN", Global.GetString("Avg Key Length"));
                TrlUtil.SetColumnCaption(dt, "STATSTIME", Global.GetString("Stats Time"));


                return;
            }

            // Every non-z/OS caption here comes from DB2Captions rather than Global.GetString.
            TrlUtil.SetColumnCaption(dt, "INDPARTITIONTBSPACEID", DB2.DB2Captions.TablespaceID);
            TrlUtil.SetColumnCaption(dt, "INDPARTITIONOBJECTID", DB2.DB2Captions.PartitionID);
            TrlUtil.SetColumnCaption(dt, "DATAPARTITIONID", DB2.DB2Captions.DataPartitionID);
            TrlUtil.SetColumnCaption(dt, "INDCARD", DB2.DB2Captions.Cardinality);
            TrlUtil.SetColumnCaption(dt, "NLEAF", DB2.DB2Captions.NLeaf);
            TrlUtil.SetColumnCaption(dt, "NUM_EMPTY_LEAFS", DB2.DB2Captions.NumberEmptyLeafs);
            TrlUtil.SetColumnCaption(dt, "NUMRIDS", DB2.DB2Captions.NumberofRids);
            TrlUtil.SetColumnCaption(dt, "NUMRIDS_DELETED", DB2.DB2Captions.NumberofRidsDeleted);
            TrlUtil.SetColumnCaption(dt, "FULLKEYCARD", DB2.DB2Captions.Fullkeycard);
            TrlUtil.SetColumnCaption(dt, "NLEVELS", DB2.DB2Captions.NLevels);
            TrlUtil.SetColumnCaption(dt, "CLUSTERRATIO", DB2.DB2Captions.ClusterRatio);
            TrlUtil.SetColumnCaption(dt, "CLUSTERFACTOR", DB2.DB2Captions.ClusterFactor);
            TrlUtil.SetColumnCaption(dt, "FIRSTKEYCARD", DB2.DB2Captions.Firstkeycard);
            TrlUtil.SetColumnCaption(dt, "FIRST2KEYCARD", DB2.DB2Captions.First2keycard);
            TrlUtil.SetColumnCaption(dt, "FIRST3KEYCARD", DB2.DB2Captions.First3keycard);
            TrlUtil.SetColumnCaption(dt, "FIRST4KEYCARD", DB2.DB2Captions.First4keycard);
            TrlUtil.SetColumnCaption(dt, "AVGLEAFKEYSIZE", DB2.DB2Captions.AvgLeafKeySize);
            TrlUtil.SetColumnCaption(dt, "AVGNLEAFKEYSIZE", DB2.DB2Captions.AvgNLeafKeySize);
            TrlUtil.SetColumnCaption(dt, "PCTFREE", DB2.DB2Captions.PctFree);
            TrlUtil.SetColumnCaption(dt, "AVGLEAFKEYSIZE", DB2.DB2Captions.AvgLeafKeySize);
            TrlUtil.SetColumnCaption(dt, "SEQUENTIAL_PAGES", DB2.DB2Captions.SequentialPages);
            TrlUtil.SetColumnCaption(dt, "DENSITY", DB2.DB2Captions.Density);
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_GAP", DB2.DB2Captions.AverageSequenceGap);
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_FETCH_GAP", DB2.DB2Captions.AverageSequenceFetchGap);
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_PAGES", DB2.DB2Captions.AverageSequencePages);
            TrlUtil.SetColumnCaption(dt, "AVERAGE_SEQUENCE_FETCH_PAGES", DB2.DB2Captions.AverageSequenceFetchPages);
            TrlUtil.SetColumnCaption(dt, "AVERAGE_RANDOM_PAGES", DB2.DB2Captions.AverageRandomPages);
            TrlUtil.SetColumnCaption(dt, "AVERAGE_RANDOM_FETCH_PAGES", DB2.DB2Captions.AverageRandomFetchPages);
            TrlUtil.SetColumnCaption(dt, "STATS_TIME", DB2.DB2Captions.StatisticsTime);
            TrlUtil.SetColumnCaption(dt, "COMPRESSION", DB2.DB2Captions.Compression);
            TrlUtil.SetColumnCaption(dt, "PCTPAGESSAVED", DB2.DB2Captions.PctPagesSaved);
            TrlUtil.SetColumnCaption(dt, "PAGE_FETCH_PAIRS", DB2.DB2Captions.PageFetchPairs);
        }
        #endregion

        #region SQL

        /// <summary>
        /// Initialize SQL for Index Trl object.
        /// </summary>
        public static void Init()
        {
            CommonSql.DescribeIndexColumns.Add(@"select ic.colname, ic.colseq, 
            (case (ic.colorder)
              when 'A' then 'Ascending'
              when 'D' then 'Descending'
              when 'I' then 'Include' end) as colorder,
            (case when t.TYPEID = 16 then
              case when c.SCALE > 0 then
                'DECIMAL(' || SYSIBM.RTRIM(CHAR(c.LENGTH)) || ', ' || SYSIBM.RTRIM(CHAR(c.SCALE)) || ')'
                else 'DECIMAL(' || SYSIBM.RTRIM(CHAR(c.LENGTH)) || ')' end
            when t.TYPEID in (8, 10, 20, 24, 28, 52, 84, 100, 104, 108) then
              c.TYPENAME
            when t.TYPEID = 128 then
              'DATALINK'
            when t.TYPEID = 144 then
              'XML'
            when t.TYPEID in (44, 60, 56, 76, 88, 92, 124) then
              SYSIBM.rtrim(c.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(c.LENGTH)) || CHR(41)
            when t.TYPEID = 1 then
              'REF(' || CHR(34) || SYSIBM.rtrim(c.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
              CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)
            else
               CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.' || CHR(34) || 
               SYSIBM.rtrim(C.TYPENAME) || CHR(34) end) as typename, 
            (case (c.nulls)
              when 'Y' then 'Yes'
              when 'N' then 'No' end) as Nulls, i.tabname, i.tabschema
            from syscat.indexes i, syscat.indexcoluse ic, syscat.columns c, syscat.datatypes t where 
            (i.indschema, i.indname) = (ic.indschema, ic.indname) and (i.tabschema, 
            i.tabname) = (c.tabschema, c.tabname) and c.colname = 
            ic.colname and (t.typeschema, t.typename) = (c.typeschema, c.typename) and 
            i.indname = ? and i.indschema = ?
            order by ic.colseq for fetch only with UR", "DB2", "8.1");

            // The DB2 9.5 column text adds a branch for one more type id. For that id, a column
            // length of 8 gives the type name followed by '(16)', and a length of 16 gives '(34)'.
            // Other lengths produce null.
            CommonSql.DescribeIndexColumns.Add(@"select ic.colname, ic.colseq, 
            (case (ic.colorder)
              when 'A' then 'Ascending'
              when 'D' then 'Descending'
              when 'I' then 'Include' end) as colorder,
            (case when t.TYPEID = 16 then
              case when c.SCALE > 0 then
                'DECIMAL(' || SYSIBM.RTRIM(CHAR(c.LENGTH)) || ', ' || SYSIBM.RTRIM(CHAR(c.SCALE)) || ')'
                else 'DECIMAL(' || SYSIBM.RTRIM(CHAR(c.LENGTH)) || ')' end
            when t.TYPEID in (8, 10, 20, 24, 28, 52, 84, 100, 104, 108) then
              c.TYPENAME
            when t.TYPEID = 128 then
              'DATALINK'
            when t.TYPEID = 144 then
              'XML'
            when t.TYPEID in (44, 60, 56, 76, 88, 92, 124) then
              SYSIBM.rtrim(c.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(c.LENGTH)) || CHR(41)
            when t.TYPEID = 1 then
              'REF(' || CHR(34) || SYSIBM.rtrim(c.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
              CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)
            when t.TYPEID = 4 then
              case when c.length = 8 then SYSIBM.rtrim(c.TYPENAME) || '(16)'
              when c.length = 16 then SYSIBM.rtrim(c.TYPENAME) || '(34)' end
            else
               CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.' || CHR(34) || 
               SYSIBM.rtrim(C.TYPENAME) || CHR(34) end) as typename, 
            (case (c.nulls)
              when 'Y' then 'Yes'
              when 'N' then 'No' end) as Nulls, i.tabname, i.tabschema
            from syscat.indexes i, syscat.indexcoluse ic, syscat.columns c, syscat.datatypes t where 
            (i.indschema, i.indname) = (ic.indschema, ic.indname) and (i.tabschema, 
            i.tabname) = (c.tabschema, c.tabname) and c.colname = 
            ic.colname and (t.typeschema, t.typename) = (c.typeschema, c.typename) and 
            i.indname = ? and i.indschema = ?
            order by ic.colseq for fetch only with UR", "DB2", "9.5");

            // The DB2 9.7 column text adds a scale branch. It sits before the list that also
            // contains 108 because a SQL CASE takes the first true branch. For example, scale 12
            // gives 'TIMESTAMP(12)', while scale 6 keeps the plain type name.
            CommonSql.DescribeIndexColumns.Add(@"select ic.colname, ic.colseq, 
            (case (ic.colorder)
              when 'A' then 'Ascending'
              when 'D' then 'Descending'
              when 'I' then 'Include' end) as colorder,
            (case when t.TYPEID = 16 then
              case when c.SCALE > 0 then
                'DECIMAL(' || SYSIBM.RTRIM(CHAR(c.LENGTH)) || ', ' || SYSIBM.RTRIM(CHAR(c.SCALE)) || ')'
                else 'DECIMAL(' || SYSIBM.RTRIM(CHAR(c.LENGTH)) || ')' end
            when t.TYPEID = 108 then 
                case when (c.SCALE <> 6) then 
                    'TIMESTAMP(' || SYSIBM.rtrim(CHAR(c.SCALE)) || ')' else c.TYPENAME 
                    end
            when t.TYPEID in (8, 10, 20, 24, 28, 52, 84, 100, 104, 108) then
              c.TYPENAME
            when t.TYPEID = 128 then
              'DATALINK'
            when t.TYPEID = 144 then
              'XML'
            when t.TYPEID in (44, 60, 56, 76, 88, 92, 124) then
              SYSIBM.rtrim(c.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(c.LENGTH)) || CHR(41)
            when t.TYPEID = 1 then
              'REF(' || CHR(34) || SYSIBM.rtrim(c.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
              CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)
            when t.TYPEID = 4 then
              case when c.length = 8 then SYSIBM.rtrim(c.TYPENAME) || '(16)'
              when c.length = 16 then SYSIBM.rtrim(c.TYPENAME) || '(34)' end
            else
               CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.' || CHR(34) || 
               SYSIBM.rtrim(C.TYPENAME) || CHR(34) end) as typename, 
            (case (c.nulls)
              when 'Y' then 'Yes'
              when 'N' then 'No' end) as Nulls, i.tabname, i.tabschema
            from syscat.indexes i, syscat.indexcoluse ic, syscat.columns c, syscat.datatypes t where 
            (i.indschema, i.indname) = (ic.indschema, ic.indname) and (i.tabschema, 
            i.tabname) = (c.tabschema, c.tabname) and c.colname = 
            ic.colname and (t.typeschema, t.typename) = (c.typeschema, c.typename) and 
            i.indname = ? and i.indschema = ?
            order by ic.colseq for fetch only with UR", "DB2", "9.7");


            // The DB2 10.5 column text adds order code R (Random) and the VIRTUAL and TEXT
            // columns. It also switches to an inner join for the key columns and left joins for
            // columns and types, so a key part with no matching catalog column still returns a
            // row, with null type data.
            CommonSql.DescribeIndexColumns.Add(@"select ic.colname, ic.colseq, 
            (case (ic.colorder)
              when 'A' then 'Ascending'
              when 'D' then 'Descending'
              when 'R' then 'Random'
              when 'I' then 'Include' end) as colorder,
            (case when t.TYPEID = 16 then
              case when c.SCALE > 0 then
                'DECIMAL(' || SYSIBM.RTRIM(CHAR(c.LENGTH)) || ', ' || SYSIBM.RTRIM(CHAR(c.SCALE)) || ')'
                else 'DECIMAL(' || SYSIBM.RTRIM(CHAR(c.LENGTH)) || ')' end
            when t.TYPEID = 108 then 
                case when (c.SCALE <> 6) then 
                    'TIMESTAMP(' || SYSIBM.rtrim(CHAR(c.SCALE)) || ')' else c.TYPENAME 
                    end
            when t.TYPEID in (8, 10, 20, 24, 28, 52, 84, 100, 104, 108) then
              c.TYPENAME
            when t.TYPEID = 128 then
              'DATALINK'
            when t.TYPEID = 144 then
              'XML'
            when t.TYPEID in (44, 60, 56, 76, 88, 92, 124) then
              SYSIBM.rtrim(c.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(c.LENGTH)) || CHR(41)
            when t.TYPEID = 1 then
              'REF(' || CHR(34) || SYSIBM.rtrim(c.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
              CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)
            when t.TYPEID = 4 then
              case when c.length = 8 then SYSIBM.rtrim(c.TYPENAME) || '(16)'
              when c.length = 16 then SYSIBM.rtrim(c.TYPENAME) || '(34)' end
            else
               CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.' || CHR(34) || 
               SYSIBM.rtrim(C.TYPENAME) || CHR(34) end) as typename, 
            (case (c.nulls)
              when 'Y' then 'Yes'
              when 'N' then 'No' end) as Nulls, i.tabname, i.tabschema, ic.virtual,  ic.text 

            from syscat.indexes i
            INNER JOIN syscat.indexcoluse ic ON 
                (i.indschema, i.indname) = (ic.indschema, ic.indname) 
            LEFT JOIN syscat.columns c ON 
                (i.tabschema, i.tabname) = (c.tabschema, c.tabname) and c.colname = ic.colname
            LEFT JOIN syscat.datatypes t ON 
                (t.typeschema, t.typename) = (c.typeschema, c.typename) and c.colname = ic.colname
            where 
                i.indname = ? and i.indschema = ?
            order by ic.colseq for fetch only with UR", "DB2", "10.5");
            {
                // DESCRIBE INDEX PROPERTIES SQL
                sqlIndexProperties = new Sql(typeof(IndexTrl), "ShowIndexProperties",
                  "Show Index Properties", @"
          select IndName, IndSchema, i.Definer, 
                 i.TabName, i.TabSchema, t.TbSpace,
                 IndexType, 
                 User_Defined,
                 System_Required,
                 UniqueRule, 
                 Made_Unique, 
	               Reverse_Scans,
                 case when b.Type = 'N' then 'Y' else 'N' end as SpecificationOnly,
                 i.Create_Time, 
	               i.Stats_Time, 
	               i.Remarks 
          from Syscat.Indexes i, Syscat.Tables b, Syscat.Tablespaces t
           where IndName = ? and IndSchema = ? 
             and i.TbSpaceID = t.TbSpaceID
             and (i.TabSchema, i.TabName) = (b.TabSchema, b.TabName) 
            for fetch only with UR", "DB2", "8.1");

                // The DB2 9.7 properties text adds Compression and LastUsed. It left-joins
                // tablespaces, so an index whose TbSpaceID matches no tablespace still returns its
                // row with a null TBSPACE. The 8.1 text's comma join would drop that row.
                sqlIndexProperties.Add(@"
        select IndName, IndSchema, i.Definer, 
               i.TabName, i.TabSchema, 
               ts.TbSpace,
               IndexType, 
               User_Defined,
               System_Required,
               UniqueRule, 
               Made_Unique, 
	           Reverse_Scans,
               case when b.Type = 'N' then 'Y' else 'N' end as SpecificationOnly,
               i.Compression,              
               i.Create_Time, 
	           i.Stats_Time,
               i.LastUsed,
	           i.Remarks 
        from syscat.Indexes i
            inner join syscat.Tables b
                on (i.TabSchema, i.TabName) = (b.TabSchema, b.TabName) 
            left outer join syscat.Tablespaces ts
                on i.TbSpaceID = ts.TbSpaceID 
         where IndName = ? and IndSchema = ?                       
         for fetch only with UR", "DB2", "9.7");

                // The DB2 10.0 properties text adds PeriodPolicy, which the properties handler
                // shows as Yes or No.
                sqlIndexProperties.Add(@"
        select IndName, IndSchema, i.Definer, 
               i.TabName, i.TabSchema, 
               ts.TbSpace,
               IndexType, 
               User_Defined,
               System_Required,
               UniqueRule, 
               Made_Unique, 
	           Reverse_Scans,
               case when b.Type = 'N' then 'Y' else 'N' end as SpecificationOnly,
               i.Compression,              
               i.Create_Time, 
	           i.Stats_Time,
               i.LastUsed,
               i.PeriodPolicy, 
	           i.Remarks               
        from syscat.Indexes i
            inner join syscat.Tables b 
                on (i.TabSchema, i.TabName) = (b.TabSchema, b.TabName) 
            left outer join syscat.Tablespaces ts
                on i.TbSpaceID = ts.TbSpaceID 
        where IndName = ? and IndSchema = ?            
        for fetch only with UR", "DB2", "10.0");

                // The DB2 10.5 properties text adds nullkeys, which the handler captions only when
                // the column is present.
                sqlIndexProperties.Add(@"
        select IndName, IndSchema, i.Definer, 
               i.TabName, i.TabSchema, 
               ts.TbSpace,
               IndexType, 
               User_Defined,
               System_Required,
               UniqueRule, 
               Made_Unique, 
	           Reverse_Scans,
               case when b.Type = 'N' then 'Y' else 'N' end as SpecificationOnly,
               i.Compression,              
               i.Create_Time, 
	           i.Stats_Time,
               i.nullkeys, 
               i.LastUsed,
               i.PeriodPolicy, 
	           i.Remarks 
         from syscat.Indexes i
            inner join syscat.Tables b
                on (i.TabSchema, i.TabName) = (b.TabSchema, b.TabName) 
            left outer join syscat.Tablespaces ts
                on i.TbSpaceID = ts.TbSpaceID 
          where IndName = ? and IndSchema = ?            
          for fetch only with UR", "DB2", "10.5");
            }
            {
                // DESCRIBE INDEX STATISTICS SQL
                sqlIndexStatistics = new Sql(typeof(IndexTrl), "ShowIndexStatistics",
                  "Show Index Statistics", "select IndName, " +
                    " IndSchema, Definer, TabName, TabSchema, TbSpaceID, IndexType, Colnames, UniqueRule " +
                    ", Made_Unique, ColCount, Unique_ColCount, Create_Time, Stats_Time, Remarks " +
                    ", EntryType, PctFree, NLeaf, NLevels, FirstKeyCard, First2KeyCard, First3KeyCard, First4KeyCard " +
                    ", FullKeyCard, ClusterRatio, ClusterFactor, Sequential_Pages " +
                    ", User_Defined, System_Required, Page_Fetch_Pairs, MinPctUsed, Reverse_Scans " +
                    ", Internal_Format, IESChema, IEName, Index_ObjectID, NumRIDs, NumRIDs_Deleted, Num_Empty_Leafs " +
                    ", Average_Random_Fetch_Pages, Average_Random_Pages, Average_Sequence_Gap " +
                    ", Average_Sequence_Fetch_Gap, Average_Sequence_Pages, Average_Sequence_Fetch_Pages " +
                    "from syscat.Indexes where IndName = ? and IndSchema = ? for fetch only with UR", "DB2", "8.1");

                // The DB2 9.7 statistics text keeps the name and schema but drops the definer,
                // table, type and uniqueness columns of the 8.1 text. It adds density, partition
                // cluster figures, key sizes, pages saved, INDCARD, PAGESPLIT and LASTUSED.
                sqlIndexStatistics.Add(@"SELECT 
        IndName, IndSchema,
        PCTFREE,NLEAF, NLEVELS, FIRSTKEYCARD, FIRST2KEYCARD, FIRST3KEYCARD, FIRST4KEYCARD, FULLKEYCARD,
        CLUSTERRATIO, CLUSTERFACTOR, SEQUENTIAL_PAGES,
        DENSITY, CREATE_TIME, STATS_TIME, PAGE_FETCH_PAIRS, MINPCTUSED, NUMRIDS, NUMRIDS_DELETED, NUM_EMPTY_LEAFS,
        AVERAGE_RANDOM_FETCH_PAGES, AVERAGE_RANDOM_PAGES,
        AVERAGE_SEQUENCE_GAP ,AVERAGE_SEQUENCE_FETCH_GAP, AVERAGE_SEQUENCE_PAGES, AVERAGE_SEQUENCE_FETCH_PAGES,
        LEVEL2PCTFREE, PAGESPLIT, 
        AVGPARTITION_CLUSTERRATIO, AVGPARTITION_CLUSTERFACTOR, AVGPARTITION_PAGE_FETCH_PAIRS,
        PCTPAGESSAVED, DATAPARTITION_CLUSTERFACTOR, INDCARD,
        AVGLEAFKEYSIZE ,AVGNLEAFKEYSIZE, 
        COLLECTSTATISTCS, LASTUSED     
       FROM SYSCAT.INDEXES 
        WHERE INDNAME = ? AND INDSCHEMA = ? 
        FOR FETCH ONLY WITH UR", "DB2", "9.7");

            } // END DESCRIBE INDEX STATISTICS SQL

            {
                // DESCRIBE INDEX PARTITION STATISTICS SQL
                sqlIndexPartStatistics = new Sql(typeof(IndexTrl), "IndexPartStatistics",
                  "Show Index Part Statistics", @"SELECT 
        INDPARTITIONTBSPACEID, INDPARTITIONOBJECTID, DATAPARTITIONID, 
        INDCARD, NLEAF, NUM_EMPTY_LEAFS, NUMRIDS, NUMRIDS_DELETED, 
        FULLKEYCARD, FIRSTKEYCARD, FIRST2KEYCARD, FIRST3KEYCARD, FIRST4KEYCARD, 
        NLEVELS, CLUSTERRATIO, CLUSTERFACTOR, 
        AVGLEAFKEYSIZE, AVGNLEAFKEYSIZE, 
        PCTFREE, PAGE_FETCH_PAIRS, SEQUENTIAL_PAGES, DENSITY, 
        AVERAGE_SEQUENCE_GAP, AVERAGE_SEQUENCE_FETCH_GAP, AVERAGE_SEQUENCE_PAGES, AVERAGE_SEQUENCE_FETCH_PAGES, 
        AVERAGE_RANDOM_PAGES, AVERAGE_RANDOM_FETCH_PAGES, 
        STATS_TIME, COMPRESSION, PCTPAGESSAVED 
        FROM SYSCAT.INDEXPARTITIONS
        WHERE INDNAME = ? AND INDSCHEMA = ?
        FOR FETCH ONLY WITH UR", "DB2", "9.7");

            } // END DESCRIBE INDEX PARTITION STATISTICS SQL

            {
                // DESCRIBE INDEX GRANTS SQL
                sqlIndexGrants = new Sql(typeof(IndexTrl), "ShowIndexAuth", "Show Index Auth",
                  "select Grantee, " +
                    "GranteeType as Type,  " +
                    "ControlAuth as Control, " +
                    "Grantor from syscat.IndexAuth where IndName = ? and IndSchema = ? for fetch only with UR", "DB2", "8.1");
            } // END DESCRIBE INDEX GRANTS SQL


            {
                // DESCRIBE INDEX PROPERTIES (zOS)
                sqlIndexProperties.Add(@"select SYSIBM.RTRIM(i.name) as name, SYSIBM.RTRIM(i.creator) as creator, SYSIBM.RTRIM(i.tbname) as tbname, 
SYSIBM.RTRIM(i.tbcreator) as tbcreator, i.uniquerule, char(i.colcount) as COLCOUNT, i.clustering,  
i.clustered, char(i.dbid) as DBID, char(i.obid) as OBID, char(i.isobid) as ISOBID,  
SYSIBM.RTRIM(i.dbname) as dbname, 
SYSIBM.RTRIM(i.indexspace) as indexspace,  
sysibm.max(ip.partition) as PARTITIONS, 
i.bpool, i.pgsize, i.eraserule, i.closerule, i.indextype, i.ibmreqd, SYSIBM.RTRIM(i.createdby) as createdby, 
i.iofactor, i.prefetchfactor,  
i.piecesize, i.copy,  

i.copylrsn, i.padded, i.version, i.oldest_version, i.current_version, i.relcreated, 
i.createdts, i.alteredts, i.statstime, i.remarks 
from sysibm.sysindexes i, sysibm.sysindexpart ip 
where 
 i.creator = ip.ixcreator AND i.name = ip.ixname 
 and i.name = ? and i.creator = ? 
group by 
 i.name, i.creator, i.tbname, i.tbcreator, 
 i.uniquerule, i.colcount, i.clustering,  
 i.clustered, i.dbid, i.obid, i.isobid,  
 i.dbname, 
 i.indexspace,  
 i.bpool, i.pgsize, i.eraserule, i.closerule, i.indextype, i.ibmreqd, i.createdby, 
 i.iofactor, i.prefetchfactor,  
 i.piecesize, i.copy,  
 i.copylrsn, i.padded, i.version, i.oldest_version, i.current_version, i.relcreated, 
 i.createdts, i.alteredts, i.statstime, i.remarks 
 for fetch only with UR
", "DB2ZOS", "8.1");

                // The z/OS 9.1 properties text adds i.compress. Joining SYSINDEXPART produces one
                // row per partition, and the GROUP BY with MAX(ip.partition) collapses them into
                // one row per index. For example, partitions 1 to 4 give PARTITIONS 4. Every
                // non-aggregate column must also be listed in GROUP BY. Because the join is inner,
                // an index with no SYSINDEXPART rows returns no row.
                sqlIndexProperties.Add(@"select SYSIBM.RTRIM(i.name) as name, SYSIBM.RTRIM(i.creator) as creator, SYSIBM.RTRIM(i.tbname) as tbname, 
SYSIBM.RTRIM(i.tbcreator) as tbcreator, i.uniquerule, char(i.colcount) as COLCOUNT, i.clustering,  
i.clustered, char(i.dbid) as DBID, char(i.obid) as OBID, char(i.isobid) as ISOBID,  
SYSIBM.RTRIM(i.dbname) as dbname, 
SYSIBM.RTRIM(i.indexspace) as indexspace,  
sysibm.max(ip.partition) as PARTITIONS, 
i.bpool, i.pgsize, i.eraserule, i.closerule, i.indextype, i.compress, i.ibmreqd, SYSIBM.RTRIM(i.createdby) as createdby, 
i.iofactor, i.prefetchfactor,  
i.piecesize, i.copy,  

i.copylrsn, i.padded, i.version, i.oldest_version, i.current_version, i.relcreated, 
i.createdts, i.alteredts, i.statstime, i.remarks 
from sysibm.sysindexes i, sysibm.sysindexpart ip 
where 
 i.creator = ip.ixcreator AND i.name = ip.ixname 
 and i.name = ? and i.creator = ? 
group by 
 i.name, i.creator, i.tbname, i.tbcreator, 
 i.uniquerule, i.colcount, i.clustering,  
 i.clustered, i.dbid, i.obid, i.isobid,  
 i.dbname, 
 i.indexspace,  
 i.bpool, i.pgsize, i.eraserule, i.closerule, i.indextype, i.compress, i.ibmreqd, i.createdby, 
 i.iofactor, i.prefetchfactor,  
 i.piecesize, i.copy,  
 i.copylrsn, i.padded, i.version, i.oldest_version, i.current_version, i.relcreated, 
 i.createdts, i.alteredts, i.statstime, i.remarks 
 for fetch only with UR
", "DB2ZOS", "9.1");

                // The z/OS 10.0 properties text adds sparse and a computed bt_wo_overlaps. The
                // value is 'Y' only when ibmreqd is 'O' and exactly two of the index's SYSKEYS
                // rows have PERIOD 'B' or 'C'. For example, 'O' with both period keys gives 'Y',
                // and 'O' with one gives 'N'. Both new columns also have to appear in GROUP BY.
                sqlIndexProperties.Add(@"
select
   SYSIBM.RTRIM(i.name) as name, SYSIBM.RTRIM(i.creator) as creator, SYSIBM.RTRIM(i.tbname) as tbname, SYSIBM.RTRIM(i.tbcreator) as tbcreator,
   i.uniquerule, char(i.colcount) as COLCOUNT, i.clustering,
   i.clustered, char(i.dbid) as DBID, char(i.obid) as OBID, char(i.isobid) as ISOBID,
   SYSIBM.RTRIM(i.dbname) as dbname,
   SYSIBM.RTRIM(i.indexspace) as indexspace,
   sysibm.max(ip.partition) as PARTITIONS,
   i.bpool, i.pgsize, i.eraserule, i.closerule, i.indextype, i.compress,
   case
    when i.ibmreqd = 'O' 
     and (select count(*) from SYSIBM.SYSKEYS
           where IXCREATOR = i.creator and IXNAME = i.name
             and (PERIOD = 'B' or PERIOD = 'C')) = 2 
    then 'Y'
    else 'N'
   end as bt_wo_overlaps,
   i.ibmreqd, SYSIBM.RTRIM(i.createdby) as createdby,
   i.iofactor, i.prefetchfactor,
   i.piecesize, i.copy,
   i.copylrsn, i.padded, i.version, i.oldest_version, i.current_version,
   i.relcreated,
   i.createdts, i.alteredts, i.statstime, i.remarks, i.sparse
 from sysibm.sysindexes i, sysibm.sysindexpart ip
 where
   i.creator = ip.ixcreator AND i.name = ip.ixname
   and i.name = ? and i.creator = ?
 group by
   i.name, i.creator, i.tbname, i.tbcreator,
   i.uniquerule, i.colcount, i.clustering,
   i.clustered, i.dbid, i.obid, i.isobid,
   i.dbname,
   i.indexspace,
   i.bpool, i.pgsize, i.eraserule, i.closerule, i.indextype, i.compress,
   i.ibmreqd, i.createdby, i.iofactor, i.prefetchfactor, i.piecesize, i.copy,
   i.copylrsn, i.padded, i.version, i.oldest_version, i.current_version, i.relcreated,
   i.createdts, i.alteredts, i.statstime, i.remarks, i.sparse
 for fetch only with UR
", "DB2ZOS", "10.0");

            } // END DESCRIBE INDEX PROPERTIES (zOS)
            {
                // DESCRIBE INDEX COLUMNS (zOS)
                CommonSql.DescribeIndexColumns.Add(@"
select SYSIBM.RTRIM(ik.colname) as colname, ik.colseq, 
  case c.coltype
    when 'CHAR    ' then 'CHAR(' || SYSIBM.rtrim(char(c.length)) || ')' 
    when 'VARCHAR ' then 'VARCHAR(' || SYSIBM.rtrim(char(c.length)) || ')' 
    when 'LONGVAR ' then 'LONG VARCHAR' 
    when 'DECIMAL ' then 'DECIMAL(' || SYSIBM.rtrim(char(c.length)) || ', ' || SYSIBM.rtrim(char(c.scale)) || ')' 
    when 'GRAPHIC ' then 'GRAPHIC(' || SYSIBM.rtrim(char(c.length)) || ')' 
    when 'VARG    ' then 'VARGRAPHIC(' || SYSIBM.rtrim(char(c.length)) || ')' 
    when 'LONGVARG' then 'LONG VARGRAPHIC' 
    when 'TIMESTMP' then 'TIMESTAMP' 
    when 'DISTINCT' then '""' || SYSIBM.rtrim(c.TYPESCHEMA) || '"".""' || SYSIBM.rtrim(c.TYPENAME) || '""' 
    when 'FLOAT   ' then
      case c.length when 4 then 'REAL' when 8 then 'DOUBLE' end   
    
    else c.coltype 
  end as coltype,
  c.nulls, 
  case (ik.ordering) 
    when 'A' then 'Ascending'
    when 'D' then 'Descending'
   when 'R' then 'Random' end as ordering 
from sysibm.sysindexes i, sysibm.syscolumns c, sysibm.syskeys ik 
where 
  i.name = ik.ixname and i.creator = ik.ixcreator 
  and i.tbname = c.tbname and i.tbcreator = c.tbcreator 
  and c.name = ik.colname 
  and i.name = ? and i.creator = ? 
order by ik.colseq for fetch only with UR", "DB2ZOS", "8.1");

                // The z/OS 9.1 column text covers both kinds of key. SYSKEYS rows are used when
                // ix_extension_type is not 'S', and SYSKEYTARGETS rows when it is 'S'. COALESCE
                // picks whichever side joined. Targets with colno 0 get key_expression and no
                // SYSCOLUMNS match, so their type fields fall back to the target's own. A blank
                // ordering shows ' ' for those targets and 'Included' otherwise. The type literals
                // are padded to eight characters, as 'LONGVARG' is, so 'VARCHAR ' with length 40
                // gives 'VARCHAR(40)'.
                CommonSql.DescribeIndexColumns.Add(@"
SELECT
  colname,
  key_expression,
  colseq,
  case c.coltype
    when 'CHAR    ' then 'CHAR(' || SYSIBM.rtrim(char(c.length)) || ')' 
    when 'VARCHAR ' then 'VARCHAR(' || SYSIBM.rtrim(char(c.length)) || ')' 
    when 'LONGVAR ' then 'LONG VARCHAR' 
    when 'DECIMAL ' then 'DECIMAL(' || SYSIBM.rtrim(char(c.length)) || ', ' || SYSIBM.rtrim(char(c.scale)) || ')' 
    when 'GRAPHIC ' then 'GRAPHIC(' || SYSIBM.rtrim(char(c.length)) || ')' 
    when 'VARG    ' then 'VARGRAPHIC(' || SYSIBM.rtrim(char(c.length)) || ')' 
    when 'LONGVARG' then 'LONG VARGRAPHIC' 
    when 'TIMESTMP' then 'TIMESTAMP' 
    when 'DISTINCT' then '""' || SYSIBM.rtrim(c.TYPESCHEMA) || '"".""' || SYSIBM.rtrim(c.TYPENAME) || '""' 
    when 'FLOAT   ' then
      case c.length when 4 then 'REAL' when 8 then 'DOUBLE' end      

    when 'BINARY  ' then 'BINARY(' || SYSIBM.rtrim(char(c.length)) || ')' 
    when 'VARBIN  ' then 'VARBINARY(' || SYSIBM.rtrim(char(c.length)) || ')' 
    when 'DECFLOAT' then
      case c.length when 8 then 'DECFLOAT(16)'  when 16 then 'DECFLOAT(34)' end    

    else c.coltype 
  end as coltype,
  
  nulls,
  ordering

FROM
(
    SELECT 

      SYSIBM.RTRIM(COALESCE(k.colname,c.name)) as colname,   
      CASE WHEN kt.colno = 0 THEN kt.derived_from ELSE NULL END AS key_expression,

       SYSIBM.COALESCE(k.colseq, kt.keyseq) as colseq,
       
       COALESCE(c.coltype, kt.typename) as coltype,
       COALESCE(c.typename, kt.typename) as typename,
       COALESCE(c.typeschema, kt.typeschema) as typeschema,
       COALESCE(c.length, kt.length) as length,
       COALESCE(c.scale, kt.scale) as scale,
       
       COALESCE(c.nulls, kt.nulls) as nulls,
       
      case (SYSIBM.COALESCE(k.ordering, kt.ordering)) 
        when 'A' then 'Ascending'
        when 'D' then 'Descending'
        when 'R' then 'Random'
        when ' ' then CASE WHEN kt.colno = 0 THEN ' ' ELSE 'Included' END
      end as ordering 
         
      FROM sysibm.sysindexes i 
      INNER JOIN sysibm.systables t
        ON  t.creator = i.tbcreator
        AND t.name = i.tbname
      LEFT OUTER JOIN sysibm.syskeys k
        ON  k.ixcreator = i.creator
        AND k.ixname = i.name
        AND i.ix_extension_type <> 'S'
      LEFT OUTER JOIN sysibm.syskeytargets kt
        ON  kt.ixschema = i.creator
        AND kt.ixname = i.name
        AND i.ix_extension_type = 'S'
      LEFT OUTER JOIN sysibm.syscolumns c
        ON  c.tbcreator = t.creator
        AND c.tbname = t.name
        AND c.colno = SYSIBM.COALESCE(k.colno, kt.colno)

      WHERE i.name = ? and i.creator = ? 
      ORDER BY SYSIBM.COALESCE(k.colseq, kt.keyseq)
  ) c
  FOR READ ONLY WITH UR", "DB2ZOS", "9.1");

            } // END DESCRIBE INDEX COLUMNS (zOS)

            {
                // DESCRIBE INDEX STORAGE SQL (z/OS)
                sqlIndexStorage = new Sql(typeof(IndexTrl), "ShowIndexStorage",
                  "Show Index Storage", @"SELECT ip.PARTITION, ip.IXNAME, SYSIBM.RTRIM(ip.IXCREATOR) as IXCREATOR, 
                  ip.PQTY, ip.SQTY, ip.STORTYPE, 
                  SYSIBM.RTRIM(ip.STORNAME) as STORNAME, SYSIBM.RTRIM(ip.VCATNAME) as VCATNAME, 
                  ip.IBMREQD, HEX(ip.LIMITKEY) AS LIMITKEY, ip.FREEPAGE, 
                  ip.PCTFREE, 
                  ip.INDEXTYPE, ip.GBPCACHE,
                  ip.IPREFIX, ip.ALTEREDTS,  
                  ip.OLDEST_VERSION, 
                  ip.CREATEDTS 
                  FROM 
                   SYSIBM.SYSINDEXPART ip
                  where ip.ixname = ? and ip.ixcreator = ?
                  order by ip.partition asc for fetch only with UR",
                  "DB2ZOS", "8.1");
            }


            {
                // DESCRIBE INDEX STORAGE SQL (LUW)
                sqlIndexStorage.Add(
                  "select * from syscat.indexes where INDNAME = ? AND INDSCHEMA = ? for fetch only with UR",
                  "DB2", "9.7");
            } // END DESCRIBE INDEX STORAGE SQL

            #region V8 ZOS queries

            {
                // DESCRIBE INDEX STATISTICS SQL (z/OS V8)
                sqlIndexStatistics.Add(@"SELECT 
                  SYSIBM.RTRIM(NAME) as NAME , SYSIBM.RTRIM(CREATOR) as CREATOR, 
                  FIRSTKEYCARDF,  FULLKEYCARDF, 
                  NLEAF,  NLEVELS, CLUSTERED,  
                  CLUSTERRATIO, SPACEF, 
                  AVGKEYLEN, STATSTIME
                  FROM 
                   SYSIBM.SYSINDEXES 
                  WHERE NAME = ? AND CREATOR = ?
                  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

                // DESCRIBE INDEX PARTITION STATISTICS SQL (z/OS V8)
                sqlIndexPartStatistics.Add(@"SELECT 
                 PARTITION,  
                 CARDF, FAROFFPOSF, NEAROFFPOSF, 
                 LEAFDIST, SPACEF, SECQTYI,
                 DSNUM, EXTENTS, 
                 PSEUDO_DEL_ENTRIES, LEAFNEAR, 
                 LEAFFAR, AVGKEYLEN,
                 STATSTIME
                 FROM 
                   SYSIBM.SYSINDEXPART  
                 WHERE IXNAME = ? AND IXCREATOR = ?
                 ORDER BY PARTITION
                 FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
            }
            #endregion
        }


        #endregion

        #region EncapsulateData
        /// <summary>
        /// Overrides the base hook so that data held for this node is wrapped in an
        /// AccessObjectCache bound to this IndexTrl.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        #endregion

        #region ITrlDescriptionSite Members

        /// <summary>
        /// Returns name and description of the Index.
        /// </summary>
        public override string Description
        {
            get
            {
                // The label is recomputed from Location on every read, so it always follows the
                // node's current URI.
                TrlParser u = new TrlParser(Location);
                // Schema comes first, then the index name, in the 'Index {0}.{1}' pattern. For
                // example, schema HR and index IX1 give 'Index HR.IX1' before any localization
                // Global.GetString applies. Every child factory receives this string as its
                // description.
                return Global.GetString("Index {0}.{1}", new object[] { u.Schema, u.DatabaseObject });
            }
            // Assignments have no effect, because the getter derives the value from Location.
            set
            {
            }
        }

        #endregion

        #region ITrlSystemObject Members

        /// <summary>
        /// Gets or sets value whether Index is system.
        /// </summary>
        public override bool SystemObject
        {
            // On the first read, the getter decides the flag and stores it through the setter,
            // which also sets m_systemObjectSet. Later reads skip straight to base.SystemObject.
            get
            {
                // The check runs only while nothing has set the flag yet, through this getter, the
                // setter or the clone constructor.
                if (!m_systemObjectSet)
                {
                    // A schema listed in SchemaTrl.SystemSchemas marks the index as system without
                    // running any query.
                    if (Quest.Toad.DB2.Trl.Schema.SchemaTrl.SystemSchemas.Contains(Parser.Schema))
                        SystemObject = true;
                    else
                    {
                        // Only "DB2" connections look at catalog data. Every other connection type
                        // is treated as not system.
                        switch (Connection.Type)
                        {
                            case "DB2":
                                {
                                    ShowListTrl trl;
                                    // Builds a separate properties node at the usual child URI
                                    // instead of reusing a child from the tree, so this query runs
                                    // on its own.
                                    trl = (ShowListTrl)IndexTrl.CreateIndexPropertiesTrl(Location + "/PROPERTIES", Connection, Description);
                                    // Background processing is turned off before FastTable is
                                    // read, so the decision below is made from the table that read
                                    // returns.
                                    trl.BackgroundProcessing = false;
                                    FastTable dt = trl.FastTable;
                                    // The first row's SYSTEM_REQUIRED decides the flag: any text
                                    // other than "0" counts as system, so "1" gives true and "0"
                                    // gives false. No rows, or no such column, as in the z/OS
                                    // properties shape, gives false.
                                    if (dt.Rows.Count > 0 && dt.Columns.Contains("SYSTEM_REQUIRED"))
                                        SystemObject = ((FastRow)dt.Rows[0])["SYSTEM_REQUIRED"].ToString() != "0";
                                    else
                                        SystemObject = false;
                                }
                                break;
                            default:
                                {
                                    SystemObject = false;
                                }
                                break;
                        }
                    }
                }
                // By this point the setter has run on the first call, so the stored base value is
                // returned.
                return base.SystemObject;
            }
            set
            {
                // Stores the value in the base class and marks it as known, which stops the getter
                // from querying again.
                base.SystemObject = value;
                m_systemObjectSet = true;
            }
        }

        #endregion

        #region ITrlDrop Members

        /// <summary>
        /// Builds the DROP statement from this node's URI. Options of type IndexDropOption with
        /// Restrict set produce DROP INDEX EXTENSION ... RESTRICT. Any other options, including the
        /// null that DropOptions returns for "DB2ZOS", produce a plain DROP INDEX.
        /// </summary>
        public string GetDropSql(object options)
        {
            // Schema and name come from Location and are trimmed before DoubleQuote, so a padded
            // schema such as 'HR ' is quoted as HR.
            TrlParser p = new TrlParser(Location);

            // A type test is used instead of a cast, so null or unrelated option objects fall
            // through to the plain statement.
            if (options is IndexDropOption)
			{
                IndexDropOption opt = (IndexDropOption)options;
                if(opt.Restrict)
				{
                    // The extension form keeps the same schema.name pair and appends RESTRICT
                    // before the configured statement terminator.
                    return "DROP INDEX EXTENSION " + DB2TrlParser.DoubleQuote(p.Schema.Trim()) + "." + DB2TrlParser.DoubleQuote(p.DatabaseObject.Trim()) + " RESTRICT" + DB2Settings.Instance.StatementTerminator;				
				}	
			}

			// The default drop statement appends DB2Settings' statement terminator directly after
			// the quoted name.
			return "DROP INDEX " + DB2TrlParser.DoubleQuote(p.Schema.Trim()) + "." + DB2TrlParser.DoubleQuote(p.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
		}

        #endregion

        #region ITrlRename Members

        /// <summary>
        /// Builds RENAME INDEX with the quoted, trimmed current schema and name. The new name is
        /// appended exactly as it is passed in, followed by the statement terminator.
        /// </summary>
        public string GetRenameSQL(string newName)
        {
            TrlParser p = new TrlParser(Location);
            return "RENAME INDEX " + DB2TrlParser.DoubleQuote(p.Schema.Trim()) + "." + DB2TrlParser.DoubleQuote(p.DatabaseObject.Trim()) + " TO " + newName + DB2Settings.Instance.StatementTerminator;
        }

        /// <summary>
        /// Returns a new node for the renamed index. It keeps this node's URI parts and connection
        /// and swaps only the object name.
        /// </summary>
        public ITrl GetRenamedTrl(string newName)
        {
            TrlParser p = new TrlParser(this);
            // The new name is passed through TrlUtil.RealObjectName before it goes into the URI,
            // so the URI holds the processed form rather than the raw input.
            p.DatabaseObject = TrlUtil.RealObjectName(newName);
            // The new node starts with m_systemObjectSet false and works the flag out again on
            // first use.
            return new IndexTrl(p.ToString(), Connection);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Constructor used only by Clone. It sets the cached-flag marker, then assigns
        /// SystemObject. That setter sets m_systemObjectSet to true in every case, so the clone
        /// always has the flag stored.
        /// </summary>
        private IndexTrl(string trl, IConnection conn, bool systemObjectSet, bool systemObject) : this(trl,conn)
        {
            m_systemObjectSet = systemObjectSet;
            SystemObject = systemObject;
        }
        
        public object Clone()
        {
            // Reading this.SystemObject works the flag out first if it was not yet known, so the
            // clone never has to repeat the catalog query.
            return new IndexTrl(this.Location, this.Connection, this.m_systemObjectSet, this.SystemObject);
        }

        #endregion

        public TrlCollection GetDependUses()
        {
            // Creates a dependency node at the same child URI that CreateTlrCollection uses and
            // delegates to it. No node from the tree is reused.
            IndexDependencyTrl indTrl = new IndexDependencyTrl(Location + "/DEPENDENCY", Connection);
            return indTrl.GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            // Same pattern as GetDependUses: a fresh dependency node answers the used-by question.
            IndexDependencyTrl indTrl = new IndexDependencyTrl(Location + "/DEPENDENCY", Connection);
            return indTrl.GetDependUsedBy();
        }

        #region ITrlDropOption Members

        public object DropOptions
        {
            get
            {
                // "DB2ZOS" gets null options, so GetDropSql produces only the plain DROP INDEX.
                // Other connections get a new IndexDropOption on every read, so callers never
                // share one option object.
                if (Connection.Type == "DB2ZOS")
                    return null;
                else
                    return new IndexDropOption();
            }
        }

        #endregion
        public object GenerateSqlDropOptions
        {
            get
            {
               // Returns the same options as DropOptions, so generated drop SQL and interactive
               // drops follow the same connection-type rule.
               return this.DropOptions;
            }
        }
    }
}
