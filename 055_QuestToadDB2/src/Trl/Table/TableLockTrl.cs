/*
 * Provides handlers that give lock query results readable column captions and turn coded lock
 * values into text. TableLocksQueryDone takes the result table from the sender, captions nine
 * known columns, accepts the changes and then translates the values. DescribeTableLockColumns is
 * public and static, so any FastTable with LOCK_MODE and LOCK_STATUS columns can be translated the
 * same way.
 */
using System;

using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Db.Info;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Table
{
    public sealed class TableLockTrl : BaseSqlTrl
    {
        public TableLockTrl ( string trl ,IConnection conn )
            : base ( trl )
        {
        }

        public static void TableLocksQueryDone ( object sender ,EventArgs e )
        {
            // When the sender yields no table, the handler returns without doing anything.
            FastTable dt = TrlUtil.GetDataTable ( sender );
            if ( dt == null ) return;

            TrlUtil.SetColumnCaption(dt, "APPLICATION_HANDLE", DB2Captions.ApplicationHandle);
            TrlUtil.SetColumnCaption(dt, "MEMBER", DB2Captions.Member);
            TrlUtil.SetColumnCaption(dt, "LOCK_OBJECT_TYPE", DB2Captions.ObjectType);
            TrlUtil.SetColumnCaption(dt, "LOCK_MODE", DB2Captions.Mode);
            TrlUtil.SetColumnCaption(dt, "LOCK_STATUS", DB2Captions.Status);
            TrlUtil.SetColumnCaption(dt, "LOCK_COUNT", DB2Captions.Count);
            TrlUtil.SetColumnCaption(dt, "LOCK_HOLD_COUNT", DB2Captions.HoldCount);
            TrlUtil.SetColumnCaption(dt, "TBSP_ID", DB2Captions.TbspId);
            TrlUtil.SetColumnCaption(dt, "TAB_FILE_ID", DB2Captions.FileId);

            // Captions are committed first, and the value translation runs afterwards.
            dt.AcceptChanges ();
            DescribeTableLockColumns ( dt );
        }

        public static void DescribeTableLockColumns(FastTable dt)
        {
            // Each pair maps a raw lock-mode code to its text. The empty-string pair covers a
            // blank mode, shown as "No Lock".
            TrlUtil.TranslateColumn(dt, "LOCK_MODE", new String[,]
        		                                         {
        		                                             {"","No Lock"},
        		                                             {"IS","Intent Share"},
        		                                             {"IX","Intent Exclusive"},
        		                                             {"S","Share"},
        		                                             {"SIX","Share with Intent Exclusive"},
        		                                             {"X","Exclusive"},
        		                                             {"IN","Intent None"},
        		                                             {"Z","Super Exclusive"},
        		                                             {"U","Update"},
        		                                             {"NS","Scan Share"},
        		                                             {"NW","Next Key Weak Exclusive"},
        		                                         });
            // A blank status is shown as "Unknown". "G", "C" and "W" are shown as granted,
            // converting and waiting.
            TrlUtil.TranslateColumn(dt, "LOCK_STATUS", new String[,]
        		                                           {
        		                                               {"","Unknown"},
        		                                               {"G","Granted"},
        		                                               {"C","Converting"},
        		                                               {"W","Waiting"},
        		                                           });
        }
    }
}
