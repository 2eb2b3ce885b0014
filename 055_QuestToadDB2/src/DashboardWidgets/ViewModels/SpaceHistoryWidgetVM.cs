/*
 * Builds, for a dashboard widget, a list of tablespace objects from the TRL collection in Trls and
 * fills each one with its history snapshots read from the QUEST.SH_TABLESPACES table. LoadData
 * clears the list, takes the connection from the first TRL, checks that the space history objects
 * exist and lets SpaceHistoryProcessTrls fill the list. Only when the objects exist and the list
 * is not empty does it query snapshots. The query's IN list is built from the listed names, and
 * each result row goes to the object matching its name and partition; objects are created for
 * pairs not yet listed.
 */
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.DB2.SpaceAdmin.ViewGrowth;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.SpaceAdmin;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    /// <summary>
    /// This class handles the retrieval to the graphical displaying of TRL table information
    /// </summary>
    public class SpaceHistoryWidgetVM : Dashboard.WidgetVM
    {
        private const string conHistoryTable = "SH_TABLESPACES";
        /// <summary>
        /// The {0} placeholder takes the quoted, comma-separated name list built in
        /// StartLoadSnapshotThread. The partition counting in LoadTablespaceSnapshots depends on
        /// rows coming ordered by timestamp, name and member. The reader takes columns by position,
        /// so the table's column order must match the ordinals read there.
        /// </summary>
        private readonly string m_TsSnapshotsSQL = "SELECT * FROM QUEST." + conHistoryTable + " WHERE TBSP_NAME IN ({0}) ORDER BY SNAP_TIMESTAMP, TBSP_NAME, MEMBER FOR FETCH ONLY WITH UR";

        #region Member Data

        private List<CaptureSpaceTsObject> m_tablespaces;
        private IConnection m_conn;
        #endregion

        /// <summary>
        /// building block constructor
        /// </summary>
        public SpaceHistoryWidgetVM() : base()
        {
        }

        /// <summary>
        /// List of current snapshots, order oldest first
        /// </summary>
        public TrlCollection Trls { get; set; }

        /// <summary>
        /// The list is created on first read. LoadData calls Clear through this property first,
        /// which makes m_tablespaces non-null before the other methods use the field directly.
        /// </summary>
        public List<CaptureSpaceTsObject> Tablespaces
        {
            get
            {
                if (m_tablespaces == null)
                {
                    m_tablespaces = new List<CaptureSpaceTsObject>();
                }
                return m_tablespaces;
            }
        }

        /// <summary>
        /// populate all, with maximum, tables in database
        /// </summary>
        private void LoadData()
        {
            // With no collection nothing is loaded and no warning is shown. A non-null but empty
            // collection ends with the warning below.
            if (Trls == null)
            {
                return;
            }
            // Passed to SpaceHistoryProcessTrls.Process as its restrict-to-graphed-data argument.
            const bool conRestrictToGraphedData = false;

            Tablespaces.Clear();
            if (Trls.Count <= 0)
            {
                ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, System.Drawing.SystemIcons.Warning, Global.ApplicationTitle, Global.GetString("Unable to obtain Tablespace information"));
                return;
            }
            // The first TRL's connection, kept in m_conn, is used for the object check, the
            // processing and the later snapshot query.
            m_conn = Trls[0].Connection;
            SpaceHistoryObjectCheck shobjCheck = new SpaceHistoryObjectCheck(m_conn);
            bool objExist = shobjCheck.CheckObjects(this);
            if (!objExist)
            {
                ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, System.Drawing.SystemIcons.Warning, Global.ApplicationTitle, Global.GetString("When Space History objects have been created refresh to populate the charts."));
            }
            if (Trls.Count > 0)
            {
                SpaceHistoryProcessTrls shProcTrls = new SpaceHistoryProcessTrls(m_conn);
                shProcTrls.Process(Trls, m_tablespaces, conRestrictToGraphedData);

                if (Tablespaces.Count > 0)
                {
                    if (objExist)
                    {
                        // The query runs only when the list has entries and the history objects
                        // exist. Otherwise the list keeps what Process added, and no query runs.
                        StartLoadSnapshotThread();
                    }
                }
            }

            // This check is also reached after the missing-objects warning, so an empty result can
            // show two warnings in a row.
            if (Tablespaces.Count <= 0)
            {
                ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, System.Drawing.SystemIcons.Warning, Global.ApplicationTitle, Global.GetString("Unable to obtain Tablespace information"));
            }
        }

        private void StartLoadSnapshotThread()
        {
            // Old snapshots are removed first so that a reload does not append rows to the ones
            // already held.
            foreach (CaptureSpaceTsObject ts in m_tablespaces)
            {
                ts.Snapshots.Clear();
            }

            string InClause = string.Empty;
            bool first = true;
            foreach (CaptureSpaceTsObject ts in m_tablespaces)
            {
                // Doubling single quotes keeps each name a literal inside the SQL string: for
                // names A and O'B the loop yields 'A', 'O''B'. A null name becomes an empty
                // literal.
                string quotedName = (ts.TablespaceName ?? string.Empty).Replace("'", "''");
                if (first)
                {
                    first = false;
                    InClause = InClause + "'" + quotedName + "'";
                }
                else
                {
                    InClause = InClause + ", '" + quotedName + "'";
                }
            }
            // The query runs on the calling thread and returns only once all rows have been read.
            bool sim = LoadTablespaceSnapshots(InClause);
        }

        /// <summary>
        /// Returns false only when a DB2Exception is raised, after reporting it. Other exceptions
        /// leave the method after the connection has been released.
        /// </summary>
        private bool LoadTablespaceSnapshots(string InClause)
        {
            bool result = true;

            //build sql
            string sql = string.Format(m_TsSnapshotsSQL, InClause);

            System.Data.IDbConnection conn = m_conn.DbWithoutTransaction();
            m_conn.RollbackConnection(conn);
            try
            {
                using (System.Data.IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (System.Data.IDataReader rdr = cmd.ExecuteReader())
                    {
                        string currentTsName = string.Empty;
                        short currentNumParts = 0;
                        while (rdr.Read())
                        {
                            IBM.Data.DB2Types.DB2TimeStamp timeStamp = (IBM.Data.DB2Types.DB2TimeStamp)rdr.GetDateTime(0);
                            string _tsname = rdr.GetString(1);
                            short _dbPartitionNum = rdr.GetInt16(2);
                            CaptureSpaceTsSnapshot snap = new CaptureSpaceTsSnapshot(timeStamp, _tsname, _dbPartitionNum);
                            snap.TBSP_ID = rdr.GetInt64(3);
                            string _tsType = rdr.GetString(4);
                            snap.TBSP_TYPE = _tsType;
                            snap.TBSP_USING_AUTO_STORAGE = rdr.GetInt16(5);
                            snap.TBSP_AUTO_RESIZE_ENABLED = rdr.GetInt16(6);
                            snap.RECLAIMABLE_SPACE_ENABLED = rdr.GetInt16(7);
                            snap.AUTO_STORAGE_HYBRID = rdr.GetInt16(8);
                            snap.TBSP_CONTENT_TYPE = rdr.GetString(9);
                            long _pageSize = rdr.GetInt64(10);
                            snap.TBSP_PAGE_SIZE = _pageSize;
                            snap.TBSP_STATE = rdr.GetString(11);
                            snap.TBSP_USED_PAGES = rdr.GetInt64(12);
                            snap.TBSP_FREE_PAGES = rdr.GetInt64(13);
                            snap.TBSP_USABLE_PAGES = rdr.GetInt64(14);
                            snap.TBSP_TOTAL_PAGES = rdr.GetInt64(15);
                            snap.TBSP_PENDING_FREE_PAGES = rdr.GetInt64(16);
                            snap.TBSP_PAGE_TOP = rdr.GetInt64(17);
                            snap.TBSP_MAX_PAGE_TOP = rdr.GetInt64(18);

                            // Resets the counter on the first row of a new name, before any new
                            // partition of that name is counted.
                            if(currentTsName != _tsname)
                            {
                                currentTsName = _tsname;
                                currentNumParts = 0;
                            }

                            //find or create
                            CaptureSpaceTsObject current = m_tablespaces.Find(_obj => _obj.TablespaceName == _tsname && _obj.TablespacePartition == _dbPartitionNum);
                            if (current == null)
                            {
                                current = new CaptureSpaceTsObject();
                                current.Name = _tsname;
                                current.TablespaceName = _tsname;
                                current.Selected = true;
                                m_tablespaces.Add(current);
                                // NumParts is raised for every new partition of a name seen in a
                                // row. With rows ordered by timestamp, name and member, a name
                                // with members 0, 1 and 2 gets 1, 2 and then 3 during the first
                                // timestamp. The count is reset above whenever the name changes.
                                AddNumParts(++currentNumParts, _tsname);
                            }
                            // These values are overwritten by every row. With rows ordered by
                            // timestamp, an object ends with the values from its latest snapshot
                            // row.
                            current.TablespacePartition = _dbPartitionNum;
                            current.PageSize = _pageSize;
                            current.Type = _tsType;
                            current.Snapshots.Add(snap);
                        }
                    }
                }
            }
            catch (IBM.Data.DB2.DB2Exception ex)
            {
                Notification.NotificationManager.Exception(this, ex);
                result = false;
            }
            finally
            {
                // This runs whether or not the read failed, handing the connection obtained from
                // DbWithoutTransaction back to m_conn.
                m_conn.Release(conn);
            }
            
            return result;
        }

        /// <summary>
        /// Writes one count to every object with the given name, so partitions added earlier are
        /// raised too. After members 0, 1 and 2 are added, all three hold 3. Objects created by
        /// Process that share the name are updated as well.
        /// </summary>
        private void AddNumParts(short NumParts, string TsName)
        {
            List<CaptureSpaceTsObject> listToUpdate = m_tablespaces.FindAll(_obj => _obj.TablespaceName == TsName);
            // Are there any tablespaces?
            if (listToUpdate.Count > 0)
            {
                foreach (CaptureSpaceTsObject _obj in listToUpdate)
                {
                    _obj.NumParts = NumParts;
                }
            }
        }

        /// <summary>
        /// No preview data is set for this widget.
        /// </summary>
        public override void SetPreviewViewModel()
        {
            return;
        }

        /// <summary>
        /// Performs no widget-specific refresh.
        /// </summary>
        protected override void RefreshDataWidgetSpecific()
        {
            return;
        }
    } // End of SpaceHistoryWidgetVM class.
} // End of namespace.
