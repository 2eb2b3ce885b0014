/*
 * Lists the SQL procedures of one database as child nodes. The constructor chooses the V or VX
 * query according to the non-X view setting. Init fills both queries from the shared object query
 * with the procedure kind literal. CreateTrl maps each result row to a ProcedureTrl under this
 * node's location.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Loading;
using Quest.Toad.Teradata.Settings;

namespace Quest.Toad.Teradata.Trl.Procedures
{
  [InitStep(InitPriority.Low1)]
  public class ProcedureListTrl : TdBaseListTrl
  {
    /// <summary>
    /// return a list of the procedures for a user
    /// </summary>
    private static Sql sqlProcedureListVX = new Sql(typeof(ProcedureListTrl), "ShowProcedureListVX",
        "Provide a list of SQL procedures (uses VX view).");

    private static Sql sqlProcedureListV = new Sql(typeof(ProcedureListTrl), "ShowProcedureListV",
        "Provide a list of SQL procedures (uses V view).");

    #region constructor

    public ProcedureListTrl(string location, IConnection conn)
      : base(location, conn)
    {
      // When non-X views are requested, the V query is chosen; otherwise the VX query is used.
      // Both are filled only by Init.
      if (TeradataSettings.Instance.UseNonXView)
      {
        Sql = sqlProcedureListV;
      }
      else
      {
        Sql = sqlProcedureListVX;
      }
      Description = Global.GetString("Procedures {0}", Parser.Schema);
      Name = Global.GetString("Procedures");
    }

    #endregion constructor

    public static void Init()
    {
      // The literal 'P' is put into the {0} slot of the shared object query. The macro list puts
      // 'M' in the same slot.
      string sqlProcedure = string.Format(SelectStatements.ObjectsSqlVX, "'P'");
      sqlProcedureListVX.Add(sqlProcedure, "Teradata", "6.0");
      sqlProcedure = string.Format(SelectStatements.ObjectsSqlV, "'P'");
      sqlProcedureListV.Add(sqlProcedure, "Teradata", "6.0");
    }

    #region overrides

    protected override ITrl CreateTrl(FastRow row)
    {
      // A result that lacks a TableName column produces no child for the row.
      if (!row.Table.Columns.Contains("TableName"))
      {
        return null;
      }

      // The name is trimmed of trailing spaces and then encoded as the last segment of the child
      // location, e.g. L/ followed by the encoded name.
      ProcedureTrl trl = new ProcedureTrl(Location + "/" + TrlParser.Encode(row["TableName"].ToString().TrimEnd()), Connection);
      return trl;
    }

    public override string Name
    {
      get
      {
        return "Procedures";
      }
    }

    public override int ImageIndex
    {
      get
      {
        return 96;
      }
    }

    #endregion overrides
  }
}
