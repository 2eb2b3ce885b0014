/*
 * Shows CommandProgress state on a DevExpress bar: a BarEditItem whose editor is a progress bar,
 * and a BarButtonItem that cancels. Each index change goes through the base class first and then
 * writes the current index, as a percentage, into the bar item's EditValue. Init resets the bar to
 * its minimum and shows both items; Deinit hides them and disables the button. Clicking the button
 * disables it and raises Abort.
 */
using System;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.General.SysInterfaces.Progress;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DorleRia.General.UI.Properties;
 

namespace DorleRia.General.UI.ProgressWithCancel
{
	#region public class ProgressStatusWCancel : CommandProgress, IProgressStatus
    public class ProgressStatusWCancel : CommandProgress, IProgressStatus
    {
        #region Constructors ...
        public ProgressStatusWCancel(BarEditItem progress, BarButtonItem cancel)
        {
            ProgressItem = progress;
            ProgressCancel = cancel;
        }

        /// <summary>
        /// Leaves both items null; the setters' equality checks skip a null-to-null assignment, so
        /// no handlers are attached. ProgressItem and ProgressCancel must be assigned before Init
        /// or any index call.
        /// </summary>
        public ProgressStatusWCancel()
        {
            ProgressItem = null;
            ProgressCancel = null;
        }
        #endregion
        #region Fields
        private BarEditItem m_ProgressItem;
        private BarButtonItem m_ProgressCancel;
        private Control m_InvokedControl;
        /// <summary>
        /// Full-scale index that IndexToPercents divides by.
        /// </summary>
        public const int MaxIndexValue = 100;
        #endregion
        #region Properties
        public Control InvokedControl
        {
            get { return m_InvokedControl; }
            set
            {
                if (m_InvokedControl != value)
                {
                    m_InvokedControl = value;
                }
            }
        }
        public BarEditItem ProgressItem
        {
            get { return m_ProgressItem; }
            // Each newly assigned item gets an EditValueChanged subscription; the subscription on
            // an earlier item is not removed.
            set
            {
                if (m_ProgressItem != value)
                {
                    m_ProgressItem = value;
                    m_ProgressItem.EditValueChanged += new EventHandler(m_ProgressItem_EditValueChanged);
                }
            }
        }
        /// <summary>
        /// Casts the item's editor, so the BarEditItem must use a RepositoryItemProgressBar; any
        /// other editor type makes this throw InvalidCastException.
        /// </summary>
        public RepositoryItemProgressBar ProgressRepository
        {
            get
            {
                return (RepositoryItemProgressBar)ProgressItem.Edit;
            }
        }
        public BarButtonItem ProgressCancel
        {
            get { return m_ProgressCancel; }
            set
            {
                if (m_ProgressCancel != value)
                {
                    // The new button inherits the old button's Enabled state, or false when there
                    // was none, so replacing the button keeps the cancel availability unchanged.
                    bool bEnabled = (m_ProgressCancel != null) && m_ProgressCancel.Enabled;

                    m_ProgressCancel = value;

                    if (m_ProgressCancel.Enabled != bEnabled)
                    {
                        m_ProgressCancel.Enabled = bEnabled;
                    }

                    m_ProgressCancel.ItemClick += new ItemClickEventHandler(m_ProgressCancel_ItemClick);
                }
            }
        }
        private void m_ProgressCancel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Disabling the button first stops a second click from raising Abort again while the
            // first is handled.
            ProgressCancel.Enabled = false;
            RaiseAbort();
        }
        private void m_ProgressItem_EditValueChanged(object sender, System.EventArgs e)
        {
        }
        #endregion
        #region Interface ICommandProgress

        public override void SetIndexInterval(Interval intervalIndex)
        {
            // The base update runs first so that GetCurrentIndex returns the new position before
            // the bar is redrawn.
            base.SetIndexInterval(intervalIndex);
            ProgressItem.EditValue = IndexToPercents(GetCurrentIndex());
        }
        public override void SetIndexInterval(int nBeginIndex, int nEndIndex)
        {
            base.SetIndexInterval(nBeginIndex, nEndIndex);
            ProgressItem.EditValue = IndexToPercents(GetCurrentIndex());
        }
        public override void SetCurrentIndex(int nIndex)
        {
            base.SetCurrentIndex(nIndex);
            ProgressItem.EditValue = IndexToPercents(GetCurrentIndex());
        }
        #endregion
        #region Interface IProgressStatus

        /// <summary>
        /// Shows the cancel button but leaves its Enabled state as it is; AbortEnable switches it
        /// on.
        /// </summary>
        public virtual void Init()
        {
            ProgressItem.EditValue = ProgressRepository.Minimum;
            ProgressItem.Visibility = BarItemVisibility.OnlyInRuntime;
            ProgressCancel.Visibility = BarItemVisibility.OnlyInRuntime;
        }
        public virtual void Deinit()
        {
            ProgressItem.Visibility = BarItemVisibility.Never;
            ProgressCancel.Visibility = BarItemVisibility.Never;
            ProgressCancel.Enabled = false;
        }
        public virtual bool AbortEnable
        {
            get
            {
                return ProgressCancel.Enabled;
            }
            set
            {
                ProgressCancel.Enabled=value;
            }
        }
        public void RepaintProgress()
        {
            return;
        }
        public IProgressHelper ProgressImageHelper
        {
            get
            {
                return null;
            }
            set
            {

            }
        }
        public virtual event EventHandlerAdv Abort;

        #endregion

        #region Utils
        private void RaiseAbort()
        {
            // With no subscribers, the click only disables the button.
            if (Abort != null)
            {
                Abort(this, new EventArgsAdv());
            }
        }

        private int IndexToPercents(int nIndex)
        {
            // With MaxIndexValue at 100, the percent equals the index: 37 gives 37 / 100 * 100 +
            // 0.5 = 37.5, truncated to 37. Values are not clamped here, so the repository's range
            // decides what the bar shows.
            return (int)((nIndex / (double)MaxIndexValue) * 100 + 0.5);
        }
        private int PercentsToIndex(int nPercents)
        {
            return (int)(1 * nPercents + 0.5);
        }
        #endregion

        #region IProgressStatus Members


        public int AddProgress()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
    #endregion
} 
