/*
 * A Windows Forms panel that shows a caption, a message, a description and a progress bar for a
 * running command. Each setter stores its value in a field and then calls DoEvnts, which rewrites
 * all three labels and the bar position from those fields. When the call comes from another
 * thread, the update runs through the Parent's Invoke instead. SetProgressType switches between
 * the determinate bar and the marquee bar in the same way.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.Progress;
using DorleRia.General.UI.Properties;

namespace DorleRia.General.UI.Progress
{
    public class CommandProgressPanel : UserControlStyled, ICommandProgress, ISynchronizedObj
    {
         #region Private declaration area
        /// <summary>
        /// Default index range is 0..35. Its Current is what DoInvokedEvnts copies into the bar's
        /// Position.
        /// </summary>
        private Interval                m_IndexInterval = new Interval(0, 35);
        /// <summary>
        /// Default step range is 0..100. The Step methods read and write it, but no method here
        /// draws it.
        /// </summary>
        private Interval                m_StepInterval = new Interval(0, 100);
        /// <summary>
        /// These texts are cached so that every refresh can rewrite all three labels from fields,
        /// not from arguments.
        /// </summary>
        private String                  m_sMessage;
        private String                  m_sDescription;
        private String                  m_sCaption;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lDescription;
        private System.Windows.Forms.Label lMessage;
        private System.Windows.Forms.Label lCaption;
        private DevExpress.XtraEditors.MarqueeProgressBarControl progressBarMarquee;
        private DevExpress.XtraEditors.ProgressBarControl progressBar;
        public System.Windows.Forms.PictureBox ProgressNotDeterm;
        #endregion

        #region Constructor
        public  CommandProgressPanel()
        {
            InitializeComponent();
        }
        #endregion

        #region Public methods
			
        public Interval GetIndexInterval()
        {
            return m_IndexInterval;
        }

        /// <summary>
        /// Replaces the interval object itself and leaves progressBar's Minimum and Maximum as they
        /// were. DoInvokedEvnts still checks Current against the old Maximum.
        /// </summary>
        public void     SetIndexInterval(Interval intervalIndex)
        {
            if (null == intervalIndex)            
                throw new ArgumentNullException("intervalIndex");
            
            m_IndexInterval = intervalIndex;
        }

        /// <summary>
        /// Changes the existing interval in place and copies the range to the bar. For example,
        /// (10, 50) gives Current 10, a bar range of 10..50 and Position 10. Nothing is repainted
        /// until the next DoEvnts call.
        /// </summary>
        public void     SetIndexInterval(int nBeginIndex, int nEndIndex)
        {
            m_IndexInterval.Current = nBeginIndex;
            m_IndexInterval.Begin = nBeginIndex;
            m_IndexInterval.End = nEndIndex;
            progressBar.Properties.Minimum = nBeginIndex;
            progressBar.Position = nBeginIndex;
            progressBar.Properties.Maximum = nEndIndex;
        }
			
        public int      GetCurrentIndex()
        {
            return m_IndexInterval.Current;
        }

        /// <summary>
        /// Every setter ends in DoEvnts, so each call repaints all labels and the bar, not only the
        /// value that changed.
        /// </summary>
        public void     SetCurrentIndex(int nIndex)
        {
            m_IndexInterval.Current = nIndex;   
            DoEvnts();
        }


        public Interval GetStepInterval()
        {
            return m_StepInterval;
        }
        
        public void     SetStepInterval(Interval intervalStep)
        {
            if (null == intervalStep)            
                throw new ArgumentNullException("intervalStep");
            
            m_StepInterval = intervalStep;
        }

        public void     SetStepInterval(int nBeginStep, int nEndStep)
        {
            m_StepInterval.Current = nBeginStep;
            m_StepInterval.Begin = nBeginStep;
            m_StepInterval.End = nEndStep;
        }
			
        public int      GetCurrentStep()
        {
            return m_StepInterval.Current;
        }

        public void     SetCurrentStep(int nStep)
        {
            m_StepInterval.Current = nStep;
            DoEvnts();
        }

        public String   GetMessage()
        {
            return m_sMessage; 
        }

        public void     SetMessage(String sMessage)
        {
            m_sMessage = sMessage;
            DoEvnts();
        }

        public String   GetDescription()
        {
            return m_sDescription;
        }
        
        public void     SetDescription(String sDescription)
        {
            m_sDescription = sDescription;
            DoEvnts();
        }
        
        public String   GetCaption()
        {
            return m_sCaption;
        }
        
        public void     SetCaption(String sCaption)
        {
            m_sCaption = sCaption;
            DoEvnts();
        }

        /// <summary>
        /// Shows the text at once in a modal message box with a fixed prefix. Nothing is stored.
        /// </summary>
        public void     SetErrorText(String text)
        {
            MessageBox.Show("Error occured! : " + text);
        }

        public String   GetErrorText()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void     ClearErrorText()
        {
            
        }

        public bool     IsSynchronized
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public object   SyncRoot
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Off the UI thread this marshals through Parent.Invoke, which blocks until the repaint is
        /// done, so Parent must be set. If the parent has no handle yet, the update is dropped.
        /// </summary>
        private void DoEvnts()
        {
            if( this.InvokeRequired ) 
            {
                MethodInvoker doArgEvnts = new MethodInvoker(this.DoInvokedEvnts);

                if(this.Parent.IsHandleCreated)
                    this.Parent.Invoke(doArgEvnts);
            } else {
                this.DoInvokedEvnts();
            }
        }

        private void DoInvokedEvnts()
        {
            // MS VS: do not set focus in this method (DoInvokedEvnts)!!!

            lCaption.Text     = m_sCaption;
            // Refresh repaints each label immediately, so new text appears even while the UI
            // thread stays busy in a long loop.
            lCaption.Refresh();
            lMessage.Text     = m_sMessage;
            lMessage.Refresh();
            lDescription.Text = m_sDescription;
            lDescription.Refresh();

            // A Current above Maximum is skipped, not clamped, and the bar keeps its old position.
            // With Maximum 35, a Current of 40 leaves Position unchanged.
            if(m_IndexInterval.Current <= progressBar.Properties.Maximum) {
                progressBar.Position = m_IndexInterval.Current;
                progressBar.Refresh();
            }
        }

        /// <summary>
        /// Clears the texts and the index, using the same thread routing as DoEvnts.
        /// </summary>
        public void ResetProgress()
        {
            if (this.InvokeRequired) 
            {
                MethodInvoker dCommand = new MethodInvoker(this.ResetInvokedProgress);
                if (this.Parent.IsHandleCreated)
                    this.Parent.Invoke(dCommand);
            } else {
                this.ResetInvokedProgress();
            }
        }

        /// <summary>
        /// Each setter below triggers its own full repaint, so one reset does four refreshes. The
        /// last one leaves empty labels and index 0.
        /// </summary>
        public void ResetInvokedProgress()
        {
            if (this.InvokeRequired) 
            {
                MethodInvoker dCommand = new MethodInvoker(this.ResetProgress);
                if (this.Parent.IsHandleCreated)
                    this.Parent.Invoke(dCommand);
            }
            // !!!  set only final state to smooth operations
            // reset the all only via this method

            this.SetCaption("");

            this.SetMessage("");

            this.SetDescription("");

            // Index 0 is drawn only when 0 is not above the bar's Maximum.
            this.SetCurrentIndex(0);
        }

        /// <summary>
        /// Off the UI thread, the method calls itself again through Parent.Invoke with the argument
        /// boxed in an array. It then returns, so the switch only ever runs on the UI thread.
        /// </summary>
        public void SetProgressType(ProgressInd progressIDX)
        {
            if (this.InvokeRequired) 
            {
                ProgressTypeInvoker dCommand = new ProgressTypeInvoker(this.SetProgressType);
                if (this.Parent.IsHandleCreated)
                    this.Parent.Invoke(dCommand, new object[] { progressIDX });
                return;
            }

            switch (progressIDX) {
                case ProgressInd.Determined:
                    this.progressBar.Visible = true;
                    this.progressBarMarquee.Visible = false;
                    break;
                // Hides the determinate bar and shows the marquee. The ProgressNotDeterm picture
                // box is not changed here.
                case ProgressInd.NotDetermined:
                    this.progressBar.Visible = false;
                    if (!progressBarMarquee.Visible) {
                        progressBarMarquee.Visible = true;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Matches SetProgressType's signature so that method can be passed to Control.Invoke.
        /// </summary>
        public delegate void ProgressTypeInvoker(ProgressInd progressIDX);

        public enum ProgressInd
        {
            Determined,
            NotDetermined
        };

        #endregion

        #region Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three bottom-left-anchored labels and three bottom-docked bars. The marquee and
        /// the picture box start hidden, so only the determinate bar shows at first.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandProgressPanel));
            this.lDescription = new System.Windows.Forms.Label();
            this.lMessage = new System.Windows.Forms.Label();
            this.lCaption = new System.Windows.Forms.Label();
            this.progressBarMarquee = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.ProgressNotDeterm = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarMarquee.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressNotDeterm)).BeginInit();
            this.SuspendLayout();
            // 
            // lDescription
            // 
            this.lDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lDescription.AutoSize = true;
            this.lDescription.Location = new System.Drawing.Point(28, 28);
            this.lDescription.Name = "lDescription";
            this.lDescription.Size = new System.Drawing.Size(60, 13);
            this.lDescription.TabIndex = 4;
            this.lDescription.Text = "Description";
            // 
            // lMessage
            // 
            this.lMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lMessage.AutoSize = true;
            this.lMessage.Location = new System.Drawing.Point(14, 15);
            this.lMessage.Name = "lMessage";
            this.lMessage.Size = new System.Drawing.Size(50, 13);
            this.lMessage.TabIndex = 2;
            this.lMessage.Text = "Message";
            // 
            // lCaption
            // 
            this.lCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lCaption.AutoSize = true;
            this.lCaption.Location = new System.Drawing.Point(4, 2);
            this.lCaption.Name = "lCaption";
            this.lCaption.Size = new System.Drawing.Size(43, 13);
            this.lCaption.TabIndex = 3;
            this.lCaption.Text = "Caption";
            // 
            // progressBarMarquee
            // 
            this.progressBarMarquee.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarMarquee.EditValue = 0;
            this.progressBarMarquee.Location = new System.Drawing.Point(0, 52);
            this.progressBarMarquee.Name = "progressBarMarquee";
            this.progressBarMarquee.Size = new System.Drawing.Size(472, 18);
            this.progressBarMarquee.TabIndex = 6;
            this.progressBarMarquee.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Location = new System.Drawing.Point(0, 34);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(472, 18);
            this.progressBar.TabIndex = 7;
            // 
            // ProgressNotDeterm
            // 
            this.ProgressNotDeterm.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ProgressNotDeterm.Image = ((System.Drawing.Image)(resources.GetObject("ProgressNotDeterm.Image")));
            this.ProgressNotDeterm.Location = new System.Drawing.Point(0, 20);
            this.ProgressNotDeterm.Name = "ProgressNotDeterm";
            this.ProgressNotDeterm.Size = new System.Drawing.Size(472, 14);
            this.ProgressNotDeterm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ProgressNotDeterm.TabIndex = 9;
            this.ProgressNotDeterm.TabStop = false;
            this.ProgressNotDeterm.Visible = false;
            // 
            // CommandProgressPanel
            // 
            this.Controls.Add(this.ProgressNotDeterm);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.progressBarMarquee);
            this.Controls.Add(this.lDescription);
            this.Controls.Add(this.lMessage);
            this.Controls.Add(this.lCaption);
            this.Name = "CommandProgressPanel";
            this.Size = new System.Drawing.Size(472, 70);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarMarquee.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressNotDeterm)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
