/*
 * Builds the script that refreshes one or more selected materialized views through
 * DBMS_MVIEW.REFRESH. Initialize binds a DbmsMviewRefreshParameters object to the property grid.
 * It then splits the incoming Trls into views to refresh and views whose refresh type is Never,
 * and sets the labels from that split. GetScript later reads whatever the grid left in the
 * parameter object and emits one anonymous PL/SQL block per refreshable view, each ending with a
 * slash line. Comment lines naming the skipped views follow the blocks. A single selected Never
 * view turns script generation off.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using Quest.Toad.Doe;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Trl.MaterializedViews;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    public sealed partial class MaterializedViewRefreshForm : OracleDoeForm
    {
        #region Class Data

        /// <summary>
        /// Edited live by the property grid; the script helpers read it only when GetScript runs,
        /// so the latest grid values are used.
        /// </summary>
        private DbmsMviewRefreshParameters _refreshParams;
        /// <summary>
        /// Holds ready-made "--" comment lines, not view names, so they can be appended to the
        /// script as they are.
        /// </summary>
        private StringCollection _neverRefreshMviews;
        /// <summary>
        /// Names of the views that get a REFRESH block, in selection order.
        /// </summary>
        private StringCollection _refreshMviews;
        /// <summary>
        /// Cleared only by FillLables when the one selected view is Never; GetScript then returns
        /// an empty ScriptInfo.
        /// </summary>
        private bool _generateScript = true;

        #endregion

        #region Class Interface

        public MaterializedViewRefreshForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Overrides

        protected override bool HandleType(ITrl trl)
        {
            // Accepts only a materialized view list from this form's own connection.
            return trl.Connection == Connection && trl is MaterializedViewListTrl;
        }

        protected override void Initialize()
        {
            // The collections must exist before DispatchMaterializedViews runs, because it adds to
            // them and then reads their counts for the labels.
            _refreshParams = new DbmsMviewRefreshParameters();
            _neverRefreshMviews = new StringCollection();
            _refreshMviews = new StringCollection();
            parametersPropertyGrid.SelectedObject = _refreshParams;

            DispatchMaterializedViews(Trls);

            Operation = Global.GetString("Refresh");
            DatabaseType = Global.GetString("Materialized View");
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo scriptInfo = new ScriptInfo();
            if (!_generateScript)
            {
                return scriptInfo;
            }
            NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Executed, Connection.TypeTrl);
            // Each view gets its own block, and the helpers must be appended in this order because
            // AtomicAndNested closes the argument list, the call and the block. For a view EMP_MV
            // with a complete refresh, the block starts with BEGIN, then DBMS_MVIEW.REFRESH(, then
            // LIST => 'EMP_MV' and METHOD => 'C'.
            foreach (string mview in _refreshMviews)
            {
                notificationInfo.Append("BEGIN\n \tDBMS_MVIEW.REFRESH(\n");
                notificationInfo.Append(RefreshedMviewsScript(mview));
                notificationInfo.Append(RefreshMethodScript());
                notificationInfo.Append(PushDeferredAndRefreshAfterErrors());
                notificationInfo.Append(ParallelismAndPurgeOprionScript());
                notificationInfo.Append(AtomicAndNested());
            }
            // Appended after all blocks, even when every view was skipped, so the script still
            // names the Never views.
            notificationInfo.Append(NeverRefreshed());
            scriptInfo.NotificationInfo.Add(notificationInfo);
            return scriptInfo;
        }

        protected override void NotifySuccess() 
        {
            ConfirmationForm.Show(Confirmations.DataUpdated, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("{0} successfully refreshed", DatabaseType));
        }
        #endregion

        #region Utilities

        private void DispatchMaterializedViews(TrlCollection mviewColl)
        {
            bool neverRefresh = false;
            if (mviewColl != null && mviewColl.Count > 0)
            {
                for (int i = 0; i < mviewColl.Count; i++)
                {
                    // Entries that are not MaterializedViewTrl are skipped here, but they still
                    // count toward the label text and the single-object check below.
                    MaterializedViewTrl mview = mviewColl[i] as MaterializedViewTrl;
                    if (mview != null)
                    {
                        neverRefresh = mview.MaterializedViewProperties.RefreshType == Enums.MaterializedViewRefreshTypeEnum.Never;
                        AddToContainer(mview.Name, neverRefresh);
                    }
                }
                // Runs after the loop because it reads how many views were put on the Never list.
                FillLables(mviewColl);
                if (mviewColl.Count == 1)
                {
                    // Only a single selection names the object; with several views DatabaseObject
                    // is left as it is.
                    DatabaseObject = mviewColl[0].Name;
                }
            }
        }

        private void AddToContainer(string mviewName, bool neverRefresh)
        {
            if (neverRefresh)
            {
                string msg = string.Format("--{0} is marked as NEVER REFRESH in the data dictionary.", mviewName);
                _neverRefreshMviews.Add(msg);
            }
            else
            {
                _refreshMviews.Add(mviewName);
            }
        }

        private void FillLables(TrlCollection mviewColl)
        {
            // The single-view branch reads index 0, which holds because the caller only gets here
            // with a count above zero.
            lblMsg.Text = mviewColl.Count > 1 ? string.Format("{0} Selected Materialized Views", mviewColl.Count) : string.Format("Materialized View {0}", mviewColl[0].Name);
            if (_neverRefreshMviews.Count == 0)
            {
                lblNote.Visible = false;
            }
            else if (_neverRefreshMviews.Count == 1 && mviewColl.Count == 1)
            {
                string tmp = "selected materialized view marked as NEVER REFRESH, and therefore can't be refreshed here.";
                lblNote.Text = string.Format("Note: The {0}", tmp);
                // With one view that can't be refreshed there is nothing to set, so the grid is
                // disabled and GetScript returns no text.
                parametersPropertyGrid.Enabled = false;
                _generateScript = false;
            }
            else
            {
                // With several views the note gives the count, e.g. "Note: 2 of selected
                // materialized views ..."; the grid stays enabled and the other views are still
                // scripted.
                string tmp="selected materialized views marked as NEVER REFRESH, and therefore can't be refreshed here.";
                lblNote.Text = string.Format("Note: {0} of {1}", _neverRefreshMviews.Count, tmp);
            }
        }

        private string RefreshedMviewsScript(string mview)
        {
            // The name goes between single quotes as it is, with no quoting or escaping added.
            return String.Format(" LIST                 => '{0}',\n", mview);
        }

        private string RefreshMethodScript()
        {
            string result = string.Empty;
            // Any value other than these three returns an empty string, so no METHOD argument is
            // written.
            if (_refreshParams.RefreshMethod == Enums.MaterializedViewRefreshMethodsEnum.FastRefresh)
            {
                result = " METHOD               => 'F',\n";
            }
            else if (_refreshParams.RefreshMethod == Enums.MaterializedViewRefreshMethodsEnum.ForceRefresh)
            {
                result = " METHOD               => '?',\n";
            }
            else if (_refreshParams.RefreshMethod == Enums.MaterializedViewRefreshMethodsEnum.CompleteRefresh)
            {
                result = " METHOD               => 'C',\n";
            }
            return result;
        }

        private string ParallelismAndPurgeOprionScript()
        {
            // PURGE_OPTION is 0 unless lazy (1) or aggressive (2) purge is chosen.
            string purgeOption = " PURGE_OPTION         => 0,\n";
            if (_refreshParams.PurgeOption == Enums.DbmsMviewPurgeOptionEnum.LazyPurge)
            {
                purgeOption = " PURGE_OPTION         => 1,\n";
            }
            else if (_refreshParams.PurgeOption == Enums.DbmsMviewPurgeOptionEnum.AggressivePurge)
            {
                purgeOption = " PURGE_OPTION         => 2,\n";
            }
            // A non-parallel choice writes PARALLELISM 1 with no HEAP_SIZE; Parallel uses Slaves
            // and HeapSize, e.g. 4 and 8 give PARALLELISM => 4 and HEAP_SIZE => 8.
            string parallelism = " PARALLELISM          => 1,\n";
            if (_refreshParams.PropagationType == Enums.DbmsMviewParallelismEnum.Parallel)
            {
                parallelism = String.Format(" PARALLELISM          => {0},\n HEAP_SIZE            => {1},\n", _refreshParams.Slaves, _refreshParams.HeapSize);
            }
            return purgeOption + parallelism;
        }

        private string PushDeferredAndRefreshAfterErrors()
        {
            string pushDeffered = _refreshParams.PushDefferedRpc ? " PUSH_DEFERRED_RPC    => TRUE,\n" : " PUSH_DEFERRED_RPC    => FALSE,\n";
            string refreshAfterErrors = _refreshParams.RefreshAfterErrors ? " REFRESH_AFTER_ERRORS => TRUE,\n" : " REFRESH_AFTER_ERRORS => FALSE,\n";
            return pushDeffered + refreshAfterErrors;
        }

        private string AtomicAndNested()
        {
            string atomicRefresh = _refreshParams.AutomicRefresh ? " ATOMIC_REFRESH       => TRUE,\n" : " ATOMIC_REFRESH       => FALSE,\n";
            // NESTED is the last argument, so it carries the closing parenthesis, END and the "/"
            // line that ends the block.
            string nested = _refreshParams.Nested ? " NESTED               => TRUE);\n END; \n/\n" : " NESTED               => FALSE);\n END; \n/\n";
            return atomicRefresh + nested;
        }

        private string NeverRefreshed()
        {
            if (_neverRefreshMviews.Count == 0) return string.Empty;
            // The two leading newlines set the comment lines apart from the last block; each entry
            // already starts with "--".
            StringBuilder sb = new StringBuilder("\n\n");
            foreach(string mview in _neverRefreshMviews)
            {
                sb.AppendLine(mview);
            }
            return sb.ToString();
        }
        #endregion
    }
}
