/*
 * Lists the tables of one schema, or of all schemas when the schema part of the location is empty,
 * and builds a TableTrl child for each result row. Init registers the "TABLE" object type with
 * factories for this list and for single tables. GenerateSql supplies per-platform, per-version
 * query variants, and Parameters binds the schema and a clone flag to them. For full (non-count)
 * reads, CreateAdapter hooks ProcessNewRow, which rewrites coded TYPE, STATUS and z/OS-only
 * columns into readable text in place. CreateTrl then turns each row into a child location, adding
 * RAC/CAC markers on version 10 and later.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Db.Info;
using Quest.Toad.DB2.Common;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using DBUtil = Quest.Toad.DB2.DB.DBUtil;

namespace Quest.Toad.DB2.Trl.Table
{
    [DB2InitStep(Loading.InitPriority.Normal)]
    public class TableListTrl : DB2BaseSubSchemaObjectListTrl, ITrlHasColumnList, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Maps a result column name to its index. It is built from the first processed row's table
        /// and reused for every later row of this instance.
        /// </summary>
        private Dictionary<string ,int> m_rowReplace;
        /// <summary>
        /// True only for a TABLESWITHCLONES location on a z/OS connection of major version 9 or
        /// higher. It switches the second query parameter to 'C'.
        /// </summary>
        private bool m_includeClones;

        #region Ctors

        /// <summary>
        /// Builds the location from the connection's type path, "TABLE" and the schema. The check
        /// on schemaName runs only after the chained constructors have finished.
        /// </summary>
        public TableListTrl(IConnection conn, string schemaName)
            :
                this(CombineLocation(conn.TypeTrlPath, "TABLE", schemaName), conn)
        {
            CheckStringIsNotTrl(schemaName);
        }

        /// <summary>
        /// Only this constructor sets m_includeClones. The protected constructors below leave it
        /// false.
        /// </summary>
        public TableListTrl(string trl, TrlParser parser, IConnection conn)
            :
                base(GlobalString.Tables, 111, "103", trl, conn)
        {
            m_includeClones = (parser.Type == "TABLESWITHCLONES") && conn.IsZos() && conn.Version.Major >= 9;
        }

        public TableListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
        {
        }

        protected TableListTrl(string name, string trl, IConnection conn)
            : base(name, 111, "103", trl, conn)
        {
        }

        protected TableListTrl(string name, string trl, IConnection conn, int icon)
            : base(name, icon, "103", trl, conn)
        {
        }

        #endregion Ctors

        #region Init

        /// <summary>
        /// The first factory builds a list from (connection, schema) and the second builds a single
        /// table node from (location, connection).
        /// </summary>
        public static void Init()
        {
            DB2ObjectTypeInfo.Register("TABLE", GlobalString.Table, GlobalString.Tables,
                                       (conn, schema) => new TableListTrl(conn, schema),
                                       (trl, conn) => new TableTrl(trl, conn)
                );
        }

        #endregion Init

        #region Parameters

        /// <summary>
        /// Built on every read from Parser. An empty schema is sent as null. For example, schema
        /// "S1" with clones gives {"S1", 'C'}, and an empty schema without clones gives {null,
        /// null}. Assigning the property throws.
        /// </summary>
        public override object[] Parameters
        {
            get
            {
                return m_includeClones
                           ?
                               new object[]
                                   {
                                       Parser.Schema == "" ? null : Parser.Schema, 'C'
                                   }
                           :
                               new object[]
                                   {
                                       Parser.Schema == "" ? null : Parser.Schema, null
                                   };
            }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region GenerateSql

        /// <summary>
        /// Registers LUW ("DB2") variants for 8.1, 9.0, 10.0 and 11.5 and z/OS ("DB2ZOS") variants
        /// for 8.1, 9.1, 10.0 and 11.0 on the shared CommonSql.ListTables object, then returns that
        /// shared object.
        /// </summary>
        protected internal override Sql GenerateSql()
        {
            CommonSql.ListTables.Add(DB2.Queries.Tables.LuwTableList81, "DB2", "8.1");
            CommonSql.ListTables.Add(DB2.Queries.Tables.LuwTableList90, "DB2", "9.0");
            CommonSql.ListTables.Add(DB2.Queries.Tables.LuwTableList100, "DB2", "10.0");
            CommonSql.ListTables.Add(DB2.Queries.Tables.LuwTableList115, "DB2", "11.5");
            CommonSql.ListTables.Add(DB2.Queries.Tables.ZosTableList81, "DB2ZOS", "8.1");
            CommonSql.ListTables.Add(DB2.Queries.Tables.ZosTableList91, "DB2ZOS", "9.1");
            CommonSql.ListTables.Add(DB2.Queries.Tables.ZosTableList100, "DB2ZOS", "10.0");
            CommonSql.ListTables.Add(DB2.Queries.Tables.ZosTableList110, "DB2ZOS", "11.0");

            return CommonSql.ListTables;
        }

        #endregion GenerateSql

        #region CreateTrl

        /// <summary>
        /// Reads the table name from column 0, the schema from column 1 and the remarks from column
        /// 2. It reads TYPE and CONTROL by name.
        /// </summary>
        protected override ITrl CreateTrl ( FastRow row )
        {
            if ( row == null ) throw new ArgumentNullException ( "row" );

            // Encoded so the name can sit as one segment of a location path.
            string table = TrlParser.Encode ( row[0].ToString () );
            bool RacActivated;
            bool CacActivated;

            RcacControl ( row ,out RacActivated ,out CacActivated );

            TrlParser parser = new TrlParser ( Location );
            // A TYPE of "C" marks a clone table, so the child location is built under the
            // CLONETABLE type instead of TABLE.
            parser.Type = ( string )row["TYPE"] == "C" ? "CLONETABLE" : "TABLE";

            TableTrl tableTrl;
            // With no schema in this list's location the rows span schemas, so the row's schema is
            // inserted before the table name and the child shows its schema. Example on V10+:
            // schema S, table T, CONTROL "R" gives parser.Trl + "/S/T/\RACTrue/\CACFalse", because
            // the bools concatenate as True/False.
            if ( string.IsNullOrEmpty ( Parser.Schema ) )
            {
                if ( Connection.Version >= Constants.Versions.V10 )
                {
                    tableTrl =
                        ( TableTrl )TrlScheme.CreateTrl ( parser.Trl + "/" + TrlParser.Encode ( row[1] ) + "/" + table + "/\\RAC" + RacActivated + "/\\CAC" + CacActivated ,Connection );
                }
                else
                {
                    tableTrl = ( TableTrl )TrlScheme.CreateTrl ( parser.Trl + "/" + TrlParser.Encode ( row[1] ) + "/" + table ,Connection );
                }

                tableTrl.ShowSchema = true;
            }
            else if ( Connection.Version >= Constants.Versions.V10 )
            {
                tableTrl =
                    ( TableTrl )TrlScheme.CreateTrl ( parser.Trl + "/" + table + "/\\RAC" + RacActivated + "/\\CAC" + CacActivated ,Connection );
            }
            else
            {
                tableTrl = ( TableTrl )TrlScheme.CreateTrl ( parser.Trl + "/" + table ,Connection );
            }
            // Stores the raw TYPE value on the child, before any text substitution applies.
            tableTrl.Type = row["TYPE"].ToString ();

            // A DBNull comment becomes an empty string, so CachedComment is never left unset.
            if ( row[2] != DBNull.Value ) tableTrl.CachedComment = ( string )row[2];
            else tableTrl.CachedComment = string.Empty;


            return tableTrl;
        }

        /// <summary>
        /// Both flags stay false before version 10. From version 10, CONTROL "B" sets both flags,
        /// "C" sets only CAC, "R" sets only RAC, and any other value sets neither.
        /// </summary>
        private void RcacControl ( FastRow row ,out bool RacActivated ,out bool CacActivated )
        {
            RacActivated = false;
            CacActivated = false;
            if ( Connection.Version >= Constants.Versions.V10 )
            {
                string type = ( string )row["TYPE"];
                string control;

                control = row["CONTROL"].ToString ();
                switch ( control )
                {
                    case "B":
                        RacActivated = true;
                        CacActivated = true;
                        break;
                    case "C":
                        RacActivated = false;
                        CacActivated = true;
                        break;
                    case "R":
                        RacActivated = true;
                        CacActivated = false;
                        break;
                    default:
                        RacActivated = false;
                        CacActivated = false;
                        break;
                }
            }
        }
        #endregion CreateTrl

        #region EncapsulateData

        /// <summary>
        /// Wraps the fetched data in a FilterLiveCache tied to this node.
        /// </summary>
        protected override object EncapsulateData ( object data )
        {
            return new FilterLiveCache ( this ,data );
        }

        #endregion

        #region Properties

        /// <summary>
        /// A z/OS connection gets TableFilterInfo and an LUW ("DB2") connection gets
        /// TableFilterInfoLUW. Any other type falls back to the base type.
        /// </summary>
        public override Type FilterInfoType
        {
            get
            {
                if ( Connection.Type == "DB2ZOS" )
                {
                    return typeof ( DB2.Filter.TableFilterInfo );
                }
                if ( Connection.Type == "DB2" )
                {
                    return typeof ( DB2.Filter.TableFilterInfoLUW );
                }
                return base.FilterInfoType;
            }
        }
        #endregion Properties

        #region ITrlHasColumnList Members

        public bool HasColumnList
        {
            get { return true; }
        }

        #endregion

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// Each entry pairs a caption with a column key string. The list is rebuilt on every read
        /// and is empty for connection types other than DB2 and DB2ZOS. Remarks, key "2", is added
        /// last on both platforms.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
                if ( Connection.Type == "DB2" )
                {
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Schema, "1", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Definer, "3", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Tablespace, "4", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Type, "9", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.IndexTablespace, "5", false));
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.LongTablespace, "6", false));
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Created, "7", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.StatisticsTime, "8", false));
                    // Average Row Size, key "10", is offered only when the major version is above
                    // 8.
                    if ( Connection.Version.Major > 8 )
                        columns.Add ( new SimpleExtraColumn ( Global.GetString("Average Row Size") ,"10" ,false ) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Status, "11", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Columns, "12", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Rows, "13", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Pages, "14", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Remarks, "2", false));
                }
                else if ( Connection.Type == "DB2ZOS" )
                {
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Creator, "1", false));
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.CreatedBy, "3", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.OBID, "4", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Database, "5", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Tablespace, "6", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Type, "7", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Status, "8", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Rows, "9", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Columns, "10", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.KeyColumns, "11", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.RecordLength, "12", false));
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Pages, "13", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Auditing, "14", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.DataCapture, "15", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.EncodingScheme, "16", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("Dependent MQTS"), "17", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Version, "18", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Label, "19", false) );
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.SecurityLabel, "20", false) );
                    // Keys from 21 upward depend on the version. At 9.1 and later, Owner takes 21,
                    // then Created 22, Altered 23 and StatisticsTime 24. Below 9.1, Created takes
                    // 21, then Altered 22 and StatisticsTime 23.
                    int column = 21;
                    if ( Connection.Version >= Constants.Versions.V91 )
                    {
                        columns.Add ( new SimpleExtraColumn ( DB.DB2Captions.Owner ,column.ToString ().Trim () ,false ) );
                        column++;
                    }
                    columns.Add ( new SimpleExtraColumn ( DB.DB2Captions.Created ,column.ToString ().Trim () ,false ) );
                    column++;
                    columns.Add ( new SimpleExtraColumn ( DB.DB2Captions.Altered ,column.ToString ().Trim () ,false ) );
                    column++;
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.StatisticsTime, column.ToString().Trim(), false));
                    column++;
                    columns.Add(new SimpleExtraColumn(DB.DB2Captions.Remarks, "2", false) );
                }
                return columns;
            }
        }

        #endregion

        /// <summary>
        /// Count-only queries return no displayable rows, so the value rewrite is attached only for
        /// full reads.
        /// </summary>
        protected override ToadDataAdapter CreateAdapter ( IDbConnection connection ,FilterInfo filterInfo ,bool countOnly )
        {
            ToadDataAdapter adapter = base.CreateAdapter ( connection ,filterInfo ,countOnly );

            if ( !countOnly )
            {
                adapter.PrePostProcess += ProcessNewRow;
            }

            return adapter;
        }

        /// <summary>
        /// Runs for each fetched row and rewrites args.Data in place before the row is stored.
        /// </summary>
        private void ProcessNewRow ( object sender ,ToadDataAdapter.PrePostProcessArgs args )
        {
            object[] rowObj = args.Data;

            int columnIndex;
            // Columns missing from the result are simply not mapped, so their TryGetValue lookups
            // below fail and those values are left as fetched.
            if ( m_rowReplace == null )
            {
                m_rowReplace = new Dictionary<string ,int>();

                Quest.FastData.FastTable table = args.Table;

                if ( (columnIndex = table.Columns.IndexOf ( "TYPE" )) >= 0 ) m_rowReplace.Add ( "TYPE" ,columnIndex );
                if ( (columnIndex = table.Columns.IndexOf ( "STATUS" )) >= 0 ) m_rowReplace.Add ( "STATUS" ,columnIndex );
                // AUDITING, ENCODING_SCHEME and DATACAPTURE are looked up only on z/OS
                // connections.
                if ( Connection.Type == "DB2ZOS" )
                {
                    if ( ( columnIndex = table.Columns.IndexOf ( "AUDITING" ) ) >= 0 ) m_rowReplace.Add ( "AUDITING" ,columnIndex );
                    if ( ( columnIndex = table.Columns.IndexOf ( "ENCODING_SCHEME" ) ) >= 0 ) m_rowReplace.Add ( "ENCODING_SCHEME" ,columnIndex );
                    if ( ( columnIndex = table.Columns.IndexOf ( "DATACAPTURE" ) ) >= 0 ) m_rowReplace.Add ( "DATACAPTURE" ,columnIndex );
                }
            }

            // Any connection type other than "DB2" takes the z/OS branch.
            if ( Connection.Type == "DB2" )
            {
                // TrimEnd removes CHAR padding before the lookup, so "T " matches "T".
                if ( m_rowReplace.TryGetValue ( "TYPE" ,out columnIndex ) )
                    rowObj[columnIndex] = DBUtil.ReplaceColumnValue ( rowObj[columnIndex].ToString ().TrimEnd () ,TypeValues ,TypeSubst );
                if ( m_rowReplace.TryGetValue ( "STATUS" ,out columnIndex ) )
                    rowObj[columnIndex] = DBUtil.ReplaceColumnValue ( rowObj[columnIndex].ToString ().TrimEnd () ,LUW_StatusValues ,LUW_StatusSubst );
            }
            else
            {
                if ( m_rowReplace.TryGetValue ( "TYPE" ,out columnIndex ) )
                    rowObj[columnIndex] = DBUtil.ReplaceColumnValue ( rowObj[columnIndex].ToString ().TrimEnd () ,TypeValues ,TypeSubst );
                if ( m_rowReplace.TryGetValue ( "STATUS" ,out columnIndex ) )
                    rowObj[columnIndex] = DBUtil.ReplaceColumnValue ( rowObj[columnIndex].ToString ().TrimEnd () ,ZOS_StatusValues ,ZOS_StatusSubst );
                if ( m_rowReplace.TryGetValue ( "AUDITING" ,out columnIndex ) )
                    rowObj[columnIndex] = DBUtil.ReplaceColumnValue ( rowObj[columnIndex].ToString ().TrimEnd () ,ZOS_AuditValues ,ZOS_AuditSubst );
                if ( m_rowReplace.TryGetValue ( "ENCODING_SCHEME" ,out columnIndex ) )
                    rowObj[columnIndex] = DBUtil.ReplaceColumnValue ( rowObj[columnIndex].ToString ().TrimEnd () ,ZOS_EncodeValues ,ZOS_EncodeSubst );
                if ( m_rowReplace.TryGetValue ( "DATACAPTURE" ,out columnIndex ) )
                    rowObj[columnIndex] = DBUtil.ReplaceColumnValue ( rowObj[columnIndex].ToString ().TrimEnd () ,YesNoValues ,YesNoSubst );
            }
        }

        /// <summary>
        /// Each Values array is parallel to its Subst array: the code at position i is shown as the
        /// text at position i, so reordering one array without the other changes the meaning.
        /// </summary>
        private static readonly string[] YesNoValues = new string[] {"Y","N"};
        private static readonly string[] YesNoSubst = new string[] {GlobalString.Yes,GlobalString.No};

        private static readonly string[] TypeValues = new string[] {"T","U"};
        private static readonly string[] TypeSubst = new string[] {GlobalString.Table,GlobalString.TypedTable};

        /// <summary>
        /// The empty code sits at position 2, so a blank status (after TrimEnd) is shown as
        /// "Complete".
        /// </summary>
        private static readonly string[] ZOS_StatusValues = new string[] {"I","X","","R"};
        private static readonly string[] ZOS_StatusSubst =
            new string[] {Global.GetString ( "Incomplete" ) ,Global.GetString ( "Complete (with Primary Key)" ) ,Global.GetString ( "Complete" ) ,Global.GetString ( "Error" )};
        private static readonly string[] ZOS_AuditValues = new string[] {"A" ,"C" ,""};
        private static readonly string[] ZOS_AuditSubst = new string[] {Global.GetString ( "Audit All" ) ,Global.GetString ( "Audit Change" ) ,Global.GetString ( "Audit None" )};
        private static readonly string[] ZOS_EncodeValues = new string[] {"E" ,"A" ,"M" ,"U"};
        private static readonly string[] ZOS_EncodeSubst = new string[] {"EBCDIC" ,"ASCII" ,"CCSID" ,"UNICODE"};

        private static readonly string[] LUW_StatusValues = new string[] {"C","N","X"};
        private static readonly string[] LUW_StatusSubst =
            new string[] {Global.GetString("Check Pending"), Global.GetString("Normal"), Global.GetString("Inoperative")};

        protected override string FilterString
        {
            get { return "AND"; }
        }
    }
}
