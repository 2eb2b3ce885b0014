/*
 * A WinForms user control that displays several parallel sub-progresses as grid rows, an overall
 * progress bar, an elapsed-time label and tabs for warnings and conflicts. Callers add
 * sub-progresses with AddProgress, then update the CommandProgress objects returned by
 * GetSubProgress and call RepaintProgress. Repainting turns each sub-progress interval into a
 * 0–100 percentage on its row and sums those into the overall bar, whose maximum is 100 per
 * sub-progress. Init, Deinit and RepaintProgress move their work onto the UI thread with
 * BeginInvoke once the handle exists. Errors and step-66 messages are appended to the warnings tab
 * and raise events the host uses to show a close button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.General.SysInterfaces.Progress;
using DorleRia.General.UI.Properties;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
    public partial class ProgressWListCtrl : UserControlStyled, IMultiProgress, IProgressStatus, ICommandProgress, ISynchronizedObj
    {
        /// <summary>
        /// Index into ilStates for the row icon shown when a sub-progress sits at its Begin index;
        /// ICON_FINISH is the icon for reaching End.
        /// </summary>
        private const int ICON_BEGIN = 4;
        private const int ICON_FINISH = 5;

        /// <summary>
        /// Set to true by Init; the shown code never resets it.
        /// </summary>
        public bool IsActive;
        /// <summary>
        /// Grid rows, one ProgressRootItem per sub-progress. Index i here matches index i in
        /// m_CommandProgressList, because AddProgress and ClearSubProgresses change both lists
        /// together.
        /// </summary>
        private ArrayList m_RootItems;
        /// <summary>
        /// Shallow copy of the last list passed to SetExtendedErrorPage, used as the conflicts
        /// grid's data source.
        /// </summary>
        private ArrayList m_ConflictItems;
        private List<CommandProgress> m_CommandProgressList;
        private CNSParameters m_linkParameters;
        private int mIssueCount = 0;
        private int mErrorCount = 0;
        /// <summary>
        /// Overall bar position seen at the previous repaint. RepaintProgress compares against it
        /// to skip grid and control refreshes when nothing moved.
        /// </summary>
        private int m_CurrMainIndex = 0;
        /// <summary>
        /// Start time for the elapsed-time label; ResetProgress sets it.
        /// </summary>
        private DateTime dtimeStart;
        private bool m_UseIssuesFoundImage;
        private bool m_AbortEnable = true;

        /// <summary>
        /// The designer builds the controls first, because InitializeComponentOwn configures
        /// tpIssues, lblOverall and xtcProgressState.
        /// </summary>
        public ProgressWListCtrl()
        {
            InitializeComponent();
            InitializeComponentOwn();
        }

        public int ProgressPanelHeight
        {
            get
            {
                return gcProgressPanel.Height;
            }
        }

        public bool ListVisible
        {
            get
            {
                return xtcProgressState.Visible;
            }
            set
            {
                xtcProgressState.Visible = value;
            }
        }

        /// <summary>
        /// When true, RepaintProgress_Do recomputes every row from its sub-progress. When false, it
        /// only re-sums the row statuses already stored.
        /// </summary>
        private bool m_FullRefresh = true;
        public bool FullRefresh
        {
            set
            {
                m_FullRefresh = value;
            }
            get
            {
                return m_FullRefresh;
            }
        }

        public CNSParameters LinkParameters
        {
            set { this.m_linkParameters = value; }
            get { return this.m_linkParameters; }
        }

        private CommandProgress m_cmdprogressSource;
        private CommandProgress m_cmdprogressTarget;

        /// <summary>
        /// Sub-progress 0. The constructor creates it, so it exists unless ClearSubProgresses has
        /// run.
        /// </summary>
        public ICommandProgress CmdProgressSource
        {
            get
            {
                return this.GetSubProgress(0);
            }
        }

        public ICommandProgress CmdProgressTarget
        {
            get
            {
                return this.GetSubProgress(1);
            }
        }

        /// <summary>
        /// BeginInvoke needs a window handle. Before the handle exists, Init and Deinit drop their
        /// work when called off the UI thread, and RepaintProgress runs it directly.
        /// </summary>
        public bool IsInvokeAccepted
        {
            get
            {
                return this.IsHandleCreated;
            }
        }

        public virtual event EventHandlerAdv Abort;

        public event EventHandlerAdv OnCloseButtonShowed;
        public event EventHandlerAdv AbortEnabledChanged;

        public event EventHandlerAdv OnInit;
        public event EventHandlerAdv OnDeinit;

        #region inits and close
        /// <summary>
        /// Abort is disabled before the event is raised, so AbortEnabledChanged fires first. A
        /// second DoAbort call still raises Abort again.
        /// </summary>
        public void DoAbort()
        {
            AbortEnable = false;
            if (Abort != null)
            {
                Abort(this, new EventArgsAdv());
            }
        }

        /// <summary>
        /// Passes the requested visibility to handlers in the event args' Tag as a bool.
        /// </summary>
        private void DoShowCloseButton(bool state)
        {
            if (OnCloseButtonShowed != null)
            {
                EventArgsAdv tag = new EventArgsAdv();
                tag.Tag = state;
                OnCloseButtonShowed(this, tag);
            }
        }

        /// <summary>
        /// Creates two default sub-progresses, each ranging from 0 to 100. This guarantees indexes
        /// 0 and 1 exist for CmdProgressSource, CmdProgressTarget, IsSynchronized and SyncRoot.
        /// </summary>
        private void InitializeComponentOwn()
        {
            m_RootItems = new ArrayList();
            m_CommandProgressList = new List<CommandProgress>();

            tpIssues.PageVisible = false;

            this.AddProgress(Properties.Resources.Common_UI_Progress_DefaultProgress1_Text,
                            Properties.Resources.Common_UI_Progress_InitProgress_DefaultText,
                            0, 100);

            this.AddProgress(Properties.Resources.Common_UI_Progress_DefaultProgress2_Text,
                            Properties.Resources.Common_UI_Progress_InitProgress_DefaultText,
                            0,
                            100);



            lblOverall.Text = Properties.Resources.Common_UI_Progress_InitProgressState_Text;

            // Ticks once per second to update the elapsed-time label. SetProgressState starts and
            // stops the timer.
            m_timer.Interval = 1000;
            m_timer.Tick += new EventHandler(m_timer_Tick);

            this.xtcProgressState.Resize += new EventHandler(xtcProgressState_Resize);
        }

        /// <summary>
        /// Status cells are bound to a progress bar, but their caption shows the row's StatusText
        /// instead of the number; a null text becomes empty.
        /// </summary>
        private void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == gcStatus)
            {
                GridView view = (GridView)sender;
                string status = (string)view.GetRowCellValue(view.GetRowHandle(e.ListSourceRowIndex), view.Columns["StatusText"]);
                e.DisplayText = status == null ? string.Empty : status;
            }

        }

        string m_sWarnings = "";
        string m_sLogPath = "";

        /// <summary>
        /// Each warning is appended to m_sWarnings and the memo is rebuilt from it. The log path
        /// line is added only to the memo text, so it stays below the newest warning instead of
        /// piling up once per warning.
        /// </summary>
        private void NewWarning(string item)
        {
            if (!this.tpIssues.PageVisible)
            {
                this.tpIssues.PageVisible = true;
            }

            mIssueCount++;
            m_sWarnings += item + "\r\n";
            meWarnings.Text = m_sWarnings;
            if ((!string.IsNullOrEmpty(m_sLogPath)))
            {
                meWarnings.Text += "\r\nLog path: " + m_sLogPath + "\r\n";
            }

            // Switches to the issues tab whenever some tab is selected, so each new warning brings
            // it into view.
            if (xtcProgressState.SelectedTabPage != null && xtcProgressState.SelectedTabPage != this.tpIssues)
            {
                this.xtcProgressState.SelectedTabPage = this.tpIssues;
}
        }

        private void gridView3_DoubleClick(object sender, EventArgs e)
        {
            // The gcMessageText column is bound to the ObjState field; its display text for the
            // focused row is shown in a message box.
            string s = gridView3.GetFocusedRowCellDisplayText(this.gcMessageText);

            if (!string.IsNullOrEmpty(s))
            {
                MessageBox.Show(gridView3.GetFocusedRowCellDisplayText(this.gcMessageText));
            }
        }
        #endregion

#region IProgressStatus Members

        #region actions

        /// <summary>
        /// Resets every sub-progress to its Begin index and the counters, then shows the init
        /// caption in the Active state, which starts the elapsed timer, and raises OnInit.
        /// </summary>
        private void Init_Do()
        {
            this.ResetProgress();
            this.SetProgressState(Properties.Resources.Common_UI_Progress_InitProgressState_Text, ProgressStateInd.Active);
            if (OnInit != null)
            {
                OnInit(this, new EventArgsAdv());
            }
        }

        /// <summary>
        /// Sets the overall bar's maximum to 100 per sub-progress. With two sub-progresses that
        /// gives 0..200, matching the sum that GetCurrentIndexBySubProgresses returns.
        /// </summary>
        private void ResetProgress()
        {
            gcProgress.DataSource = m_RootItems;
            gcProgress.RefreshDataSource();
            pbError.Visible = false;
            this.xtcProgressState.SelectedTabPage = tpProgress;


            this.progressBarControl1.Position = 0;
            this.progressBarControl1.Properties.Minimum = 0;
            this.progressBarControl1.Properties.Maximum = m_CommandProgressList.Count * 100;
            for (int i = 0; i < SubProgressCount(); i++)
            {
                ((CommandProgress)m_CommandProgressList[i]).SetCurrentIndex(((CommandProgress)m_CommandProgressList[i]).GetIndexInterval().Begin);
            }

            // Both counters and the start time are reset here, so the elapsed time counts from the
            // latest Init.
            mIssueCount = 0;
            mErrorCount = 0;

            dtimeStart = DateTime.Now;

            // A full refresh recomputes the rows from the intervals just reset.
            RepaintProgress(true);
        }

       System.Windows.Forms.Timer m_timer=new System.Windows.Forms.Timer();
        /// <summary>
        /// The resource format receives hours, a "0" pad or empty string, minutes, a pad and
        /// seconds. At 1:05:30 the arguments are 1, "0", 5, "", 30, so minutes show as 05; hours
        /// are not padded. If formatting throws, the label is cleared.
        /// </summary>
        private void m_timer_Tick(object sender, EventArgs e)
        {
            try
            {
                TimeSpan ts = DateTime.Now - dtimeStart;
                lblTimeInfo.Text = string.Format(Properties.Resources.Common_UI_Progress_Time_Format, ts.Hours,
                                        ts.Minutes <= 9 ? "0" : "",
                                        ts.Minutes,
                        
                                        ts.Seconds <= 9 ? "0" : "",
                                        ts.Seconds);

            }
            catch 
            {
                lblTimeInfo.Text = "";
            }

        }


        /// <summary>
        /// Appends iCount new CommandProgress objects; a count of zero or less adds none.
        /// </summary>
        private void CreateCommandProgresses(int iCount)
        {
            for (int i = 1; i <= iCount; i++)
            {
                this.m_CommandProgressList.Add(new CommandProgress());
            }
        }

        /// <summary>
        /// Produces a display name for a connection. A missing connection gives the no-connection
        /// text. A fake connection with a name gets the snap suffix, and a fake one without a name
        /// gets the snapshot text. Any result that is still empty falls back to the no-connection
        /// text.
        /// </summary>
        public static string PrintConnection(ConnectionOptions co)
        {
            if (co.NotExists)
            {
                return Resources.Schema_UI_Main_NoConnection;
            }

            string sResult = co.GetFullDef(".");
            if (co.IsFake)
            {
                if (sResult != string.Empty)
                    sResult = sResult + " " + Resources.Schema_UI_Main_ConnCaption_Snap;
                else
                    sResult += Resources.Schema_UI_Main_ConnCaption_Snapshot;
            }
            if (sResult == string.Empty)
            {
                sResult = Resources.Schema_UI_Main_NoConnection;
            }

            return sResult;

        }

        private void DoAbortEnabledChanged()
        {
            if (AbortEnabledChanged != null)
            {
                AbortEnabledChanged(this, new EventArgsAdv());
            }

        }

        /// <summary>
        /// Uses a literal "Completed" caption and the Stop state, which stops the timer and hides
        /// the state icon.
        /// </summary>
        private void Deinit_Do()
        {
            this.SetProgressState("Completed", ProgressStateInd.Stop);
            if (OnDeinit != null)
            {
                OnDeinit(this, new EventArgsAdv());
            }
        }

        private void RepaintProgress_Do()
        {
            RepaintProgress(FullRefresh);
        }

        /// <summary>
        /// Centers the wait panel horizontally over the tab control and places it one panel height
        /// below the vertical center. For a 400x300 tab and a 200x100 panel, the location is (100,
        /// 200).
        /// </summary>
        private void xtcProgressState_Resize(object sender, EventArgs e)
        {
            Point p = new Point();
            p.X = (this.xtcProgressState.Width - this.pnlWait.Width)/2;
            p.Y = (this.xtcProgressState.Height - this.pnlWait.Height)/2 + this.pnlWait.Height;

            this.pnlWait.Location = p;
        }

        /// <summary>
        /// The overall position is the sum of the row percentages. SetCurrentIndex ignores a sum
        /// above the bar's maximum, which leaves the bar where it was.
        /// </summary>
        private void RepaintProgress(bool bFullRefresh)
        {
            if (bFullRefresh)
            {
                for (int i = 0; i < SubProgressCount(); i++)
                {
                    RefreshSubProgress(i);
                }
            }

            this.SetCurrentIndex(GetCurrentIndexBySubProgresses());
            // The grid and the control are repainted only when the overall position changed. A row
            // whose text or icon changed while the total stayed the same is not redrawn here.
            if (m_CurrMainIndex != progressBarControl1.Position)
            {
                gcProgress.RefreshDataSource();

                this.Refresh();
            }
            m_CurrMainIndex = progressBarControl1.Position;
        }

        /// <returns>Primary progress bar's counter</returns>
        private int GetCurrentIndexBySubProgresses()
        {
            // Walks only as many root items as there are sub-progresses and adds their Status.
            // Items that are not ProgressRootItem count as zero. Example: rows at 50 and 100 give
            // 150.
            int nStatus = 0;

            for(int i=0; i<m_CommandProgressList.Count; i++)
            {
                ProgressRootItem item = m_RootItems[i] as ProgressRootItem;
                if(item!=null)
                {
                    nStatus += item.Status;
                }
            }

            return nStatus;
        }

        #endregion
        #region get/set
        public void SetLogPath(string path)
        {
            m_sLogPath = path;
        }

        private ProgressStateInd m_ProgressState;
        public ProgressStateInd GetProgressState()
        {
            return this.m_ProgressState;
        }

        /// <summary>
        /// Sets general progress state
        /// </summary><param name="sMess">Progress state caption</param><param name="indState">Progress state (Normal, Active, Error)</param>
        public void SetProgressState(string sMess, ProgressStateInd indState)
        {
            // A null or empty message keeps the current overall caption, so callers can change
            // only the state.
            if (!string.IsNullOrEmpty(sMess))
            {
                lblOverall.Text = sMess;
            }

            m_ProgressState = indState;

            switch (indState)
            {
                case ProgressStateInd.Normal:
                    pbState.Visible = false;
                    m_timer.Stop();
                    pnlWait.Hide();
                    break;
                case ProgressStateInd.Active:
                    m_timer.Start();
                    pbState.Visible = true;
                    // Active and Error show ilStates images 7 and 6. ForceUserAction keeps
                    // whatever image pbState already has and shows the wait panel. Every other
                    // state hides the wait panel.
                    pbState.Image = this.ilStates.Images[7];
                    pnlWait.Hide();
                    break;
                case ProgressStateInd.Error:
                    m_timer.Stop();
                    pbState.Visible = true;
                    pbState.Image = this.ilStates.Images[6];
                    pnlWait.Hide();
                    break;
                case ProgressStateInd.Stop:
                    m_timer.Stop();
                    pbState.Visible = false;
                    pnlWait.Hide();
                    break;
                case ProgressStateInd.ForceUserAction:
                    m_timer.Stop();
                    pnlWait.Show();
                    pbState.Visible = true;
                    break;

            }
            this.Refresh();
        }
#endregion
#region common behaviour

        /// <summary>
        /// IsActive is set on the calling thread right away. Init_Do runs later on the UI thread
        /// when the call is marshaled.
        /// </summary>
        public virtual void Init()
        {
            IsActive = true;
            if (this.InvokeRequired)
            {
                if (IsInvokeAccepted)
                    this.BeginInvoke(new Init_IProgressStatus_Invoker(this.Init_Do), new object[] {});
            }
            else
            {
                Init_Do();
            }
        }

        public virtual void Deinit()
        {
            if (this.InvokeRequired)
            {
                if (IsInvokeAccepted)
                    this.BeginInvoke(
                        new Deinit_IProgressStatus_Invoker(this.Deinit_Do), new object[] {});
            }
            else
            {
                Deinit_Do();
            }
        }

        /// <summary>
        /// Once the handle exists, the repaint is always queued with BeginInvoke, even when the
        /// caller is already on the UI thread. Repeated calls therefore queue one repaint each.
        /// </summary>
        public virtual void RepaintProgress()
        {
            if (IsInvokeAccepted)
            {
                this.BeginInvoke(new RepaintProgress_IProgressStatus_Invoker(this.RepaintProgress_Do),
                                 new object[] {});
                return;
            }
            RepaintProgress_Do();
        }

        /// <summary>
        /// The setter raises AbortEnabledChanged on every assignment, even when the value does not
        /// change.
        /// </summary>
        public virtual bool AbortEnable
        {
            set
            {
                m_AbortEnable = value;

                DoAbortEnabledChanged();

            }
            get
            {
                return m_AbortEnable;

            }
        }

        /// <summary>
        /// Show progress source report page.
        /// </summary>
        public bool ShowExtendedErrorPage
        {
            set
            {
                m_ShowExtendedErrorPage = value;
                if (m_ShowExtendedErrorPage)
                {
                    // This uses Show and Hide on the page control. UseExtendedErrorPage uses
                    // PageVisible instead, which is what adds or removes the tab header.
                    this.tpConflicts.Show();
                }
                else
                {
                    this.tpConflicts.Hide();
                }
                
            }
            get { return m_ShowExtendedErrorPage; }
        }

        private bool m_UseExtendedErrorPage = true;
        private bool m_ShowExtendedErrorPage;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IProgressHelper ProgressImageHelper
        {
            // The getter always returns null, and the setter discards the value.
            get
            {
                return null;
            }
            set
            {
            }
        }
#endregion 

#region extended part

        /// <summary>
        /// ArrayList.Clone makes a shallow copy, so later adds or removes in the caller's list do
        /// not change the grid rows. The row objects themselves are still shared. A null list
        /// empties the grid.
        /// </summary>
        public void SetExtendedErrorPage(ArrayList alConflicts)
        {
            if (alConflicts != null)
            {
                m_ConflictItems = (ArrayList)alConflicts.Clone();
                gcConflicts.DataSource = m_ConflictItems;
                
                gcConflicts.RefreshDataSource();
            }
            else
            {
                gcConflicts.DataSource = null;
                gcConflicts.RefreshDataSource();
            }
            
        }

        public int SelectedPage
        {
            get
            {
                return this.xtcProgressState.SelectedTabPageIndex;
            }
            // Values at or past the page count are ignored, which leaves the current tab selected.
            set
            {
                if(value < this.xtcProgressState.TabPages.Count)
                {
                    this.xtcProgressState.SelectedTabPageIndex = value;
                }
            }
        }
        
        /// <summary>
        /// On the first call this creates the image list and attaches it to the object-type combo.
        /// Later calls clear both the images and the items, so the result reflects only the latest
        /// list. Each item's Value is the integer object type, matched against the rows'
        /// ObjectTypeInd. Its ImageIndex is the position of the icon just added. Elements that are
        /// not SQLObjectItem make the foreach cast throw.
        /// </summary>
        public void PrepareObjectTypes(IList SQLDBObjectTypesList)
        {
            if (m_ObjectTypeImageList == null)
            {
                this.m_ObjectTypeImageList = new ImageList();
                this.riImComboObjType.SmallImages = m_ObjectTypeImageList;
            }
            else
            {
                this.m_ObjectTypeImageList.Images.Clear();
                this.riImComboObjType.Items.Clear();
            }

            foreach (SQLObjectItem coli in SQLDBObjectTypesList)
            {
                DevExpress.XtraEditors.Controls.ImageComboBoxItem li = new DevExpress.XtraEditors.Controls.ImageComboBoxItem();
                li.Description = coli.Name;
                li.Value = (int)coli.ObjectType;
                this.m_ObjectTypeImageList.Images.Add(coli.Icon);
                li.ImageIndex = this.m_ObjectTypeImageList.Images.Count - 1;
                this.riImComboObjType.Items.Add(li);
            }


        }
        private System.Windows.Forms.ImageList m_ObjectTypeImageList;

#endregion
#region ICommandProgress Members

        /// <summary>
        /// Exposes the overall bar as the control's own ICommandProgress index range, with the
        /// position as Current.
        /// </summary>
        public Interval GetIndexInterval()
        {
            return new Interval(this.progressBarControl1.Properties.Minimum, this.progressBarControl1.Properties.Maximum, this.progressBarControl1.Position);
        }

        /// <summary>
        /// Also moves the bar's position, unlike the two-integer overload, which only sets the
        /// range.
        /// </summary>
        public void SetIndexInterval(Interval intervalIndex)
        {
            this.progressBarControl1.Position = intervalIndex.Current;
            this.progressBarControl1.Properties.Minimum = intervalIndex.Begin;
            this.progressBarControl1.Properties.Maximum = intervalIndex.End;
        }

        public void SetIndexInterval(int nBeginIndex, int nEndIndex)
        {
            this.progressBarControl1.Properties.Minimum = nBeginIndex;
            this.progressBarControl1.Properties.Maximum = nEndIndex;
        }

        public int GetCurrentIndex()
        {
            return this.progressBarControl1.Position;
        }

        /// <summary>
        /// Values above the maximum are ignored. No lower bound is checked here.
        /// </summary>
        public void SetCurrentIndex(int nIndex)
        {
            if (this.progressBarControl1.Properties.Maximum >= nIndex)
            {
                this.progressBarControl1.Position = nIndex;
            }                      
        }

        /// <summary>
        /// The step, message, description and caption members of ICommandProgress store nothing and
        /// return empty or zero values.
        /// </summary>
        public Interval GetStepInterval()
        {
            return new Interval();
        }

        public void SetStepInterval(Interval intervalStep)
        {
        }

        public void SetStepInterval(int nBeginStep, int nEndStep)
        {
        }

        public int GetCurrentStep()
        {
            return 0;
        }

        public void SetCurrentStep(int nStep)
        {
        }

        public string GetMessage()
        {
            return string.Empty;
        }

        public void SetMessage(string sMessage)
        {
        }

        public string GetDescription()
        {
            return string.Empty;
        }

        public void SetDescription(string sDescription)
        {
        }

        public string GetCaption()
        {
            return string.Empty;
        }

        public void SetCaption(string sCaption)
        {
        }

#endregion

        /// <summary>
        /// Null or empty text is ignored. Otherwise the text is recorded as a warning, the rows are
        /// repainted, and abort is re-enabled. The state becomes Stop with the error caption,
        /// because the error count is at least 1 after the increment. Handlers then receive false
        /// for the close button.
        /// </summary>
        public void SetErrorText(string text)
        {
            if (text == null || text == string.Empty) return;
            if (this.m_UseIssuesFoundImage)
            {
                this.pbError.Visible = true;
            }
            NewWarning(text);
            this.RepaintProgress_Do();
            this.AbortEnable = true;
            mErrorCount++;
            if (mErrorCount > 0)
            {
                SetProgressState(Properties.Resources.Common_UI_Progress_Error_DefaultText, ProgressStateInd.Stop);
            }

            DoShowCloseButton(false);
        }

        public virtual string GetErrorText()
        {
            return string.Empty;
        }

        /// <summary>
        /// Clears m_ReportedWarnings too, so a step-66 message that is still pending is reported
        /// again on the next refresh. The issue and error counters are left unchanged.
        /// </summary>
        public void ClearErrorText()
        {
            pbError.Visible = false;
            meWarnings.Text = m_sWarnings = string.Empty;
            m_ReportedWarnings.Clear();
            tpIssues.Text = Properties.Resources.Common_UI_Progress_Issues_DefaultText;
            tpIssues.PageVisible = false;
        }

        public bool IsSynchronized
        {
            get
            {
                // Both steps must exist, or this getter throws.
                return ((CommandProgress)this.CmdProgressTarget).IsSynchronized && ((CommandProgress)this.CmdProgressSource).IsSynchronized;
            }
        }

        /// <summary>
        /// The lock object is the target sub-progress at index 1. If that sub-progress is missing,
        /// the null result makes this getter throw.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return ((ISynchronizedObj)this.CmdProgressTarget).SyncRoot;
            }
        }

        #region internals methods & properties

        /// <summary>
        /// Toggles the conflicts tab's PageVisible, which shows or hides its tab header.
        /// </summary>
        public bool UseExtendedErrorPage
        {
            set
            {
                this.m_UseExtendedErrorPage = value;
                this.tpConflicts.PageVisible = value;
            }
            get
            {
                return this.m_UseExtendedErrorPage;
            }
        }

        #region IMultiProgress Members

        /// <summary>
        /// Returns the new sub-progress's index, which is also the index of its grid row. The row's
        /// Status starts at the raw iBeginIndex, not a percentage. The first refresh with a
        /// non-zero range replaces it.
        /// </summary>
        public int AddProgress(string sCaption, string sInitText, int iBeginIndex, int intEndIndex)
        {

            this.CreateCommandProgresses(1);

            int iResult = this.m_CommandProgressList.Count - 1;

            ((CommandProgress)m_CommandProgressList[iResult]).SetIndexInterval(iBeginIndex, intEndIndex);
            ((CommandProgress)m_CommandProgressList[iResult]).SetCurrentIndex(iBeginIndex);

            ProgressRootItem item = new ProgressRootItem();
            item.Step = sCaption;
            item.Status = iBeginIndex;
            item.StatusText = sInitText;
            item.DirectionIco = null;

            m_RootItems.Add(item);

            return iResult;
        }

        /// <summary>
        /// Clears both lists together to keep their indexes aligned. The grid keeps showing the
        /// cleared list until the next RefreshDataSource.
        /// </summary>
        public void ClearSubProgresses()
        {
            m_CommandProgressList.Clear();
            m_RootItems.Clear();
        }

        /// <summary>
        /// Returns null for indexes past the end. A negative index makes the List indexer throw.
        /// </summary>
        public ICommandProgress GetSubProgress(int iIndex)
        {
            if (iIndex >= this.m_CommandProgressList.Count)
            {
                return null;
            }
           
            return this.m_CommandProgressList[iIndex];
        }

        /// <summary>
        /// Does nothing until the control has a parent. Status is (Current - Begin) * 100 / (End -
        /// Begin) in integer division: Begin 0, End 40, Current 10 gives 25. When End equals Begin,
        /// the previous Status is kept.
        /// </summary>
        public void RefreshSubProgress(int iIndex)
        {
            if(this.Parent == null)
            {
                return;
            }
            if (this.m_CommandProgressList.Count > iIndex)
            {
                ProgressRootItem item = m_RootItems[iIndex] as ProgressRootItem;
                if(item!=null)
                {
                    Interval i = ((CommandProgress)m_CommandProgressList[iIndex]).GetIndexInterval();
                    if(i.End - i.Begin != 0)
                    {
                        item.Status = Convert.ToInt32((i.Current - i.Begin) * 100 / (i.End - i.Begin));
                    }
                    string mess = ((CommandProgress)m_CommandProgressList[iIndex]).GetMessage();
                    CommandProgress cp = (CommandProgress)m_CommandProgressList[iIndex];
                    // At step 66 the message is treated as a warning, not as status text. It is
                    // reported only when it differs from the last message reported for that
                    // sub-progress, so repeated repaints do not duplicate it.
                    if ((cp.GetCurrentStep() == 66))
                    {
                        string reported;
                        if (!m_ReportedWarnings.TryGetValue(cp, out reported) || reported != mess)
                        {
                            m_ReportedWarnings[cp] = mess;
                            NewWarning(mess);
                        }
                        item.DirectionIco = ilStates.Images[2];
                        DoShowCloseButton(true);
                    }
                    else
                    {
                        // Leaving step 66 forgets the reported message. If the same message comes
                        // back on a later step 66, it is reported again.
                        m_ReportedWarnings.Remove(cp);
                        if (!string.IsNullOrEmpty(mess))
                        {
                            item.StatusText = mess;
                        }
                    }

                    // These checks run in order and the last match wins. When Begin equals End,
                    // the finish icon replaces the begin icon. A Current outside Begin..End
                    // matches none of them, so the previous icon stays.
                    if (i.Current == i.Begin)
                    {
                        item.DirectionIco = ilStates.Images[ICON_BEGIN];
                    }
                    if (i.Current > i.Begin && i.Current != i.End)
                    {
                        item.DirectionIco = ilStates.Images[0];
                    }
                    if (i.Current == i.End)
                    {
                        item.DirectionIco = ilStates.Images[ICON_FINISH];
                    }
                }
            }
        }

        /// <summary>
        /// Holds the last step-66 message reported for each sub-progress, keyed by the
        /// CommandProgress instance.
        /// </summary>
        private Dictionary<CommandProgress, string> m_ReportedWarnings = new Dictionary<CommandProgress, string>();

        public int SubProgressCount()
        {
            return m_CommandProgressList.Count;
        }

        #endregion

        #endregion

#endregion
    }
}
