/*
 * Lists the columns of a table or view. The constructors choose the query: the table-columns query
 * by default, or one the caller supplies, such as the view-columns query. They pass schema and
 * object name as parameters and register callbacks for the grid control and for building a
 * ColumnTrl from each row. After the query completes, a QueryDone handler relabels captions and
 * hides internal columns. Init registers the SAP HANA text of both queries, and CreateColumnTrl
 * depends on the columns those queries return.
 */
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Dov;
using Quest.Toad.Util;
using System.Windows.Forms;
using System;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Column
{
	/// <summary>
	/// Trl (ShowListTrl) for Columns in a table
	/// </summary>
	public sealed class ColumnListTrl : ShowListTrl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parentObject"></param>
		/// <param name="schema"></param>
		/// <param name="tableName"></param>
		/// <param name="owner"></param>
        /// <param name="columnType"></param>
		/// <param name="conn"></param>
        public ColumnListTrl(ITrl parentObject, string schema, string tableName, string owner, string columnType, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ColumnListTrl), schema, tableName, owner, null, columnType, null, conn), conn)
		{
			// The parameters are schema, then table name, in the order of the two StringQuote(?)
			// placeholders in the query.
			Sql = CommonSql.DescribeTableColumns;
			Parameters = new object[] {schema, tableName};
			ShowCallback = CreateControl;
			CreateTrlCallback = CreateColumnTrl;
			// This handler shows IS_PRIMARY_KEY under a caption; the other constructor's handler
			// hides it, since the view query always returns 'FALSE' there.
			QueryDone += new global::System.EventHandler(ColumnListTrlTable_QueryDone);
			ParentObject = parentObject;
		}

        /// <summary>
        /// Used for views: the caller supplies the query, as ColumnViewTrl does with
        /// SqlListViewColumns, and the parameters are again schema and object name.
        /// </summary>
        public ColumnListTrl(ITrl parentObject, string schema, string name, string owner, string columnType, IConnection conn, Sql sql)
            : base(TrlStrings.CreateNewStringTrl(typeof(ColumnListTrl), schema, name, owner, null, columnType, null, conn), conn)
        {
            Sql = sql;
            Parameters = new object[] { schema, name };
            ShowCallback = CreateControl;
            CreateTrlCallback = CreateColumnTrl;
            QueryDone += new global::System.EventHandler(ColumnListTrl_QueryDone);
            ParentObject = parentObject;
        }
        /// <summary>
        /// int.Parse and bool.Parse require COLUMN_ID, LENGTH, IS_NULLABLE, variable and
        /// IS_PRIMARY_KEY to hold valid values. The queries in Init emit 'TRUE'/'FALSE' text for
        /// the computed flags, which bool.Parse accepts regardless of case. DATA_TYPE_NAME and
        /// COMMENTS are read through ToString, so they must be non-null.
        /// </summary>
        private static ITrl CreateColumnTrl(ITrl parent, FastRow row)
        {
            int colId = int.Parse(row["COLUMN_ID"].ToString());
            bool identity = false;
            int length = int.Parse(row["LENGTH"].ToString());
           
            bool allowNull = bool.Parse(row["IS_NULLABLE"].ToString());
            bool isVariable = bool.Parse(row["variable"].ToString());
            bool isPk = bool.Parse(row["IS_PRIMARY_KEY"].ToString());
            bool IsUserDatatype = false;
            object dflt = row["DEFAULT_VALUE"];
            string dataType = row["DATA_TYPE_NAME"].ToString();
            string comment = row["COMMENTS"].ToString();
            // The default is normalized only when non-null; a null default stays null.
            if (dflt != null)
            {
                ITrlScheme scheme = parent.Connection.Scheme;
                string textDft = dflt.ToString();
                if (dataType.Equals("DATE", System.StringComparison.InvariantCultureIgnoreCase) ||
                    dataType.Equals("SMALLDATETIME", System.StringComparison.InvariantCultureIgnoreCase) ||
                    dataType.Equals("TIME", System.StringComparison.InvariantCultureIgnoreCase) ||
                    dataType.Equals("DATETIME", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    // Date and time defaults go through the scheme's Unquote twice, with false and
                    // then true as the last argument, and the resulting string is stored.
                    textDft = scheme.Unquote(parent.Connection, textDft, false);

                    textDft = scheme.Unquote(parent.Connection, textDft, true);

                    dflt = textDft;
                }              
                else
                {
                    // Any other default is stored in its string form.
                    dflt = dflt.ToString();
                }
            }

            int? precision = null;
            int? scale = null;

            // For DECIMAL, LENGTH is used as the precision, and SCALE is parsed only when
            // non-empty. LENGTH 10 and SCALE 2 give precision 10 and scale 2, which
            // ColumnTrl.Datatype shows as "DECIMAL(10, 2)".
            if (dataType.ToUpper() == "DECIMAL")
            {
                precision = length;
                if (row["SCALE"] != null && !string.IsNullOrEmpty(row["SCALE"].ToString()))
                {
                    scale = int.Parse(row["SCALE"].ToString());
                }
            }

            object checkConstraint = null;
            ColumnData data = new ColumnData()
                {
                    ColumnID = colId, 
                    Identity = identity, 
                    Variable = isVariable, 
                    Datatype = row["DATA_TYPE_NAME"].ToString(), 
                    Length = length, 
                    AllowNull = allowNull, 
                    Precision = precision, 
                    Scale = scale, 
                    PartOfPK = isPk, 
                    DefaultValue = dflt, 
                    CheckConstraint = checkConstraint, 
                    IsUserDataype = IsUserDatatype, 
                    Comment = comment
                };

            // Columns built here always get default type None and no bound default name.
            data.DefaultValueType = DefaultValueTypes.None;

            data.BindDefaultName = string.Empty;
            // The column's parent is the list's ParentObject rather than the list itself; when the
            // parent is not a ColumnListTrl it is null.
            ITrl gparent = !(parent is ColumnListTrl) ? null : ((ColumnListTrl) parent).ParentObject;
            // Schema, object name and Parser.Extra[0] come from this list's parsed trl string, and
            // the last of these is passed as the owner argument; row[0] is COLUMN_NAME, the first
            // column of both queries.
            ColumnTrl column = new ColumnTrl(gparent, parent.Parser.Schema, parent.Parser.DatabaseObject, parent.Parser.Extra[0], row[0].ToString(), data, parent.Connection);            
            return column;
        }	

		/// <summary>
		/// Create the control
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="oldControl"></param>
		/// <returns></returns>
		private static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			// CheckControl reuses or creates the grid control, which is then bound to this trl.
			BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl, null);
            ctl.Trl = trl;
			return ctl;
		}

		/// <summary>
		/// Captions are localized through Global.GetString. The hidden columns include variable and
		/// COLUMN_ID, which CreateColumnTrl still reads from each row.
		/// </summary>
		private void RenameColumns()
		{
			FastUtil.RenameCaption(FastTable, "COLUMN_NAME", Global.GetString("Column Name"));
			FastUtil.RenameCaption(FastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(FastTable, "TABLE_NAME", Global.GetString("Table Name"));
			FastUtil.RenameCaption(FastTable, "POSITION", Global.GetString("Position"));
			FastUtil.RenameCaption(FastTable, "DATA_TYPE_NAME", Global.GetString("Data Type"));
			FastUtil.RenameCaption(FastTable, "OFFSET", Global.GetString("Offset"));
			FastUtil.RenameCaption(FastTable, "LENGTH", Global.GetString("Length"));
            FastUtil.RenameCaption(FastTable, "SCALE", Global.GetString("Scale"));
			FastUtil.RenameCaption(FastTable, "IS_NULLABLE", Global.GetString("Is Nullable"));
			FastUtil.RenameCaption(FastTable, "DEFAULT_VALUE", Global.GetString("Default Value"));
			FastUtil.RenameCaption(FastTable, "COMMENTS", Global.GetString("Comments"));
			FastUtil.RenameCaption(FastTable, "MAX_VALUE", Global.GetString("Max Value"));
			FastUtil.RenameCaption(FastTable, "MIN_VALUE", Global.GetString("Min Value"));
            FastUtil.RenameCaption(FastTable, "COMPRESSION_TYPE", Global.GetString("Compression Type"));
			FastUtil.RenameCaption(FastTable, "INDEX_TYPE", Global.GetString("Index Type"));
			FastUtil.RenameCaption(FastTable, "PRELOAD", Global.GetString("Preload"));
			FastUtil.RenameCaption(FastTable, "MEMORY_THRESHOLD", Global.GetString("Memory Threshold"));

			FastUtil.HideColumn(FastTable, "TABLE_OID");
			FastUtil.HideColumn(FastTable, "DATA_TYPE_ID");
			FastUtil.HideColumn(FastTable, "COLLATION");
			FastUtil.HideColumn(FastTable, "CS_DATA_TYPE_ID");
			FastUtil.HideColumn(FastTable, "CS_DATA_TYPE_NAME");
			FastUtil.HideColumn(FastTable, "DDIC_DATA_TYPE_ID");
			FastUtil.HideColumn(FastTable, "DDIC_DATA_TYPE_NAME");
			FastUtil.HideColumn(FastTable, "COLUMN_ID");
			FastUtil.HideColumn(FastTable, "GENERATED_ALWAYS_AS");
			FastUtil.HideColumn(FastTable, "HAS_SCHEMA_FLEXIBILITY");
			FastUtil.HideColumn(FastTable, "FUZZY_SEARCH_INDEX");
			FastUtil.HideColumn(FastTable, "FUZZY_SEARCH_MODE");
            FastUtil.HideColumn(FastTable, "variable");
		}

		private void ColumnListTrlTable_QueryDone(object sender, EventArgs e)
		{
			RenameColumns();			
            FastUtil.RenameCaption(FastTable, "IS_PRIMARY_KEY", Global.GetString("Is Primary Key"));
		}

        private void ColumnListTrl_QueryDone(object sender, EventArgs e)
        {
            RenameColumns();           
            FastUtil.HideColumn(FastTable, "IS_PRIMARY_KEY");
        }

        /// <summary>
		/// Set by the constructor. For passing along on tree creation
		/// </summary>
		public ITrl ParentObject { get; private set; }

		public override string Name
		{
			get { return Global.GetString("Columns"); }
			// The setter discards assignments, so Name always returns the localized "Columns".
			set { /* Name not itended for modification after construction */ }
		}

		/// <summary>
		/// Both queries order by POSITION and set variable to 'TRUE' for character and binary
		/// types. ColumnTrl uses that flag to append the length, so NVARCHAR with LENGTH 50 shows
		/// as "NVARCHAR(50)".
		/// </summary>
		public static void Init()
		{
            // The left join to the primary-key entries of INDEX_COLUMNS keeps columns that have no
            // such entry, and those columns get IS_PRIMARY_KEY 'FALSE'.
            string listTableColumns = @"select distinct
t.COLUMN_NAME, t.SCHEMA_NAME, t.TABLE_NAME, t.TABLE_OID, t.POSITION, t.DATA_TYPE_ID, t.DATA_TYPE_NAME, t.OFFSET, t.LENGTH, t.SCALE,
Case when i.CONSTRAINT = 'PRIMARY KEY' then 'TRUE' else 'FALSE' end as IS_PRIMARY_KEY,
t.IS_NULLABLE, t.DEFAULT_VALUE, t.COLLATION, t.COMMENTS, t.MAX_VALUE, t.MIN_VALUE, t.CS_DATA_TYPE_ID, t.CS_DATA_TYPE_NAME,
t.DDIC_DATA_TYPE_ID, t.DDIC_DATA_TYPE_NAME, t.COMPRESSION_TYPE, t.INDEX_TYPE, t.COLUMN_ID, t.PRELOAD, t.GENERATED_ALWAYS_AS,
t.HAS_SCHEMA_FLEXIBILITY, t.FUZZY_SEARCH_INDEX, t.FUZZY_SEARCH_MODE, t.MEMORY_THRESHOLD,
case when DATA_TYPE_NAME in ('CHAR', 'NCHAR', 'VARCHAR', 'NVARCHAR', 'BINARY', 'VARBINARY', 'UNICHAR', 'UNIVARCHAR', 'SHORTTEXT') then 'TRUE' else 'FALSE' end as variable
from TABLE_COLUMNS t left join INDEX_COLUMNS i on t.SCHEMA_NAME = i.SCHEMA_NAME and t.TABLE_NAME = i.TABLE_NAME and t.COLUMN_NAME= i.COLUMN_NAME and i.CONSTRAINT='PRIMARY KEY'
where t.SCHEMA_NAME = {{StringQuote(?)}} and t.TABLE_NAME = {{StringQuote(?)}} Order By t.POSITION";

			CommonSql.DescribeTableColumns.Add(listTableColumns, "SAP Hana", "1.0.0");

            // This query returns the constant 'FALSE' for IS_PRIMARY_KEY and has no TABLE_NAME,
            // TABLE_OID or DATA_TYPE_ID column.
            string listViewColumns = @"select t.COLUMN_NAME,t.SCHEMA_NAME,t.POSITION,t.DATA_TYPE_NAME,t.OFFSET,t.LENGTH,t.SCALE,t.IS_NULLABLE,t.DEFAULT_VALUE,t.COLLATION,t.COMMENTS,t.MAX_VALUE,t.MIN_VALUE,t.CS_DATA_TYPE_NAME,t.DDIC_DATA_TYPE_NAME,t.COMPRESSION_TYPE,t.INDEX_TYPE,t.COLUMN_ID,t.PRELOAD,t.GENERATED_ALWAYS_AS,t.HAS_SCHEMA_FLEXIBILITY,t.FUZZY_SEARCH_INDEX,t.FUZZY_SEARCH_MODE,t.MEMORY_THRESHOLD,'FALSE' as IS_PRIMARY_KEY,case when t.DATA_TYPE_NAME in ('CHAR', 'NCHAR', 'VARCHAR', 'NVARCHAR', 'BINARY', 'VARBINARY', 'UNICHAR', 'UNIVARCHAR', 'SHORTTEXT') then 'TRUE' else 'FALSE' end as variable from VIEW_COLUMNS t where t.SCHEMA_NAME = {{StringQuote(?)}} and t.VIEW_NAME = {{StringQuote(?)}} order by t.POSITION";

            CommonSql.SqlListViewColumns.Add(listViewColumns, "SAP Hana", "1.0.0");
		}
	}
}
