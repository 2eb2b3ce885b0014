/*
 * Base for workflow elements that also act as background tasks. The constructor asks the factory
 * for a background process tied to this instance, and Dispose releases it. The task members return
 * fixed values: the item counts as running, has no step count, cannot be cancelled and cannot be
 * clicked.
 */
using System;
using Quest.Toad.Processing;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    public abstract class BaseItem : WorkflowElement, IBackgroundTaskExtended
    {
        protected IBackgroundProcessFactory _bgProcessFactory;
        private IDisposable process;

        protected BaseItem(IBackgroundProcessFactory bgProcessFactory, Guid guid)
            : base(guid)
        {
            _bgProcessFactory = bgProcessFactory;
            // This runs before the derived constructor body, so the factory receives this instance
            // before any derived fields are set.
            process = bgProcessFactory.GetBackgroundProcess(this);
        }

        public void Dispose()
        {
            process?.Dispose();
        }

        public virtual bool CanCancel
        {
            get { return false; }
        }

        public virtual void Cancel()
        {

        }

        public int TotalSteps
        {
            get { return -1; }
        }

        public bool Processing
        {
            get { return true; }
        }

        public int FinishedSteps
        {
            get { return 0; }
        }

        public void TaskClicked()
        {
            throw new NotSupportedException();
        }

        public bool DisposeOnFinished
        {
            get { return false; }
        }

        public string FileName
        {
            get { return String.Empty; }
        }

        public bool CanClicked
        {
            get { return false; }
        }

        public abstract string Description { get; }

        public abstract bool Visible { get; }
    }
}
