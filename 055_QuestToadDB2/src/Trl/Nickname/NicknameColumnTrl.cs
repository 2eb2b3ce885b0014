/*
 * Lists the columns of one nickname from syscat.columns joined to syscat.datatypes, ordered by
 * column number, and turns each row into a ColumnTrl. Init must create the shared query before any
 * instance is built. The constructor binds schema and object name from the location. GetColumnTrls
 * walks the loaded FastTable, and createTrl builds a child location for each row from the column
 * name, its data type text and its nullability. ColumnLocation builds the same kind of address
 * from a row, putting the column in the location's extra segment.
 */
namespace Quest.Toad.DB2.Trl.Nickname
{
    using System;
    using Quest.FastData;
    using Quest.Toad;
    using Quest.Toad.Db;
    using Quest.Toad.DB2.Common;
    using Quest.Toad.DB2.DB;
    using Quest.Toad.DB2.Dov;
    using Quest.Toad.DB2.Trl.Table;
    using Quest.Toad.Trl;
    using System.Windows.Forms;

    /** <summary>Callable Trl to view nickname details</summary> */
    public sealed class NicknameColumnTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        #region -- Sql --

        /// <summary>
        /// Stays null until Init runs, and every instance reads it.
        /// </summary>
        private static Sql sqlNicknameColumn;

        /// <summary>
        /// DATATYPE is built as text: TYPEID 16 adds precision and scale only when SCALE &gt; 0, so
        /// LENGTH 10 with SCALE 2 gives DECIMAL(10, 2) and SCALE 0 gives DECIMAL(10). CHR(40) and
        /// CHR(41) are parentheses and CHR(34) is a double quote used to quote schema and type
        /// names. FOR_BIT_DATA is 'Y' only for the listed type ids with CODEPAGE 0.
        /// </summary>
        private static string strNicknameColumn =
     @"select 
        C.COLNAME,
        C.COLNO, 
        case 
          when T.TYPEID = 16 then
            case
              when C.SCALE > 0 then
                'DECIMAL(' ||
                SYSIBM.RTRIM(CHAR(C.LENGTH)) || ', ' ||
                SYSIBM.RTRIM(CHAR(C.SCALE)) || ')'
              else
                'DECIMAL(' || SYSIBM.RTRIM(CHAR(C.LENGTH)) || ')' 
            end
          when T.TYPEID in (8, 10, 20, 24, 28, 52, 100, 104, 108) then C.TYPENAME
          when T.TYPEID = 128 then 'DATALINK'
          when T.TYPEID = 144 then 'XML'
          when T.TYPEID in (44, 60, 56, 124) then 
            SYSIBM.rtrim(C.TYPENAME) || CHR(40) || SYSIBM.rtrim(CHAR(C.LENGTH)) || CHR(41)
          when T.TYPEID = 1 then  
            'REF(' || CHR(34) || SYSIBM.rtrim(C.TARGET_TYPESCHEMA) || CHR(34) ||'.'||
            CHR(34) || SYSIBM.rtrim(C.TARGET_TYPENAME) || CHR(34) || CHR(41)
          else
            CHR(34) || SYSIBM.rtrim(C.TYPESCHEMA) || CHR(34) || '.'
            || CHR(34) || SYSIBM.rtrim(C.TYPENAME) || CHR(34)
        end as DATATYPE,
        C.NULLS,
        C.DEFAULT,
        C.IDENTITY,
        C.GENERATED,
        case
          when T.TYPEID in (60, 56, 52) and C.CODEPAGE = 0 THEN 'Y'
          else 'N'
        end as FOR_BIT_DATA,
        case
          when (T.TYPEID=1) then
            CHR(34) || SYSIBM.rtrim(SCOPE_TABSCHEMA) || CHR(34) || '.' ||
            CHR(34) || SYSIBM.rtrim(SCOPE_TABNAME) || CHR(34)
          else NULL
        end as SCOPE,
        C.REMARKS
      from
        syscat.columns C
      inner join
        syscat.datatypes T on (T.TYPESCHEMA, T.TYPENAME) = (C.TYPESCHEMA, C.TYPENAME)
      where
        C.tabschema = ?
        and C.tabname = ? 
      order by C.COLNO
      for fetch only with UR";

        public static void Init()
        {
            sqlNicknameColumn = new Sql(typeof(NicknameColumnTrl), "ShowNicknameColumn", "Nickname columns", strNicknameColumn, "DB2", "8.1");
        }
        #endregion


