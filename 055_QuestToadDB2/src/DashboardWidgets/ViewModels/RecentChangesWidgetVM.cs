/*
 * Loads recent modification stamps for DB2 objects on a background worker and lists the objects
 * newest first, each with a relative "ago" date. RefreshDataWidgetSpecific starts a new
 * BackgroundWorker on every call. Its DoWork handler asks the connection's DB2 version control
 * extension for the stamps and hands the dictionary to the completion handler through e.Result.
 * The completion handler rebuilds AccessedObjects and clears IsLoading. SetPreviewViewModel fills
 * the same collection with generated sample rows.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Quest.Toad.DB2;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    public class RecentChangesWidgetVM : Quest.Toad.Dashboard.WidgetVM
    {
        public RecentChangesWidgetVM()
        {
            AccessedObjects = new ObservableCollection<ChangedObject>();
        }

        BackgroundWorker bwObjectsLoader;

        /// <summary>
        /// Runs on the worker thread. The cast throws InvalidCastException if the connection's
        /// extension is not a DB2VersionControlExtension. The ordering and row-limit flag is set on
        /// the extension before the query runs.
        /// </summary>
        void LoadObjectsForConnection(object sender, DoWorkEventArgs e)
        {
            ITrl scopeTrl = null; // for all DB2 objects 
            DB2VersionControlExtension db2ext = (DB2VersionControlExtension)Connection.GetVersionControlExtension();
            db2ext.EnableOrderByDateAndLimitRows = true;
            IDictionary<ITrl, System.DateTime?> result = RunLoadingDataMethod(() => db2ext.GetLastModificationStamps(scopeTrl), scopeTrl);
            e.Result = result;
        }

        /// <summary>
        /// A null result leaves the existing list untouched but still clears IsLoading. Sorting a
        /// nullable DateTime in descending order puts null stamps last, so objects without a date
        /// end up at the bottom with no pretty text.
        /// </summary>
        void bwObjectsLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = (IDictionary<ITrl, System.DateTime?>)e.Result;
            if (result != null)
            {
                AccessedObjects.Clear();
                foreach (var o in result.OrderByDescending(key => key.Value))
                {
                    ChangedObject changed = new ChangedObject(o.Key);
                    if (o.Value.HasValue)
                    {
                        changed.InvalidateDatePretty = System.PrettyDateConverter.ToPrettyDateString(o.Value.Value, " ago");
                    }
                    AccessedObjects.Add(changed);
                }
            }
            IsLoading = false;
        }

        #region UI specific code ===================
        public ObservableCollection<ChangedObject> AccessedObjects
        {
            get;
            set;
        }

        /// <summary>
        /// The loop runs for i from 2 to 50, so it appends 49 samples without clearing first. Each
        /// sample is dated i hours back, giving dates from 2 to 50 hours ago, and its name uses the
        /// first ten characters of a new GUID.
        /// </summary>
        public override void SetPreviewViewModel()
        {
            for (int i = 2; i <= 50; i++)
            {
                ChangedObject o = new ChangedObject();
                o.Name = string.Format("SCHEMA{0}.OBJ{1}", i, System.Guid.NewGuid().ToString().Substring(0, 10));
                o.ImageIndex = 111;
                o.InvalidateDatePretty = System.PrettyDateConverter.ToPrettyDateString(System.DateTime.Now.Subtract(System.TimeSpan.FromHours(i)), " ago");
                AccessedObjects.Add(o);
            }
        }

        protected override void RefreshDataWidgetSpecific()
        {
            bwObjectsLoader = new BackgroundWorker();
            bwObjectsLoader.DoWork += new DoWorkEventHandler(LoadObjectsForConnection);
            bwObjectsLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwObjectsLoader_RunWorkerCompleted);
            bwObjectsLoader.RunWorkerAsync();
        }
        #endregion
    }

    public class ChangedObject : TrlContextMenuSupportVM
    {
        public ChangedObject()
        {
        }

        public ChangedObject(ITrl trl)
            : base(trl)
        {
        }

        public string InvalidateDatePretty
        {
            get;
            set;
        }
    }
}
