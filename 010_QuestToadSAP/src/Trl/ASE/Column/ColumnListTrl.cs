/*
 * Lists the columns of one ASE table and turns each result row into a ColumnTrl. The constructors
 * set the query: either the DescribeTableColumns query registered by Init or one the caller passes
 * in. They bind the parser's DatabaseObject and Extra[0] as the two parameters, and they hook
 * QueryDone. After each fill, QueryDone rewrites the default text of each row into a value, a bind
 * name and a type code in column 14. It also decides whether the Compressed column is shown, then
 * hides helper columns and sets localized captions. CreateColumnTrl then reads each row by
 * position and by name, may run an extra lookup for an encryption key's owner and name, and builds
 * a ColumnData for a ColumnTrl.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Doe.ASE.Table;
using Quest.Toad.Util;

using Quest.FastData;
using Quest.FastData.Trl;

using Quest.Toad.SAP.Util;

namespace Quest.Toad.SAP.Trl.ASE.Column
{
  /// <summary>
  /// Run order for one listing: PreExecuteCommand switches database, the query fills FastTable,
  /// QueryDone normalizes rows, and CreateColumnTrl is then called per row.
  /// </summary>
  public sealed class ColumnListTrl: ShowListTrl
  {
    /// <summary>
    /// Builds the parser from database, table, owner and columnType, then wires the query, its
    /// parameters and both callbacks. QueryDone is hooked so every fill is post-processed before
    /// rows are turned into columns.
    /// </summary>
    public ColumnListTrl(string database, string tableName, string owner, string columnType, IConnection conn):
      base(TrlStrings.CreateNewStringTrl(typeof(ColumnListTrl), database, tableName, owner, null, columnType, null, conn), conn)
    {
      this.Sql = CommonSql.DescribeTableColumns;
      // The order matches the two StringQuote(?) placeholders in the Init query: the object name
      // first, then the user name given to user_id.
      this.Parameters = new object[] { this.Parser.DatabaseObject,
                                       this.Parser.Extra[0]};
      this.ShowCallback = new ShowTrlCallback(CreateControl);
      this.CreateTrlCallback = new CreateTrlCallback(CreateColumnTrl);

      this.QueryDone += new EventHandler(ColumnListTrl_QueryDone);
    }

    /// <summary>
    /// Same wiring as the other constructor, but with a caller-supplied query. That query must
    /// return the same positions 0 to 14 and column names, because QueryDone and CreateColumnTrl
    /// index rows both ways.
    /// </summary>
    public ColumnListTrl(string database, string tableName, string owner, string columnType, IConnection conn, Quest.Toad.Db.Sql sql)
      : base(TrlStrings.CreateNewStringTrl(typeof(ColumnListTrl), database, tableName, owner, null, columnType, null, conn), conn)
    {
      this.Sql = sql;
      this.Parameters = new object[] { this.Parser.DatabaseObject,
                                       this.Parser.Extra[0]};
      this.ShowCallback = new ShowTrlCallback(CreateControl);
      this.CreateTrlCallback = new CreateTrlCallback(CreateColumnTrl);

      this.QueryDone += new EventHandler(ColumnListTrl_QueryDone);
    }

    /// <summary>
    /// Works on the sender's table, not on this instance's.
    /// </summary>
    private void ColumnListTrl_QueryDone(object sender, EventArgs e)
    {
      ColumnListTrl listTrl = (ColumnListTrl)sender;
      FastTable fTable = listTrl.FastTable;

      // Ends false once any row's TableCompression parses as true; after that the check stops.
      // "False" or unparsable text both leave it true, since TryParse gives false and the next
      // line negates it.
      bool compLvl = true;

      foreach (FastRow row in fTable.Rows)
      {
        // Column 12 is DefaultValue in the Init query. Null or DBNull means the column has no
        // default.
        if (row[12] != null && !(row[12] is DBNull))
        {
          // Stays true when ConstraintDefault is absent. A failed TryParse sets it false, so
          // unparsable text selects Binding below.
          bool constraintInitializationValue = true;

          if (row.Table.Columns.Contains("ConstraintDefault") && row["ConstraintDefault"] != null)
          {
            bool.TryParse(row["ConstraintDefault"].ToString(), out constraintInitializationValue);
          }

          string defVal = row[12].ToString();

          if (defVal.StartsWith("create", StringComparison.InvariantCultureIgnoreCase))
          {
            // For "create default d1 as 0" (or "create or replace default d1 as 0"), tableNameIndex
            // ends the header and asIndex is the first whole-word "as" after it. The value becomes
            // "0" and BindValueName becomes "d1".
            Match headerMatch = new Regex(@"create\s+(or\s+replace\s+)?default", RegexOptions.IgnoreCase).Match(defVal);
            int tableNameIndex = headerMatch.Index + headerMatch.Length;
            Match asMatch = new Regex(@"\sas\b", RegexOptions.IgnoreCase).Match(defVal, tableNameIndex);
            // asIndex points past the whitespace to the "a" of "as", or is -1 when no whole-word
            // "as" follows the header.
            int asIndex = asMatch.Success ? asMatch.Index + 1 : -1;
            // For "create default d1 as 0": tableNameIndex is 14, " as" matches at 17, and asIndex
            // is 18. Substring(20, 2) is " 0", which trims to "0".
            row[12] = defVal.Substring(asIndex + 2, defVal.Length - asIndex - 2).Trim();
            if(row.Table.Columns.Contains("BindValueName"))
            {
              // Substring(14, 4) of the same text is " d1 ", which trims to "d1".
              row["BindValueName"] = defVal.Substring(tableNameIndex, asIndex - tableNameIndex).Trim();  // column: BindValueName
            }

            // Column 14 is DefaultValueType, which CreateColumnTrl reads back with int.TryParse.
            row[14] = (constraintInitializationValue) ? DefaultValueTypes.Value : DefaultValueTypes.Binding;
          }
          else if (defVal.StartsWith("default", StringComparison.InvariantCultureIgnoreCase))
          {
            // The +8 skips the seven letters of "default" and one following character. "default
            // 'abc'" becomes "'abc'".
            row[12] = defVal.Substring(defVal.IndexOf("default", StringComparison.InvariantCultureIgnoreCase) + 8).Trim();
            row[14] = DefaultValueTypes.Value;
          }
        }
        else
        {
          // Text that starts with neither "create" nor "default" leaves column 14 at whatever the
          // query returned.
          row[14] = DefaultValueTypes.None;
        }

        if (compLvl && row.Table.Columns.Contains("TableCompression") && row["TableCompression"] != null)
        {
          bool.TryParse(row["TableCompression"].ToString(), out compLvl);
          compLvl = !compLvl;
        }

        // LOB columns get IsCompressed cleared. CreateColumnTrl then reads it as false, because
        // the value is no longer a bool.
        if (row.Table.Columns.Contains("IsLOB") && row["IsLOB"] is bool && ((bool)row["IsLOB"]) == true && row.Table.Columns.Contains("IsCompressed"))
        {
          row["IsCompressed"] = null;
        }
      }

      // Hiding only affects display; CreateColumnTrl still reads these columns from the rows.
      FastUtil.HideColumn(listTrl.FastTable, "CheckConstraint");
      FastUtil.HideColumn(listTrl.FastTable, "encryptname");
      FastUtil.HideColumn(listTrl.FastTable, "encryptUser");
      FastUtil.HideColumn(listTrl.FastTable, "TableCompression");
      FastUtil.HideColumn(listTrl.FastTable, "LobCompLvl");
      FastUtil.HideColumn(listTrl.FastTable, "IsLOB");

      // Captions go through Global.GetString, so the displayed names are localized. Columns that
      // are missing from the result are named the same way.
      FastUtil.RenameCaption(listTrl.FastTable, "Column_Name", Toad.Util.Global.GetString("Column name"));
      FastUtil.RenameCaption(listTrl.FastTable, "Column_ID", Toad.Util.Global.GetString("Column ID"));
      FastUtil.RenameCaption(listTrl.FastTable, "Nullable", Toad.Util.Global.GetString("Nullable"));
      FastUtil.RenameCaption(listTrl.FastTable, "Is_Identity", Toad.Util.Global.GetString("Identity"));
      FastUtil.RenameCaption(listTrl.FastTable, "Datatype", Toad.Util.Global.GetString("Data type"));
      FastUtil.RenameCaption(listTrl.FastTable, "Datatype_Length", Toad.Util.Global.GetString("Data type Length"));
      FastUtil.RenameCaption(listTrl.FastTable, "Precision", Toad.Util.Global.GetString("Precision"));
      FastUtil.RenameCaption(listTrl.FastTable, "Scale", Toad.Util.Global.GetString("Scale"));
      FastUtil.RenameCaption(listTrl.FastTable, "variable", Toad.Util.Global.GetString("Variable length"));
      FastUtil.RenameCaption(listTrl.FastTable, "onPrimaryKey", Toad.Util.Global.GetString("Part of primary key"));
      FastUtil.RenameCaption(listTrl.FastTable, "encrypted", Toad.Util.Global.GetString("Column is encrypted"));
      FastUtil.RenameCaption(listTrl.FastTable, "usertype", Toad.Util.Global.GetString("User data type"));
      FastUtil.RenameCaption(listTrl.FastTable, "DefaultValue", Toad.Util.Global.GetString("Default Value"));
      FastUtil.RenameCaption(listTrl.FastTable, "DetailLobLvl", Toad.Util.Global.GetString("LOB Compression level"));
      FastUtil.RenameCaption(listTrl.FastTable, "EKUser", Toad.Util.Global.GetString("Encryption key owner"));
      FastUtil.RenameCaption(listTrl.FastTable, "EncryptionKey", Toad.Util.Global.GetString("Encryption key name"));
      FastUtil.RenameCaption(listTrl.FastTable, "encrkeydb", Toad.Util.Global.GetString("Encryption key database"));

      // Compressed is shown only when some row reported table compression and the server is at
      // least 15.7.0; otherwise it is hidden.
      if (!compLvl && listTrl.Connection.Version >= new DatabaseVersion("15.7.0"))
      {
        FastUtil.RenameCaption(listTrl.FastTable, "IsCompressed", Toad.Util.Global.GetString("Compressed"));
      }
      else
      {
        FastUtil.HideColumn(listTrl.FastTable, "IsCompressed");
      }
      // These stay hidden even though CreateColumnTrl depends on them.
      FastUtil.HideColumn(listTrl.FastTable, "encrkeyid");
      FastUtil.HideColumn(listTrl.FastTable, "DefaultValueType");
      FastUtil.HideColumn(listTrl.FastTable, "BindValueName");
    }

    /// <summary>
    /// Called once per row through CreateTrlCallback. Int32.Parse and Boolean.Parse throw on empty
    /// or unparsable text in columns 1, 2, 3, 5 and 8 to 11, so those must always be filled.
    /// </summary>
    public static ITrl CreateColumnTrl(ITrl parent, FastRow row)
    {
      int columnID = Int32.Parse(row[1].ToString());
      bool identity = Boolean.Parse(row[3].ToString());
      int length = Int32.Parse(row[5].ToString());
      bool nullable = Boolean.Parse(row[2].ToString());
      // Precision and scale stay null when the cell is null or its text is empty, for example for
      // a column that has neither.
      int? precision = null;
      if (row[6] != null && !string.IsNullOrEmpty(row[6].ToString()))
      {
        precision = Int32.Parse(row[6].ToString());
      }
      int? scale = null;
      if (row[7] != null && !string.IsNullOrEmpty(row[7].ToString()))
      {
        scale = Int32.Parse(row[7].ToString());
      }
      bool variable = Boolean.Parse(row[8].ToString());
      bool isKey = Boolean.Parse(row[9].ToString());
      bool isEncrOrComp = Boolean.Parse(row[10].ToString());
      bool userType = Boolean.Parse(row[11].ToString());
      // A DBNull default is not null, so the steps below turn it into an empty string.
      object defaultValue = row[12];
      bool isEncrypted = Boolean.Parse(row["encrypted"].ToString());
      // The Init query selects none of encrkeyid, encrkeydb, EKUser or EncryptionKey, so with that
      // query these stay empty.
      string encrKey = string.Empty, encrDb = string.Empty;
      if (row.Table.Columns.Contains("encrkeyid"))
      {
        encrKey = row["encrkeyid"].ToString();
      }
      if (row.Table.Columns.Contains("encrkeydb"))
      {
        encrDb = row["encrkeydb"].ToString();
      }
      string ekUser = string.Empty, ek = string.Empty;

      // The key lookup runs only when a key database name is known and the server is 12.5.4 or
      // later.
      if (!string.IsNullOrEmpty(encrDb) && parent.Connection.Version >= new DatabaseVersion("12.5.4"))
      {
        int keyId;
        // Both values are formatted straight into the SQL text. The key id must therefore parse as
        // an int, and the database name may hold only identifier characters.
        if (int.TryParse(encrKey, out keyId) && IsPlainIdentifier(encrDb))
        {
          // Finds the object with id keyId in that database's sysobjects and joins sysusers to get
          // the name of its owner.
          string sql = string.Format(
                      @"select obj.name as kname,u.name as uname 
                from {0}.dbo.sysobjects obj,{0}.dbo.sysusers u 
                where u.uid=obj.uid and obj.id={1}", encrDb, keyId);
          // The lookup runs on parent.Connection.
          IConnection conn = parent.Connection;

          FastTable ft = new FastTable();
          // Only the first result row is used. With no rows, ekUser and ek stay empty and the grid
          // row is left unchanged.
          conn.Adapter(sql).Fill(ft);
          if (ft != null && ft.Rows.Count > 0)
          {
            ekUser = ft.Rows[0]["uname"].ToString();
            ek = ft.Rows[0]["kname"].ToString();
            // Writes the names back so the grid's key owner and key name columns show them.
            if (row.Table.Columns.Contains("EKUser"))
            {
              row["EKUser"] = ekUser;
            }
            if (row.Table.Columns.Contains("EncryptionKey"))
            {
              row["EncryptionKey"] = ek;
            }
          }
        }
      }
      else if (string.IsNullOrEmpty(encrDb) && parent.Connection.Version >= new DatabaseVersion("12.5.4"))
      {
        if (row.Table.Columns.Contains("EKUser") && row["EKUser"] != null)
        {
          ekUser = row["EKUser"].ToString();
        }
        if (row.Table.Columns.Contains("EncryptionKey") && row["EncryptionKey"] != null)
        {
          ek = row["EncryptionKey"].ToString();
        }
      }

      if (defaultValue != null)
      {
        string dataType = row[4].ToString();
        ITrlScheme scheme = parent.Connection.Scheme;
        string val = defaultValue.ToString();

        // The date and time types get their text passed through scheme.Unquote twice, first with
        // the flag false and then with true. All other values are stored as plain strings.
        if (dataType.Equals("date", StringComparison.InvariantCultureIgnoreCase) ||
            dataType.Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase) ||
            dataType.Equals("time", StringComparison.InvariantCultureIgnoreCase) ||
            dataType.Equals("datetime", StringComparison.InvariantCultureIgnoreCase)
            )
        {
          val = scheme.Unquote(parent.Connection, val, false);
          val = scheme.Unquote(parent.Connection, val, true);
          defaultValue = val;
        }
        else
        {
          defaultValue = defaultValue.ToString();
        }
      }

      // Column 13 is the CheckConstraint text, kept as the raw cell value, which may be DBNull.
      object cc = row[13];

      bool compressed = false;
      // Only a real bool counts. Null, which QueryDone sets for LOBs, DBNull and a missing column
      // all give false.
      if (row.Table.Columns.Contains("IsCompressed") && row["IsCompressed"] is bool)
      {
        compressed = (bool)row["IsCompressed"];
      }


      // A missing LobCompLvl column gives Off, and null or DBNull gives Default. Byte 255 gives
      // Off, and any other byte is cast directly, so 5 becomes (LOBCompressionColumnEnum)5. A
      // value that is not a byte leaves Off.
      LOBCompressionColumnEnum lobCompressionLevel = LOBCompressionColumnEnum.Off;
      if (row.Table.Columns.Contains("LobCompLvl"))
      {
        object lobCompressionValue = row["LobCompLvl"];

        if (lobCompressionValue == null || lobCompressionValue is DBNull)
        {
          lobCompressionLevel = LOBCompressionColumnEnum.Default;
        }
        else if (lobCompressionValue is Byte)
        {
          Byte lvlByte = (Byte)lobCompressionValue;

          if (lvlByte == 255)
          {
            lobCompressionLevel = LOBCompressionColumnEnum.Off;
          }
          else
          {
            lobCompressionLevel = (LOBCompressionColumnEnum)lvlByte;
          }
        }
      }

      bool isLOBDatatype = false;
      if (row.Table.Columns.Contains("IsLOB") && row["IsLOB"] is bool)
      {
        isLOBDatatype = (bool)row["IsLOB"];
      }

      ColumnData data = new ColumnData()
      {
        ColumnID = columnID,
        Identity = identity,
        Variable = variable,
        Datatype = row[4].ToString(),
        Length = length,

        AllowNull = nullable,
        Precision = precision,
        Scale = scale,
        PartOfPK = isKey,
        IsEncryptedOrCompressed = isEncrOrComp,
        IsUserDataype = userType,
        DefaultValue = defaultValue,
        CheckConstraint = cc,
        EncryptDB = encrDb,
        EncryptionKey = ek,
        EKUser = ekUser,
        isEncrypted = isEncrypted,
        Compressed = compressed,
        LobCompressionLevel = lobCompressionLevel,
        IsLOBDatatype = isLOBDatatype
      };

      // Maps 0 to None, 1 to Binding and 2 to Value. Unparsable text leaves 0 and so gives None;
      // any other number leaves DefaultValueType as ColumnData set it.
      int defValueType = 0;
      int.TryParse(row[14].ToString(), out defValueType);

      if (defValueType == 0)
      {
        data.DefaultValueType = DefaultValueTypes.None;
      }
      else if (defValueType == 1)
      {
        data.DefaultValueType = DefaultValueTypes.Binding;
      }
      else if (defValueType == 2)
      {
        data.DefaultValueType = DefaultValueTypes.Value;
      }

      // The value is the name QueryDone cut from a "create default" text, or the query's empty
      // string.
      data.BindDefaultName = row["BindValueName"].ToString();

      // The new column gets the parent parser's Schema, DatabaseObject and Extra[0], with row[0]
      // as the column name.
      ColumnTrl column = new ColumnTrl(parent.Parser.Schema, parent.Parser.DatabaseObject, parent.Parser.Extra[0], row[0].ToString(), data, parent.Connection);
      
      return column;
    }

    /// <summary>
    /// Returns true only when each character is a letter, a digit, '_', '@', '#' or '$'. "db_1"
    /// passes and "db.1" fails; an empty name returns true.
    /// </summary>
    private static bool IsPlainIdentifier(string name)
    {
      foreach (char c in name)
      {
        if (!char.IsLetterOrDigit(c) && c != '_' && c != '@' && c != '#' && c != '$')
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Reuses oldControl when CheckControl accepts it; either way the grid is bound to this trl.
    /// </summary>
    private static Control CreateControl(ShowTrl trl, Control oldControl)
    {
      BaseGridViewControl control =
        BaseGridViewControl.CheckControl(trl, oldControl, null);

      control.Trl = trl;

      return control;
    }

    /// <summary>
    /// The query reads the catalog tables unqualified, so the connection is first switched to the
    /// parser's Schema database. With an empty Schema, it runs in the current database.
    /// </summary>
    protected override void PreExecuteCommand(IDbConnection connection)
    {
      if (string.IsNullOrEmpty(this.Parser.Schema))
        return;
        connection.ChangeDatabase(this.Parser.Schema);
    }

    public override string Name
    {
      // The display name is always the localized "Columns"; the setter ignores any value.
      get => Global.GetString("Columns");
      set { }
    }

    /// <summary>
    /// Registers the default column query; it must run before the first constructor uses
    /// DescribeTableColumns.
    /// </summary>
    public static void Init()
    {
      StringBuilder sb = new StringBuilder();
      // Result positions 0 to 16 are what QueryDone and CreateColumnTrl index: 12 DefaultValue, 13
      // CheckConstraint and 14 the DefaultValueType placeholder. Lengths for usertype 34 and 35
      // are halved. onPrimaryKey is 1 when the column name equals any of the first 16 key columns
      // of a joined sysindexes row. DefaultValueType and BindValueName start as 0 and '' for
      // QueryDone to fill.
      sb.Append(@"select  
	                sc.name as Column_Name, 
	                sc.colid as Column_ID, 
	                convert(bit, isnull(sc.status, 0) & 8) as Nullable, 
	                convert(bit, isnull(sc.status, 0) &128) as Is_Identity, 
	                case when sc.usertype = -1 then sxt.xtname else st.name end as Datatype, 
	                case  
	                  when sc.usertype = 34 then sc.length/2 
	                  when sc.usertype = 35 then sc.length/2 
	                  else sc.length 
	                end 
	                AS Datatype_Length, 
	                sc.prec as 'Precision', 
	                sc.scale as Scale, 
	                convert(bit, case when st.name in ('char', 'nchar', 'varchar', 'nvarchar', 'binary', 'varbinary', 'unichar', 'univarchar') then 1 else 0 end) as variable, 
	                convert(bit, 
	                case 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,1) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,2) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,3) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,4) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,5) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,6) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,7) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,8) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,9) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,10) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,11) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,12) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,13) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,14) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,15) = sc.name then 1 
	                when index_col(db_name() + '.' + user_name(so.uid) + '.' + object_name (si.id),si.indid,16)  = sc.name then 1 
	                else 0 
	                end) onPrimaryKey, 
	                convert (bit, isnull(sc.status2, 0) & 128) as encrypted, 
                  convert (bit, case when st.usertype > 100 then 1 else 0 end) usertype, 
	                (select text from syscomments where sc.cdefault = id) as DefaultValue, 
	                (select text from syscomments where sc.domain = id and charindex('check', lower(text)) = 1) as CheckConstraint, 
	                0 as DefaultValueType, 
                  '' as BindValueName,
                  case when sc.cdefault = 0 then convert(bit, 0) else (select convert(bit, isnull(status, 0) & 8) from syscomments where sc.cdefault = id) end as ConstraintDefault
                from  
	                syscolumns sc,  
	                sysobjects so,  
	                systypes st, 
	                sysxtypes sxt, 
	                sysindexes si
                where  
	                sc.id = so.id  
	                and sc.usertype = st.usertype  
	                and so.name = {{StringQuote(?)}}
                  and so.uid = user_id({{StringQuote(?)}}) 
	                and so.id *= si.id 
                  and sc.xtype *= sxt.xtid 
	                and si.indid > 0 
	                and convert(bit, si.status & 2048) = 1 
                order by sc.colid");

      // Stored under "ASE" and "11.0.0" in DescribeTableColumns, which the first constructor uses
      // as its query.
      CommonSql.DescribeTableColumns.Add(sb.ToString(), "ASE", "11.0.0");
    }
  }
}