        public NicknameColumnTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);
            this.Sql = sqlNicknameColumn;
			this.Name = DB2Captions.Columns;
            // Binds the two markers, tabschema then tabname.
            this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
        }

        protected override void SetColumnCaptions(FastTable table)
        {
			TrlUtil.SetColumnCaption(table, "COLNAME", DB2Captions.ColumnName);
			TrlUtil.SetColumnCaption(table, "COLNO", DB2Captions.Position);
			TrlUtil.SetColumnCaption(table, "DATATYPE", DB2Captions.DataType);
			TrlUtil.SetColumnCaption(table, "NULLS", DB2Captions.Nulls);
			TrlUtil.SetColumnCaption(table, "DEFAULT", DB2Captions.Default);
			TrlUtil.SetColumnCaption(table, "IDENTITY", DB2Captions.Identity);
			TrlUtil.SetColumnCaption(table, "GENERATED", DB2Captions.Generated);
			TrlUtil.SetColumnCaption(table, "FOR_BIT_DATA", DB2Captions.BitData);
			TrlUtil.SetColumnCaption(table, "SCOPE", DB2Captions.Scope);
			TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Remarks);
        }

        /// <summary>
        /// Row value replacement is handed to the table column helper, so nickname columns show the
        /// same way as table columns.
        /// </summary>
        protected override void ReplaceRowValue(FastTable table)
        {
            TableTrl.DescribeTableColumns(table);
        }

        protected override Control GetControl(Control previous)
        {
            // A previous control of the same type is reused and rebound to this Trl.
            NicknameColumnsViewControl ctl;
            if (previous is NicknameColumnsViewControl)
            {
                ctl = (NicknameColumnsViewControl)previous;
            }
            else
            {
                ctl = new NicknameColumnsViewControl();
            }
            ctl.Trl = this;
            return ctl;
        }

        internal string ColumnLocation(FastRow row)
        {
            // Starts from this Trl's location and replaces its extra segments with one: the row's
            // COLNAME with trailing blanks removed.
            TrlParser parser = new TrlParser(this.Location);
            parser.Extra = new string[] { row["COLNAME"].ToString().TrimEnd() };
            return parser.ToString();
        }

        #region Columns
        public TrlCollection GetColumnTrls()
        {
            // One child is built per loaded row, in query order, which is COLNO order.
            FastTable table = this.FastTable;
            TrlCollection columnTrls = new TrlCollection();
            foreach (FastRow row in table.Rows)
            {
                ITrl trl = createTrl(row);
                if (trl != null)
                {
                    columnTrls.Add(trl);
                }
            }
            return columnTrls;
        }

        private ITrl createTrl(FastRow row)
        {
            string remarks = row["REMARKS"].ToString().TrimEnd();
            string columnName = row["COLNAME"].ToString().TrimEnd();
            string dataType = row["DATATYPE"].ToString().TrimEnd();
            bool iskeycol = false;
            int keyseq = 0;
            // KEYSEQ is read only when the table has that column. An empty value leaves keyseq at
            // 0, and only a value above 0 marks a key column. For example, "2" gives a key column
            // and "0" does not. Convert.ToInt32 throws on text that is not a number.
            if (row.Table.Columns.Contains("KEYSEQ"))
            {
                string strkeyseq = row["KEYSEQ"].ToString();
                if (strkeyseq != "")
                {
                    keyseq = Convert.ToInt32(strkeyseq);
                    if (keyseq > 0)
                    {
                        iskeycol = true;
                    }
                }

            }

            // The child location is this location plus "/" and the encoded trimmed column name.
            // The caption comes from the Column_0 format string.
            ColumnTrl columnTrl = new ColumnTrl(
                this.Location + "/" + TrlParser.Encode(columnName),
                remarks,
                dataType,
                this.Connection,
                string.Format(GlobalString.Column_0, columnName),
                iskeycol
                );

            // Both the short "N" and the long "NOT NULL" forms, after trimming, mark the column as
            // not allowing nulls.
            if (row["NULLS"].ToString().TrimEnd() == "N" || row["NULLS"].ToString().TrimEnd() == "NOT NULL")
            {
                columnTrl.SetNotAllowNulls();
            }

            return columnTrl;
        }
        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get
            {
                return "1003";
            }
        }

        public string HelpFile
        {
            get
            {
                return "Toad.chm";
            }
        }

        #endregion

    }
}
