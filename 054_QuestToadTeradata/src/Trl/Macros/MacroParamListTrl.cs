/*
 * Shows a macro's parameter list. After the base class loads the parameter rows, the
 * SPParameterType column is hidden. The whole change runs inside one load-data bracket, which is
 * accepted and closed even if the base processing throws.
 */
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Trl.ColumnDefinitions;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.Utils;
using Quest.Toad.Db;


namespace Quest.Toad.Teradata.Trl.Macros
{
  public class MacroParamListTrl : TdBaseParamListTrl
  {
    #region constructors

    public MacroParamListTrl(string location, IConnection connection)
      : base(location, connection)
    {
    }

    #endregion constructors

    #region overrides

    protected override void OnQueryDone(object sender)
    {
      FastTable table = FastTable;
      table.BeginLoadData();
      try
      {
        base.OnQueryDone(sender);
        FastUtil.HideColumn(table, "SPParameterType");
      }
      finally
      {
        table.AcceptChanges();
        table.EndLoadData();
      }
    }

    #endregion overrides
  }
}
