using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Teradata.Trl.Utils;

namespace Quest.Toad.Teradata.Trl.TdBaseTrls
{
  /// <summary>
  /// Detail node shown as a grid (columns, parameters, indexes); each row can become a child node
  /// through the create callback. A failed statement shows its innermost message instead.
  /// </summary>
  public class TdShowListTrl : ShowListTrl, ITrlShowExtended
  {
    public TdShowListTrl(string location, IConnection conn, ShowTrlCallback showCallback, CreateTrlCallback createChild)
      : base(location, conn, showCallback, createChild)
    {
      QueryDone += QueryDone_EventHandler;
    }

    /// <summary>
    /// Called after the statement ran without an exception, to reshape the result for display.
    /// </summary>
    protected new virtual void OnQueryDone(object sender)
    {
    }

    private void QueryDone_EventHandler(object sender, EventArgs e)
    {
      if (Exception != null)
      {
        Exception x = Exception;
        while (x.InnerException != null)
          x = x.InnerException;
        CommonUtils.ReplaceDataWithMessage(FastTable, x.Message);
        Exception = null;
        return;
      }
      OnQueryDone(sender);
    }
  }
}
