/*
 * Supplies a table's CREATE DDL through the base script node. Init registers the statement on one
 * static Sql object that every instance shares.
 */
using Quest.FastData;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.ProductInfo;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.SQLs;

namespace Quest.Toad.Teradata.Trl.Tables
{
  [InitStep(InitPriority.Low1)]
  public sealed class TableScriptTrl : TdBaseScriptTrl
  {
    private static Sql sqlTableScript = new Sql(typeof(TableScriptTrl), "ShowCreateTableDDL",
      "Provide table create DDL.");

    #region constructor

    public TableScriptTrl(string uri, IConnection conn)
      : base(uri, conn)
    {
      Sql = sqlTableScript;
    }

    #endregion constructor

    public static void Init()
    {
      // Until this registration runs, the shared Sql object holds no statement from this class.
      sqlTableScript.Add(SelectStatements.CreateTableScriptSql, "Teradata", "6.0");
    }
  }
}
