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
      : base(location, connection, CreateControl, CreateChildTrl)
    {
      Sql = paramList;
      Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
      Name = Global.GetString("Parameters");
    }

    public static void Init()
    {
      paramList.Add(SelectStatements.ParamList, "Teradata", "6.0");
    }

    protected override void OnQueryDone(object sender)
    {
      FastTable table = FastTable;
      if (!table.Columns.Contains("Name"))
        return;
      foreach (FastRow row in table.Rows)
        row["Name"] = row["Name"].ToString().TrimEnd();
      CommonUtils.SetCaption(table, "CommentString", "Comment");
      CommonUtils.HideColumns(table, columnToHide);
    }

    public static Control CreateControl(ShowTrl trl, Control oldControl)
    {
      BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, CreateChildTrl);
      control.Trl = trl;
      return control;
    }

    private static ITrl CreateChildTrl(ITrl parent, FastRow row)
    {
      if (!row.Table.Columns.Contains("Name"))
        return null;
      ColumnTrl.ColumnProperties properties = new ColumnTrl.ColumnProperties();
      properties.DataType = row["Type"].ToString();
      properties.Key = false;
      properties.AllowNull = !"N".Equals(row["Nullable"].ToString());
      properties.Comment = row["CommentString"].ToString();
      return new ColumnTrl(parent.Location + "/" + TrlParser.Encode(row["Name"].ToString().TrimEnd()),
        parent.Connection, properties);
    }
  }
}
