/*
 * Lists the macros of one database as child nodes. The constructor picks one of two query objects
 * according to the non-X view setting. Init fills both query objects from the shared object query,
 * using the macro kind literal. CreateTrl turns each result row into a MacroTrl placed under this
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

namespace Quest.Toad.Teradata.Trl.Macros
{
  [InitStep(InitPriority.Low1)]
  public class MacroListTrl : TdBaseListTrl
  {
    /// <summary>
    /// return a list of the macros for a user
    /// </summary>
    private static Sql sqlMacroListVX = new Sql(typeof(MacroListTrl), "ShowMacroListVX",
        "Provide a list of macros (uses VX view).");

    private static Sql sqlMacroListV = new Sql(typeof(MacroListTrl), "ShowMacroListV",
        "Provide a list of macros (uses V view).");

    #region constructor

    public MacroListTrl(string location, IConnection conn)
      : base(location, conn)
    {
      // The V query is used when the setting asks for non-X views, and the VX query otherwise.
      // Neither query object holds a statement until Init has run.
      if (TeradataSettings.Instance.UseNonXView)
      {
        Sql = sqlMacroListV;
      }
      else
      {
        Sql = sqlMacroListVX;
      }
      Description = Global.GetString("Macros {0}", Parser.Schema);
      Name = Global.GetString("Macros");
    }

    #endregion constructor

    public static void Init()
    {
      // The quoted literal 'M' fills the {0} slot of the shared object query. ProcedureListTrl
      // fills the same slot with 'P', so each list gets its own kind.
      string sqlMacro = string.Format(SelectStatements.ObjectsSqlVX, "'M'");
      sqlMacroListVX.Add(sqlMacro, "Teradata", "6.0");
      sqlMacro = string.Format(SelectStatements.ObjectsSqlV, "'M'");
      sqlMacroListV.Add(sqlMacro, "Teradata", "6.0");
    }

    #region overrides

    protected override ITrl CreateTrl(FastRow row)
    {
      // If the result has no TableName column, the row yields no child node.
      if (!row.Table.Columns.Contains("TableName"))
      {
        return null;
      }

      // The trailing padding is trimmed before encoding. For example, a name "Payroll   " under
      // location L gives the child location L/ followed by the encoded "Payroll".
      MacroTrl trl = new MacroTrl(Location + "/" + TrlParser.Encode(row["TableName"].ToString().TrimEnd()), Connection);
      return trl;
    }

    public override string Name
    {
      get
      {
        return "Macros";
      }
    }

    public override int ImageIndex
    {
      get
      {
        return 789;
      }
    }

    #endregion overrides
  }
}
