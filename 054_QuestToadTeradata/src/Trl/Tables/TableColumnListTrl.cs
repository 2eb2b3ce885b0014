using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.TdBaseTrls;

namespace Quest.Toad.Teradata.Trl.Tables
{
  /// <summary>
  /// Columns of a table from DBC.ColumnsV, in ColumnId order, each with its DDL type text; every
  /// row becomes a column node (read and shown as the parameter lists are).
  /// </summary>
  [InitStep(InitPriority.Low1)]
  public class TableColumnListTrl : TdBaseParamListTrl
  {
    private static Sql columnList = new Sql(typeof(TableColumnListTrl), "ShowTableColumnList",
      "Provide column list for a table.");

    public TableColumnListTrl(string location, IConnection connection)
      : base(location, connection, columnList, Global.GetString("Columns"), CreateChildTrl)
    {
    }

    public static new void Init()
    {
      columnList.Add(SelectStatements.TableColumnListSql, "Teradata", "6.0");
    }

    private static ITrl CreateChildTrl(ITrl parent, FastRow row)
    {
      return CreateColumnTrl(parent, row, true);
    }
  }
}
