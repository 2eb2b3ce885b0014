/*
 * Lists the DB2 lock waits read from SYSIBMADM.MON_LOCKWAITS in a grid. Once the data is loaded,
 * it renames the columns and spells out the lock-mode codes. It also backs two grid actions: one
 * refreshes the list, the other forces off the applications that hold the locks. Each instance
 * copies the static query that Init builds, and CreateControl supplies the grid, whose drill-down
 * goes through CreateTrl to a TableLockTrl.
 */
using System;
using DevExpress.XtraBars;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Db;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    [DB2InitStep(Loading.InitPriority.High)]
    public sealed class DatabaseLockWaitsListTrl : ShowListTrl
    {
        //this file holds queries that only work well with DB2 v9.7 and above

        private static Sql SqlLockWaits;

        /// <summary>
        /// The base class receives CreateControl as the factory it uses to build or reuse the
        /// control that shows this list.
        /// </summary>
        public DatabaseLockWaitsListTrl(string trl, IConnection conn)
            : base(trl, conn, CreateControl)
        {
            // SqlLockWaits stays null until Init has assigned it, so Init has to run before any
            // instance is built.
            Sql = SqlLockWaits;
            Name = DB2Captions.LockWaits;
            HelpFile = "TS90.chm";
            HelpTopic = "14";
        }

        /// <summary>
        /// Reuses the previous control when it is already a BaseGridViewControl; otherwise it
        /// builds a new grid with grouping turned off and CreateTrl as its drill-down factory. In
        /// both cases the grid is pointed at the given trl before it is returned.
        /// </summary>
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control previous)
        {
            BaseGridViewControl grid;
            if (previous is BaseGridViewControl)
            {
                grid = (BaseGridViewControl)previous;
            }
            else
            {
                grid = new BaseGridViewControl(CreateTrl);
                grid.InvocationPoint = "DB2.LOCKWAITS";
                grid.Grid.AllowGroup = Grid.SettingOverride.No;
            }

            grid.Trl = trl;
            return grid;

        }

        /// <summary>
        /// Ignores the clicked row and only rewrites the type part of the list's location to
        /// LOCKWAIT, so every drill-down from the same list yields a TableLockTrl at the same
        /// location.
        /// </summary>
        public static ITrl CreateTrl(ITrl trl, FastRow row)
        {
            TrlParser parser = new TrlParser(trl.Location);
            parser.Type = "LOCKWAIT";

            string loc = parser.ToString();

            return (ITrl) new TableLockTrl(loc, trl.Connection);

        }

        /// <summary>
        /// Sets the captions first, then runs three passes that swap the code in each lock-mode
        /// column for its text, and only then hands over to base.Done.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            //  Add any caption adjustment made here
            TrlUtil.SetColumnCaptions(FastTable, new System.Collections.Generic.Dictionary<string, string>
            {
                { "HLD_APPLICATION_HANDLE", DB2Captions.HoldApp },
                { "HLD_APPLICATION_NAME", DB2Captions.HoldAppName },
                { "HLD_USERID", DB2Captions.HoldUser },
                { "LOCK_WAIT_ELAPSED_TIME", DB2Captions.WaitSeconds },
                { "LOCK_MODE", DB2Captions.Mode },
                { "LOCK_MODE_REQUESTED", DB2Captions.ModeReq },
                { "REQ_APPLICATION_HANDLE", DB2Captions.ReqApp },
                { "REQ_AGENT_TID", DB2Captions.ReqAgent },
                { "REQ_APPLICATION_NAME", DB2Captions.ReqAppName },
                { "LOCK_CURRENT_MODE", DB2Captions.OriginalMode },
                { "LOCK_NAME", DB2Captions.Name },
                { "HLD_MEMBER", DB2Captions.Member },
                { "LOCK_OBJECT_TYPE", DB2Captions.ObjectType },
                { "TABSCHEMA", DB2Captions.Schema },
                { "TABNAME", DB2Captions.Name },
                { "DATA_PARTITION_ID", DB2Captions.DataPartitionID }
            });

            // Each lock-mode column is mapped through the same m_LockModes table; for example, a
            // LOCK_MODE cell holding "IX" becomes "Intent Exclusive".
            TrlUtil.SetCellValues(FastTable, new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, string>>
            {
                { "LOCK_MODE", m_LockModes }
            });

            TrlUtil.SetCellValues(FastTable, new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, string>>
            {
                { "LOCK_MODE_REQUESTED", m_LockModes }
            });

            TrlUtil.SetCellValues(FastTable, new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, string>>
            {
                { "LOCK_CURRENT_MODE", m_LockModes }
            });

            base.Done(sender, args);
        }

        /// <summary>
        /// Finds the grid that owns the clicked item and clears its trl's cache, so the next load
        /// runs the query again. The grid's Trl must be a CachedTrl for the cast to succeed.
        /// </summary>
        public static void RefreshLockWaits(object sender, ItemClickEventArgs e)
        {
            UIActionEntry entry = Quest.Toad.ActionManagement.UIActionEntry.GetUIActionEntry(e.Item);
            var grid = entry.Instance as BaseGridViewControl;

            if(grid != null)
            {
                 ((CachedTrl)grid.Trl).InvalidateCache();
            }
        }

        /// <summary>
        /// Forces off every distinct application that holds a lock in the selected rows, then
        /// reports the list as changed so it reloads.
        /// </summary>
        public static void  ForceLockWaits(object sender, ItemClickEventArgs e)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            var grid = entry.Instance as BaseGridViewControl;

            if (grid != null)
            {
                bool ParsedSuccessfully = false;
                System.Collections.Generic.List<uint> handles = new System.Collections.Generic.List<uint>();

               // GetSelectedRows returns row indexes, and each one is turned back into its
               // FastRow.
               foreach(int i in grid.Grid.GridView.GetSelectedRows())
               {
                   uint handle = 0;
                   FastRow row = grid.Grid.GridView.GetRow(i) as FastRow;

                   // get the agent id and parse it for a UINT32 parmeter

                   string value = row["HLD_APPLICATION_HANDLE"].ToString().TrimEnd();
                   // Only values that parse as an unsigned 32-bit number count. A value of "42 "
                   // is trimmed and becomes 42, while an empty, negative or non-numeric value is
                   // skipped.
                   if (UInt32.TryParse(value, out handle))
                   {
                       ParsedSuccessfully = true;
                       // When several waits are held by the same application, its handle is added
                       // only once.
                       if (handles.IndexOf(handle) < 0)
                       {
                           handles.Add(handle);
                       }
                   }
               }

                // Only execute the FORCE APPLICATION stored procedure if there are any handles the user can FORCE
               if (ParsedSuccessfully)
               {
                   // Missing credentials become empty strings. The stored password is decrypted
                   // before it is handed to ApplicationMonitor, which connects to the database of
                   // the current connection.
                   string userName = grid.Trl.Connection.ConnectOptions.UserName != null ? grid.Trl.Connection.ConnectOptions.UserName : string.Empty;
                   string password = grid.Trl.Connection.ConnectOptions.Password != null ? grid.Trl.Connection.ConnectOptions.Password : string.Empty;
                   string database = grid.Trl.Connection.ConnectOptions.Database;
                   ApplicationMonitor am = new ApplicationMonitor(database, userName, Encryption.Decrypt(password));

                   // Force The Application
                   am.ForceApplication(handles.ToArray());

                   // refresh
                   BaseSqlTrl trl = (BaseSqlTrl)grid.Trl;
                   if (trl != null)
                   {
                       // Raises a Changed alert on the grid's trl so the display picks up the
                       // forced applications.
                       Quest.Toad.Notification.NotificationManager.DBObjectAlert(sender, trl, Quest.Toad.Notification.ObjectActivity.Changed, null);
                   }
               }
            }
        }

        /// <summary>
        /// Registers the query for the DB2 type at version 9.7, which matches the file's note about
        /// v9.7 and above.
        /// </summary>
        public static void Init()
        {
            SqlLockWaits = new Sql(
                typeof(DatabaseLockWaitsListTrl),
                "LockWaits",
                "Lock Waits",
                sLockWaitsSqlText
                , "DB2", "9.7"
            );
        }

        /// <summary>
        /// FOR FETCH ONLY WITH UR reads with uncommitted-read isolation, so listing the lock waits
        /// does not itself wait on row locks.
        /// </summary>
        private static string sLockWaitsSqlText =
            @"SELECT HLD_APPLICATION_HANDLE, HLD_APPLICATION_NAME, HLD_USERID,
         LOCK_WAIT_ELAPSED_TIME, LOCK_MODE, LOCK_MODE_REQUESTED, 
         REQ_APPLICATION_HANDLE, REQ_AGENT_TID, REQ_APPLICATION_NAME,  
         LOCK_CURRENT_MODE, LOCK_NAME, HLD_MEMBER, LOCK_OBJECT_TYPE, TABSCHEMA, TABNAME, DATA_PARTITION_ID
    FROM SYSIBMADM.MON_LOCKWAITS
     FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Maps lock-mode codes to their descriptions. The empty code stands for no lock, so a
        /// blank mode cell reads "No Lock".
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> m_LockModes = 
                new System.Collections.Generic.Dictionary<string, string>()
        {
            { string.Empty, "No Lock" }, 
            { "IS", "Intent Share" },
            { "IX", "Intent Exclusive" }, 
            { "S",  "Share" },
            { "SIX", "Share with Intent Exclusive" }, 
            { "X",  "Exclusive" },
            { "IN", "Intent None" },
            { "Z",  "Super Exclusive" }, 
            { "U",  "Update" },
            { "NS", "Scan Share" }, 
            { "NW",  "Next Key Weak Exclusive" }
        };
    }
}
