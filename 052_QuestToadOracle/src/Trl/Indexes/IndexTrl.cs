using Quest.Toad.Compare;
using System;
using System.Collections;
using System.Data;
using System.Text;

using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.RecycleBin;
using Quest.Toad.Oracle.Trl.DDLScript;

namespace Quest.Toad.Oracle.Trl.Indexes
{
    /// <summary>
    /// Trl for Indexs
    /// </summary>
    public sealed class IndexTrl : ObjectTrl, ITrlDrop, ITrlComment, ICloneable, ITrlColumnList, ITrlRename, ITrlSource
    {
        //Sql Commands
        static private readonly Sql indexInfo = new Sql(typeof(IndexTrl), "IndexDetail", "Get Index infor for an Index");

        /// <summary>
        /// Column positions come back in ascending order because of "order by 2", and the DESCEND
        /// flag is turned into the strings "true" and "false" for readers that parse booleans. Any
        /// other DESCEND value yields null.
        /// </summary>
        static private string indexSql = "Select column_name, column_position, column_length, DECODE(DESCEND, 'DESC', 'true', 'ASC', 'false') \"descend\", table_name, table_owner from sys.{0}_IND_COLUMNS where index_owner = :f1 and index_name  = :f2 order by 2";

        /// <summary>
        /// Holds the row the index was built from and may be null. Every property that reads it
        /// checks for null first, so an instance made from a location alone reports empty strings
        /// and false flags.
        /// </summary>
        private FastRow dataRow;

        #region Custom

        public static void Init()
        {
            // The DBA and NONDBA variants differ only in the view prefix put into the format
            // string. The Sql object chooses between them by the connection's privilege level.
            indexInfo.Add(String.Format(indexSql, "DBA"), "Oracle", "8.1", "DBA");
            indexInfo.Add(String.Format(indexSql, "ALL"), "Oracle", "8.1", "NONDBA");
        }

