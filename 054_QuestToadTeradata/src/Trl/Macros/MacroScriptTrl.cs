/*
 * Supplies a macro's CREATE DDL. Init registers the create-macro statement on one static Sql
 * object that every instance uses. GetScript asks the base script builder for the macro component
 * kind.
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

namespace Quest.Toad.Teradata.Trl.Macros
{
  [InitStep(InitPriority.Low1)]
  public sealed class MacroScriptTrl : TdBaseScriptTrl
  {
    private static Sql sqlMacroScript = new Sql(typeof(MacroScriptTrl), "ShowCreateMacroDDL",
        "Provide create macro DDL.");

    #region constructor

    public MacroScriptTrl(string uri, IConnection conn)
      : base(uri, conn)
    {
      Sql = sqlMacroScript;
    }
    #endregion constructor

    public static void Init()
    {
      // Until this runs, the shared Sql object holds no statement, so every instance depends on
      // Init having been called first.
      sqlMacroScript.Add(SelectStatements.CreateMacroSql, "Teradata", "6.0");
    }

    internal override string GetScript()
    {
      return base.GetScript(ComponentType.KIND_MACRO);
    }
  }
}
