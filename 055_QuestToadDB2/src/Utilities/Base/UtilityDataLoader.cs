/*
 * Background worker that represents the loading of a utility dialog as an IBackgroundTask. It
 * reports a description, zero step counts and a constant Processing of true, and can be cancelled
 * once.
 */
using System.ComponentModel;
using Quest.Toad.Processing;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Utilities.Base
{
    internal class UtilityDataLoader : BackgroundWorker, IBackgroundTask
    {
        private BaseUtilForm form;
        private string description;
        private bool isCanceling;
        private bool canCancel = true;

        public UtilityDataLoader(BaseUtilForm form)
        {
            this.form = form;
            // Built once from the form, so later changes to the form's DatabaseType or
            // DatabaseObject do not reach it.
            description = string.Format("Loading {0} {1} dialog", form.DatabaseType, form.DatabaseObject);
            WorkerSupportsCancellation = true;
        }
        public string Description
        {
            get { return description; }
        }

        public bool IsCanceling
        {
            get { return isCanceling; }
        }

        public bool CanCancel
        {
            get { return canCancel; }
        }

        public int TotalSteps
        {
            get { return 0; }
        }

        public bool Processing
        {
            get { return true; }
        }

        public int FinishedSteps
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Acts only while the worker is busy and only once. It requests cancellation through
        /// CancelAsync and prefixes the description, so "Loading ..." becomes "Canceling Loading
        /// ...". It then turns CanCancel off so later calls do nothing.
        /// </summary>
        public void Cancel()
        {
            if (IsBusy && !isCanceling)
            {
                isCanceling = true;
                CancelAsync();
                description = "Canceling " + description;
                canCancel = false;
            }
        }
    }
}
