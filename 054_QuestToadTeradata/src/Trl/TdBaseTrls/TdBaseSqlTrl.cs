using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Teradata.Trl.Utils;

namespace Quest.Toad.Teradata.Trl.TdBaseTrls
{
  /// <summary>
  /// Node whose data is one registered statement run on the Teradata connection. The statements
  /// take the node's database and object names as their "?" parameters. When the statement fails
  /// the data becomes the error message and OnQueryDone is skipped.
  /// </summary>
  public class TdBaseSqlTrl : SqlTrl
  {
    public TdBaseSqlTrl(string location, IConnection conn)
      : base(location, conn)
    {
      QueryDone += QueryDone_EventHandler;
    }

    /// <summary>
    /// Called after the statement ran without an exception, to reshape the result for display.
    /// </summary>
    protected new virtual void OnQueryDone(object sender)
    {
    }

    protected virtual void QueryDone_EventHandler(object sender, EventArgs e)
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
