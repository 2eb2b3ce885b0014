/*
 * Defines what an exceptions form exposes to callers: a read-write connection, five settable lists
 * of tablespace, table and index exception rows, a call taking a flag and a caption, and a tab
 * refresh.
 */
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions
{
    public interface IDB2ExceptionsForm
    {
        void ActivateThread(bool start, string caption);

        IConnection Connection { get; set; }

        IList<SpaceAdminTablespace> TablespaceExceptionList { get; set; }

        IList<TableExceptions> TableExceptionsList { get; set; }

        IList<IndexExceptions> IndexExceptionsList { get; set; }

        /// <summary>
        /// IndexCardList and IndexUnusedList hold the same IndexExceptions element type as
        /// IndexExceptionsList.
        /// </summary>
        IList<IndexExceptions> IndexCardList { get; set; }

        IList<IndexExceptions> IndexUnusedList { get; set; }

        void RefreshSelectedTabPage();
    }
}
