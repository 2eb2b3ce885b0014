/*
 * Supplies a procedure's CREATE DDL through the base script node. Init registers the
 * create-procedure statement on one static Sql object that every instance shares.
 */
using Quest.FastData;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.SQLs;

namespace Quest.Toad.Teradata.Trl.Procedures
{
  [InitStep(InitPriority.Low1)]
  public sealed class ProcedureScriptTrl : TdBaseScriptTrl
  {
    private static Sql sqlProcedure = new Sql(typeof(ProcedureScriptTrl), "ShowCreateProcedureDDL",
        "Provide create procedure DDL.");

    #region constructor

    public ProcedureScriptTrl(string uri, IConnection conn)
      : base(uri, conn)
    {
      Sql = sqlProcedure;
    }
    #endregion constructor

    public static void Init()
    {
      // Until this registration runs, the shared Sql object has no statement from this class.
      sqlProcedure.Add(SelectStatements.CreateProcedureSql, "Teradata", "6.0");
    }
  }
}
