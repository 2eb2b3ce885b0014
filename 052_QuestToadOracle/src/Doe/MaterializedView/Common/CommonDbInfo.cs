/*
 * Lists tablespace names for the current global connection. It builds a tablespaces node under the
 * current schema's location and copies the first column of each row of that node's table into an
 * ArrayList.
 */
using System;
using System.Collections;
using Quest.Toad.Oracle.Doe.MaterializedView;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Trl;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Common
{
    public sealed class CommonDbInfo
    {
        public CommonDbInfo()
        {
        }

        public static ArrayList TableSpacesList
        {
            get
            {
                ArrayList arrDb = null;

                // A new node is built on every read, so each access queries afresh rather than
                // reusing an earlier list.
                TablespacesTrl tblsTrl = new TablespacesTrl(Global.CurrentConnection.SchemaTrl.Location + "/TABLESPACES",
                    Global.CurrentConnection);

                if (tblsTrl.FastTable != null && tblsTrl.FastTable.Rows.Count > 0)
                {
                    arrDb = new ArrayList(tblsTrl.FastTable.Rows.Count);
                    foreach (Quest.FastData.FastRow fRow in tblsTrl.FastTable.Rows)
                    {
                        arrDb.Add(fRow[0]);
                    }
                }

                // Null, not an empty list, when the table is missing or has no rows, so callers
                // must check for null.
                return arrDb;
            }
        }
    }
}
