/*
 * Lists the tables of one database as child nodes. The constructor picks the class's own V query
 * or the shared CommonSql.ListTables VX query, according to the non-X view setting. Init registers
 * both statements. CreateTrl maps each result row to a TableTrl beneath this node's location.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Trl.ConstraintDefinitions;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Settings;

namespace Quest.Toad.Teradata.Trl.Tables
{
  [InitStep(InitPriority.Low1)]
  public class TableListTrl : TdBaseListTrl
  {
    private static Sql listTableNonX = new Sql(typeof(TableListTrl), "ShowTables",
      "Provide all tables for a database(uses V view).");

    #region constructor

    public TableListTrl(string location, IConnection conn)
      : base(location, conn)
    {
      // With non-X views requested, the local V query is used; otherwise the shared VX query from
      // CommonSql is used.
      if (TeradataSettings.Instance.UseNonXView)
      {
        Sql = listTableNonX;
      }
      else
      {
        Sql = CommonSql.ListTables;
      }

      Description = Global.GetString("Tables {0}", Parser.Schema);
      Name = Global.GetString("Tables");
    }

    #endregion constructor

    public static void Init()
    {
      string sqlTables = SelectStatements.TablesSqlVX;
      // The VX statement is added to a shared Sql object, so any other code that uses
      // CommonSql.ListTables sees this registration too.
      CommonSql.ListTables.Add(sqlTables, "Teradata", "6.0");
      sqlTables = SelectStatements.TablesSqlV;
      listTableNonX.Add(sqlTables, "Teradata", "6.0");
    }

    #region overrides
    protected override ITrl CreateTrl(FastRow row)
    {
      // A result without a TableName column yields no child. Otherwise the trimmed, encoded name
      // is appended to this location.
      if (!row.Table.Columns.Contains("TableName"))
      {
        return null;
      }

      TableTrl trl = new TableTrl(Location + "/" + TrlParser.Encode(row["TableName"].ToString().TrimEnd()), Connection);

      return trl;
    }

    public override string Name
    {
      get
      {
        return "Tables";
      }
    }
    public override int ImageIndex
    {
      get
      {
        return 111;
      }
    }

    #endregion overrides
  }
}