        /// <summary>
        /// Starts out empty rather than null, so the string checks in the constructor and in
        /// ImageIndex never have to handle null.
        /// </summary>
        private string indexDropped = string.Empty;

        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="IndexTrl"/> class.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="conn">The conn.</param>
        /// <param name="row">The row.</param>
        public IndexTrl(string location, IConnection conn, FastRow row)
            : base(location, conn)
        {
            // The result of this call is discarded, so the line does not change Name or
            // Description.
            Global.GetString("Index {0}", Name);
            dataRow = row;
            if (dataRow != null)
            {
                // Only a row that carries a "Dropped" column can mark the index as dropped. When
                // there is no row, the flag stays empty and the index is treated as live.
                indexDropped = dataRow["Dropped"].ToString();
            }

            // The length test is redundant beside Equals("YES"), because only a three-character
            // value can pass the Equals check. The string comparison is case-sensitive, so "yes"
            // does not count as dropped.
            if (indexDropped.Length > 1 && indexDropped.Equals("YES"))
            {
                RecycleBinOriginalnameTrl recycleBinOriginalnameTrl;

                recycleBinOriginalnameTrl = new RecycleBinOriginalnameTrl(location, conn);
                // A dropped index is renamed in the recycle bin, so the original name is looked up
                // to give the node a readable name.
                Name = recycleBinOriginalnameTrl.OriginalName;

                Description = Global.GetString("{0} ({1})", this.Parser.DatabaseObject, "Dropped");
            }
            else
            {
                // Appends the index type to the description, for example "EMP_PK (NORMAL)". With
                // no row, IndexType is empty, which gives "EMP_PK ()".
                Description = Global.GetString("{0} ({1})", this.Parser.DatabaseObject, IndexType);
            }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexTrl"/> class.
        /// </summary>
        /// <param name="trl">The TRL.</param>
        /// <param name="conn">The conn.</param>
        public IndexTrl(string trl, IConnection conn)
            : this(trl, conn, null)
        { }

        #region Column Properies

        #region Basic Info

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        public string TableName
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["TABLE_NAME"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the table schema.
        /// </summary>
        /// <value>The table schema.</value>
        public string TableSchema
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["TABLE_OWNER"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the Tablespace Name.
        /// </summary>
        public string TablespaceName
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["TABLESPACE_NAME"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the index type.
        /// </summary>
        /// <value>The index type.</value>
        public string IndexType
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["INDEX_TYPE"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IndexTrl"/> is
        /// partitioned.
        /// </summary>
        /// <value><c>true</c> if partitioned; otherwise, <c>false</c>.</value>
        public bool Partitioned
        {
            get
            {
                // Boolean.Parse accepts only "True" or "False" in any letter case. A column value
                // such as "YES" or "NO" throws a FormatException, so the row source has to supply
                // boolean-style text for every flag read this way.
                return dataRow != null && Boolean.Parse(dataRow["PARTITIONED"].ToString());
            }
        }

        /// <summary>
        /// Determines whether <see cref="IndexTrl"/> has a Local Partition.
        /// </summary>
        public bool LocalPartition
        {
            get
            {
                // Builds a new helper on each read, so every call may run its own query. Cache the
                // result if it is read in a loop.
                IndexLocalPartitionTrl localPartitionTrl = new IndexLocalPartitionTrl(this.Location + "/LOCALPARTITION", TableName, this.Connection);
                return localPartitionTrl.LocalPartition;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IndexTrl"/> is
        /// valid.
        /// </summary>
        /// <value><c>true</c> if valid; otherwise, <c>false</c>.</value>
        public bool Valid
        {
            get
            {
                return dataRow != null && Boolean.Parse(dataRow["VALID"].ToString());
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IndexTrl"/> is unique.
        /// </summary>
        /// <value><c>true</c> if unique; otherwise, <c>false</c>.</value>
        public bool Unique
        {
            get
            {
                return dataRow != null && Boolean.Parse(dataRow["UNIQUE"].ToString());
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IndexTrl"/> is
        /// temporary.
        /// </summary>
        /// <value><c>true</c> if temporary; otherwise, <c>false</c>.</value>
        public bool Temporary
        {
            get
            {
                return dataRow != null && Boolean.Parse(dataRow["TEMPORARY"].ToString());
            }
        }

        /// <summary>
        /// Gets a value indicating whether [function index].
        /// </summary>
        /// <value><c>true</c> if [function index]; otherwise, <c>false</c>.</value>
        public bool FunctionIndex
        {
            get
            {
                return dataRow != null && Boolean.Parse(dataRow["FUNCIDX_STATUS"].ToString());
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IndexTrl"/> has a
        /// join index.
        /// </summary>
        /// <value><c>True</c> if this is a join index; otherwise, <c>False</c>.</value>
        public bool JoinIndex
        {
            get
            {
                return (dataRow != null && Boolean.Parse(dataRow["JOIN_INDEX"].ToString()));
            }
        }

        /// <summary>
        /// Gets the name of the join inner table.
        /// </summary>
        /// <value>The name of the join inner table is only valid for Join Index.</value>
        private string JoinInnerTable
        {
            get
            {
                // JoinInnerTable, JoineOuterTable, JoinIndexFrom and JoinIndexWhere each create a
                // separate IndexJoinColumnsTrl. Reading all four means four lookups.
                IndexJoinColumnsTrl indexJoinColumnTrl = new IndexJoinColumnsTrl(this.Location + "/INDEXJOINCOLUMNS", this.TableSchema, this.JoinIndex, this.Connection);
                return indexJoinColumnTrl.JoinInnerTable;
            }
        }

        /// <summary>
        /// Gets the name of the joine outer table.
        /// </summary>
        /// <value>The name of the joine Outer Table is only valid for Join Index.</value>
        private string JoineOuterTable
        {
            get
            {
                IndexJoinColumnsTrl indexJoinColumnTrl = new IndexJoinColumnsTrl(this.Location + "/INDEXJOINCOLUMNS", this.TableSchema, this.JoinIndex, this.Connection);
                return indexJoinColumnTrl.JoineOuterTable;
            }

        }

        /// <summary>
        /// Return the FROM clause for a Join Index.
        /// </summary>
        /// <remarks>
        /// Example : FROM EMP, DEPT
        /// </remarks>
        public string JoinIndexFrom
        {
            get
            {
                IndexJoinColumnsTrl indexJoinColumnTrl = new IndexJoinColumnsTrl(this.Location + "/INDEXJOINCOLUMNS", this.TableSchema, this.JoinIndex, this.Connection);
                return indexJoinColumnTrl.JoinIndexFrom;
            }
        }

        /// <summary>
        /// Return the join information that connects a join index.
        /// </summary>
        /// <remarks>
        /// Example  : DEPT.DEPTNO = EMP.DEPTNO
        /// </remarks>
        public string JoinIndexWhere
        {
            get
            {
                IndexJoinColumnsTrl indexJoinColumnTrl = new IndexJoinColumnsTrl(this.Location + "/INDEXJOINCOLUMNS", this.TableSchema, this.JoinIndex, this.Connection);
                return indexJoinColumnTrl.JoinIndexWhere;
            }
        }

        /// <summary>
        /// Gets whether this is a primary key index.
        /// </summary>
        /// <value>
        /// True the index is a primary key index.
        /// False the index is not a primary key index.
        /// </value>
        public bool PrimaryKey
        {
            get
            {
                return dataRow != null && Boolean.Parse(dataRow["PRIMARY_KEY"].ToString());
            }
        }

        /// <summary>
        /// Gets the initial size of the extent.
        /// </summary>
        /// <value>The size of the initial.</value>
        public string InitialExtent
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["INITIAL_EXTENT"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the size of the next extent.
        /// </summary>
        /// <value>The size of the next extent.</value>
        public string NextExtent
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["NEXT_EXTENT"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the minimum extents.
        /// </summary>
        /// <value>The minimum extents.</value>
        public string MinimumExtents
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["MIN_EXTENTS"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the maximum extents.
        /// </summary>
        /// <value>The maximum extents.</value>
        public string MaximumExtents
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["MAX_EXTENTS"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the percent increase.
        /// </summary>
        /// <value>The percent increase.</value>
        public string PercentIncrease
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["PCT_INCREASE"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the free lists.
        /// </summary>
        /// <value>The free lists.</value>
        public string FreeLists
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["FREELISTS"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the free list groups.
        /// </summary>
        /// <value>The free list groups.</value>
        public string FreeListGroups
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["FREELIST_GROUPS"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the buffer pool.
        /// </summary>
        /// <value>The buffer pool.</value>
        public string BufferPool
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["BUFFER_POOL"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IndexTrl"/> is logging.
        /// </summary>
        /// <value><c>true</c> if logging; otherwise, <c>false</c>.</value>
        public bool Logging
        {
            get
            {
                if (dataRow == null)
                {
                    return false;
                }
                return Boolean.Parse(dataRow["LOGGING"].ToString());
            }
        }


        /// <summary>
        /// Gets a value indicating whether this <see cref="IndexTrl"/> has monitoring turned on.
        /// </summary>
        /// <value><c>true</c> if monitoring; otherwise, <c>false</c>.</value>
        public bool Monitoring
        {
            get
            {
                IndexMonitoringTrl indexMonitoringTrl = new IndexMonitoringTrl(this.Location + "/MONITORING"
                    , this.Connection);

                return indexMonitoringTrl.Monitoring;
            }
        }


        /// <summary>
        /// Gets a value indicating whether this <see cref="IndexTrl"/> is parallel.
        /// </summary>
        /// <value><c>true</c> if parallel; otherwise, <c>false</c>.</value>
        public bool Parallel
        {
            get
            {
                if (dataRow == null)
                {
                    return false;
                }

                int degreeValue;
                int instancesValue;

                int.TryParse(Degree, out degreeValue);
                int.TryParse(Instances, out instancesValue);

                // A value that will not parse, such as "DEFAULT", leaves the number at 0 and so
                // does not count as parallel. For example, degree "4" with instances "1" is
                // parallel, while "1" and "1" is not.
                return (degreeValue > 1 || instancesValue > 1);
            }
        }

        /// <summary>
        /// Gets the degree.
        /// </summary>
        /// <value>The degree.</value>
        public string Degree
        {
            get
            {
                if (dataRow == null)
                {
                    return string.Empty;
                }

                return dataRow["DEGREE"].ToString();
            }
        }

        /// <summary>
        /// Gets the Instances.
        /// </summary>
        /// <value>The Instances.</value>
        public string Instances
        {
            get
            {
                if (dataRow == null)
                {
                    return string.Empty;
                }

                return dataRow["INSTANCES"].ToString();
            }
        }

        /// <summary>
        /// Gets a value indicating whether [domain].
        /// </summary>
        /// <value><c>true</c> if [domain]; otherwise, <c>false</c>.</value>
        public bool Domain
        {
            get
            {
                // This is an exact, case-sensitive match on the row's INDEX_TYPE. "FUNCTION-BASED
                // DOMAIN" therefore does not count as Domain.
                return (IndexType == "DOMAIN");
            }
        }

        /// <summary>
        /// Gets the Index Type schema
        /// </summary>
        public string IndexIndexTypeSchema
        {
            get
            {
                if (dataRow == null)
                {
                    return string.Empty;
                }

                return dataRow["ITYP_OWNER"].ToString();
            }
        }

        /// <summary>
        /// Gets the Index Type.
        /// </summary>
        public string IndexIndexType
        {
            get
            {
                if (dataRow == null)
                {
                    return string.Empty;
                }

                return dataRow["ITYP_NAME"].ToString();
            }
        }

        /// <summary>
        /// Gets the Index Type parameters.
        /// </summary>
        public string IndexIndexTypeParameters
        {
            get
            {
                if (dataRow == null)
                {
                    return string.Empty;
                }

                return dataRow["PARAMETERS"].ToString();
            }
        }

        #endregion

        #region Storage

        #region Settings

        /// <summary>
        /// Gets the pct_free.
        /// </summary>
        /// <value>The precent free.</value>
        public string PrecentFree
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["PCT_FREE"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the intial transaction.
        /// </summary>
        /// <value>The intial transaction.</value>
        public string InitialTransaction
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["INI_TRANS"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the maximum transaction.
        /// </summary>
        /// <value>The maximum transaction.</value>
        public string MaximumTransaction
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["MAX_TRANS"].ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this index is compressed.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the index is compressed; otherwise, <c>false</c>.
        /// </returns>
        public bool Compression
        {
            get
            {
                if (dataRow == null)
                {
                    return false;
                }

                return Boolean.Parse(dataRow["COMPRESSION"].ToString());
            }
        }

        /// <summary>
        /// Gets the Prefix Columns.
        /// </summary>
        /// <value>The Prefix Columns.</value>
        public string PrefixColumns
        {
            get
            {
                if (dataRow != null)
                {
                    return dataRow["PREFIX_LENGTH"].ToString();
                }
                return String.Empty;
            }
        }

        #endregion

        #endregion

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the index of the image.
        /// </summary>
        /// <value>The index of the image.</value>
        public override int ImageIndex
        {
            get
            {
                // Collects the overlay image ids in order, and the base image is appended last.
                // CompositeImageIndex combines them into a single image index.
                ArrayList compileImage = new ArrayList();

                //Base Image
                const int baseImage = 88;

                // Only one key overlay is ever added, and a primary key takes precedence over
                // unique.
                if (PrimaryKey)
                {
                    compileImage.Add(426);
                }
                else if (Unique)
                {
                    compileImage.Add(427);
                }

                switch (IndexType)
                {
                    case "NORMAL":   //Do not overlay
                        break;
                    case "FUNCTION-BASED DOMAIN":
                    case "FUNCTION-BASED NORMAL":
                        compileImage.Add(409);
                        break;
                    case "CLUSTER":
                        compileImage.Add(399);
                        break;
                    case "BITMAP":
                        compileImage.Add(410);
                        break;
                    case "LOB":
                        compileImage.Add(411);
                        break;
                    case "NORMAL/REV":
                        compileImage.Add(412);
                        break;
                    case "IOT - TOP":
                        compileImage.Add(400);
                        break;
                    case "DOMAIN":
                        compileImage.Add(402);
                        break;
                    // Any unlisted index type gets no type overlay but still receives the other
                    // overlays and the base image.
                    default: //List Type that is not valid
                        break;
                }

                if (this.Partitioned)
                {
                    compileImage.Add(622);
                }

                if (!Valid)
                {
                    compileImage.Add(355);
                }

                compileImage.Add(baseImage);

                // Apply Recycle picture if dropped
                if (indexDropped.Equals("YES"))
                {
                    return 394; // Recycle bin picture
                }
                else
                {
                    return CompositeImageManager.CompositeImageIndex((int[])compileImage.ToArray(typeof(int)));
                }
            }
        }

        /// <summary>
        /// Gets the generate data.
        /// </summary>
        /// <value>The generate data.</value>
        protected override object GenerateData
        {
            get
            {
                // Binds the schema and object name parsed from the location to :f1 and :f2 of the
                // index column query. The Sql object picks the query text for the connection.
                IFastDataAdapter dataAdapter = Connection.Adapter(indexInfo.String(Connection, false), Parser.Schema, Parser.DatabaseObject);
                FastTable table = new FastTable();
                dataAdapter.Fill(table);
                return table;
            }
        }

        /// <summary>
        /// Gets the TRLS.
        /// </summary>
        /// <returns>The TRLS</returns>
        public override TrlCollection GetTrls()
        {
            //Return TRL collection
            return new TrlCollection(
                IndexColumnViewControl.CreateTrl(this.Location + "/INDEX", this.Connection, this.Description),
                IndexPartitionViewControl.CreateTrl(this.Location + "/PARTITIONS", this.Connection, this.Description),
                IndexSubPartitionViewControl.CreateTrl(this.Location + "/SUBPARTITIONS", this.Connection, this.Description),
                new DDLScriptTrl(this.Location + "/SCRIPT", this.Connection));
        }

        /// <summary>
        /// Encapsulates the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>data</returns>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion
        #region ITrlDrop Members

        /// <summary>
        /// Gets the drop SQL.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>drop SQL</returns>
        public string GetDropSql(object options)
        {
            TrlParser parser = new TrlParser(this);

            StringBuilder sb = new StringBuilder();
            // Schema and name are wrapped in double quotes without escaping, so the case of the
            // names is kept exactly. Example: DROP INDEX "SCOTT"."EMP_PK";
            sb.Append(@"DROP INDEX """);
            sb.Append(parser.Schema);
            sb.Append(@""".""");
            sb.Append(parser.DatabaseObject);
            sb.Append(@""";");

            return sb.ToString();
        }

        #endregion

        #region ITrlDrop Members

        /// <summary>
        /// Gets the drop extra TRLS.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>drop extra TRLS</returns>
        public ITrl[] GetDropExtraTrls(object options)
        {
            // Dropping an index brings no other objects along with it.
            return null;
        }

        #endregion

        #region ITrlRename Members
        /// <summary>
        /// GetRenameSQL
        /// </summary>
        /// <param name="newName">New Name</param>
        /// <returns>Rename Constraint SQL</returns>
        public string GetRenameSQL(string newName)
        {
            TrlParser parser = new TrlParser(this.Location);

            // Only the old object name goes through QuoteSql. The schema and newName are added as
            // given, so newName must already be valid SQL identifier text.
            return @"ALTER INDEX " + parser.Schema + @"." + DoeUtils.QuoteSql(parser.DatabaseObject) + @" RENAME TO " + newName + @";";
        }

        public ITrl GetRenamedTrl(string newName)
        {
            TrlParser parser = new TrlParser(this);
            // Points the same location at the new name, so the returned node refers to the renamed
            // index.
            parser.DatabaseObject = newName;
            return new IndexTrl(parser.ToString(), this.Connection);
        }
        #endregion

        #region ITrlSource Members

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>The source.</value>
        public string Source
        {
            get
            {
                DDLScriptTrl ddlScriptTrl = new DDLScriptTrl(this.Location + "/SCRIPT", this.Connection);

                return ddlScriptTrl.DDLScript;
            }
        }

        /// <summary>
        /// Gets the recreate source.
        /// </summary>
        /// <value>The recreate source.</value>
        public string RecreateSource
        {
            get
            {
                // The recreate script is the same as the DDL script.
                return Source;
            }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>This instance</returns>
        public object Clone()
        {
            // Shares the same row instance rather than copying it, so the clone reports the same
            // properties, including the dropped state.
            return new IndexTrl(Location, Connection, this.dataRow);
        }
        #endregion

        /// <summary>
        /// Gets the column TRLS.
        /// </summary>
        /// <returns>A collection of column trls</returns>
        public TrlCollection GetColumnTrls()
        {
            BaseTrl sourceTrl = (BaseTrl)IndexColumnViewControl.CreateTrl(this.Location + "/COLUMNS", this.Connection, this.Description);

            // The cast succeeds only if CreateTrl returns a ShowListTrl. Otherwise it throws
            // InvalidCastException.
            return ((ShowListTrl)sourceTrl).GetTrls();
        }

        /// <summary>
        /// Comment for ITrlComment
        /// </summary>
        public string Comment
        {
            get
            {
                return Description;
            }
        }

    }
}
