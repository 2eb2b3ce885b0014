/*
 * Lists a macro's or procedure's parameters, or, through the protected constructor, any other list
 * built from the same kind of rows. Init registers the Teradata statement for the static Sql, and
 * the constructor binds it to the node's database and object names. OnQueryDone tidies the fetched
 * table. Each row becomes a column node through the child callback, which is also handed to the
 * grid control.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.Tables;
using Quest.Toad.Teradata.Trl.Utils;

namespace Quest.Toad.Teradata.Trl.TdBaseTrls
{
  /// <summary>
  /// Parameters of a macro or procedure, read from DBC.ColumnsV (one row per parameter in
  /// ColumnId order); each row becomes a column node.
  /// </summary>
  [InitStep(InitPriority.Low1)]
  public class TdBaseParamListTrl : TdShowListTrl
  {
    private static Sql paramList = new Sql(typeof(TdBaseParamListTrl), "ShowParamList",
      "Provide parameter list for a macro or procedure.");

    private static readonly string[] columnToHide = {
      "ColumnId", "ColumnType", "DecimalTotalDigits", "DecimalFractionalDigits",
      "ColumnLength", "UpperCaseFlag"
    };

    public TdBaseParamListTrl(string location, IConnection connection)
      : this(location, connection, paramList, Global.GetString("Parameters"), CreateChildTrl)
    {
    }

    /// <summary>
    /// Another list of DBC.ColumnsV rows (a table's columns): its statement, caption and child nodes.
    /// </summary>
    protected TdBaseParamListTrl(string location, IConnection connection, Sql sql, string name, CreateTrlCallback createChild)
      : base(location, connection, (trl, oldControl) => CreateControl(trl, oldControl, createChild), createChild)
    {
      Sql = sql;
      // The statement receives these two values in this order: the database name, then the object
      // name.
      Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
      Name = name;
    }

    public static void Init()
    {
      paramList.Add(SelectStatements.ParamList, "Teradata", "6.0");
    }

    protected override void OnQueryDone(object sender)
    {
      FastTable table = FastTable;
      // Without a Name column, the table is left exactly as it came back.
      if (!table.Columns.Contains("Name"))
        return;
      // Names are trimmed in place so that captions show no trailing blanks.
      foreach (FastRow row in table.Rows)
        row["Name"] = row["Name"].ToString().TrimEnd();
      CommonUtils.SetCaption(table, "CommentString", "Comment");
      CommonUtils.HideColumns(table, columnToHide);
    }

    public static Control CreateControl(ShowTrl trl, Control oldControl)
    {
      return CreateControl(trl, oldControl, CreateChildTrl);
    }

    private static Control CreateControl(ShowTrl trl, Control oldControl, CreateTrlCallback createChild)
    {
      BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, createChild);
      control.Trl = trl;
      return control;
    }

    private static ITrl CreateChildTrl(ITrl parent, FastRow row)
    {
      return CreateColumnTrl(parent, row, false);
    }

    /// <summary>
    /// A row's column node: a table's column carries its default value; a parameter is never a key.
    /// </summary>
    protected static ITrl CreateColumnTrl(ITrl parent, FastRow row, bool tableColumn)
    {
      // A table without a Name column yields no node (null).
      if (!row.Table.Columns.Contains("Name"))
        return null;
      ColumnTrl.ColumnProperties properties = new ColumnTrl.ColumnProperties();
      properties.DataType = row["Type"].ToString();
      // For table columns, Key keeps whatever value ColumnProperties starts with.
      if (!tableColumn)
        properties.Key = false;
      // Any value other than exactly "N", including an empty one, counts as nullable.
      properties.AllowNull = !"N".Equals(row["Nullable"].ToString());
      // Only table rows are read for "Default Value", so only table lists need that column.
      if (tableColumn)
        properties.DefaultValue = row["Default Value"];
      properties.Comment = row["CommentString"].ToString();
      // For example, parameter "P1 " under .../MYPROC becomes .../MYPROC/P1: the name is trimmed,
      // then encoded.
      return new ColumnTrl(parent.Location + "/" + TrlParser.Encode(row["Name"].ToString().TrimEnd()),
        parent.Connection, properties);
    }
  }
}
