/*
 * Hosts a multi-step wizard dialog. Each added step control is wrapped in a WizardLink kept in
 * m_links, shown inside userControlPanel and, when the navigation panel is on, listed as a
 * clickable link in leftPanel. Moving between steps goes through SwitchToStep, which runs the
 * leaving step's DeselectStep checks, the PageChanging event and the new step's hooks before
 * m_selectedIndex changes; ActivateStep then redraws the banner, links and buttons. RefreshLayout
 * builds and places link controls, RefreshLinks decides what is visible and clickable, and
 * RefreshButtons applies the states computed by EnableButtons. The WizardMode (New, Configure or
 * View) drives button layout, link enabling and validation, and steps are normally added before
 * the first Activated event, which selects step 0.
 */
namespace Quest.Windows.UI
{
    using Quest.Windows.UI.Wizard;
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// A DevExpress form that owns the step list and all navigation state. Subclasses change
    /// behaviour through the protected virtual methods, for example EnableButtons, InitButtons or
    /// FitUserControlPanel, which every layout and navigation path calls.
    /// </summary>
    [ComVisible(false)]
    public class WizardForm : XtraForm, IWizardForm, IWin32Window
    {
        #region private variables

        /// <summary>
        /// Used by ShowHelpPage to join m_helpFilePath and m_helpFileName, and added only when the
        /// path does not already end with it.
        /// </summary>
        protected const string PATH_DELIMITER = "\\";
        /// <summary>
        /// Appended to Application.StartupPath when no help path is set, so the help file is looked
        /// for in a help subfolder of the application folder.
        /// </summary>
        protected const string DEFAULT_HELP_PATH = "\\help\\";

        protected System.Windows.Forms.PictureBox pbTopBanner;
        protected LabelControl BannerText;
        protected LabelControl BannerName;
        protected DevExpress.XtraEditors.SimpleButton btnHelp;
        protected DevExpress.XtraEditors.SimpleButton btnBack;
        protected DevExpress.XtraEditors.SimpleButton btnCancel;
        protected DevExpress.XtraEditors.SimpleButton btnNext;
        protected DevExpress.XtraEditors.SimpleButton btnOk;
        private Container components;
        /// <summary>
        /// Marks the bottom edge of the banner area; when a step has a banner, FitUserControlPanel
        /// places both the step area and the navigation panel just below it.
        /// </summary>
        protected DevExpress.XtraEditors.LabelControl lblLine1;
        /// <summary>
        /// Navigation panel that holds one LinkLabel and one highlight Panel per step; its width
        /// sets the link widths in RefreshLayout.
        /// </summary>
        protected DevExpress.XtraEditors.PanelControl leftPanel;
        protected DevExpress.XtraEditors.PanelControl topPanel;
        /// <summary>
        /// Separator above the buttons: its Top is the lower limit of the step area, and
        /// RefreshLayout moves its Left and Width when the navigation panel is shown or hidden.
        /// </summary>
        protected DevExpress.XtraEditors.LabelControl lblLine2;
        /// <summary>
        /// Holds every step control; RefreshLinks makes only the selected one visible and
        /// FitUserControlPanel sizes it.
        /// </summary>
        protected DevExpress.XtraEditors.PanelControl userControlPanel;

        /// <summary>
        /// Ordered list of steps; positions in it are the step indexes used by m_selectedIndex,
        /// SelectStep(int), IsLastStep and the Next/Back searches.
        /// </summary>
        protected WizardLinkCollection m_links;
        /// <summary>
        /// When true, the exit question is asked on close even if no step reports Changed.
        /// </summary>
        protected bool m_alwaysAskExitMessage;
        protected WizardMode m_wizardMode;
        /// <summary>
        /// Set by LockSelectedControl; while true EnableButtons turns off Back, Next, Finish and
        /// OK, and RefreshLinks disables every link other than the selected one.
        /// </summary>
        protected bool m_wizardLocked;
        /// <summary>
        /// Set only after FinishWizard succeeds and cleared in BeforeShowDialog; while true
        /// WizardForm_Closing skips the cancel events and the exit question.
        /// </summary>
        protected bool m_wizardFinished;
        protected string m_helpFilePath;
        protected System.Drawing.Image m_topBanner;
        /// <summary>
        /// Holds the form's AcceptButton while DisableAcceptButton has removed it; null means
        /// nothing is held.
        /// </summary>
        protected System.Windows.Forms.IButtonControl m_acceptButton;
        /// <summary>
        /// Owner passed to ShowDialog(owner); ApplicationIcon sends its icon to this window.
        /// </summary>
        protected System.Windows.Forms.IWin32Window m_owner;
        /// <summary>
        /// Static, so one application icon is shared by all WizardForm instances; GetAppIcon fills
        /// it from an embedded resource on first use.
        /// </summary>
        protected static System.Drawing.Icon m_icon;
        /// <summary>
        /// Win32 message and icon-size values for SendMessage in SetAppIcon, which passes ICON_BIG
        /// and so sets the owner's large icon.
        /// </summary>
        private const int WM_SETICON = 128;
        private const int WM_SETREDRAW = 0x0b;
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;
        /// <summary>
        /// Inner margin of a step that is not owner-drawn; Init fills it from Defaults and
        /// FitUserControlPanel reads it.
        /// </summary>
        protected Padding m_padding;

        protected IntPtr hWndHelp = IntPtr.Zero;
        /// <summary>
        /// Invisible form created on the first help request and reused as the parent window for
        /// Help.ShowHelp.
        /// </summary>
        protected System.Windows.Forms.Form m_HiddenForm = null;

        /// <summary>
        /// Button captions loaded in Init or set by SetButtonText; RefreshButtons copies them onto
        /// the buttons on every refresh. There is no separate Finish button, so the Finish text is
        /// put on btnNext when the last step is selected.
        /// </summary>
        protected string m_btnBackText;
        protected string m_btnNextText;
        protected string m_btnOKText;
        protected string m_btnCancelText;
        protected string m_btnFinishText;
        protected string m_btnHelpText;
        /// <summary>
        /// A true flag means SetButtonEnabled fixed that button's state, so EnableButtons keeps the
        /// stored value instead of recomputing it. SwitchToStep clears all of them, so a lock lasts
        /// only until the next step change; the Cancel lock is also read by WizardForm_Closing.
        /// </summary>
        protected bool m_btnBackLocked;
        protected bool m_btnNextLocked;
        protected bool m_btnOKLocked;
        protected bool m_btnCancelLocked;
        protected bool m_btnFinishLocked;
        protected bool m_btnHelpLocked;

        /// <summary>
        /// -1 means no step is selected. Add sets 0 when the first step arrives, and
        /// WizardForm_Activated resets it to -1 so that selecting step 0 is not rejected as a
        /// switch to the current step.
        /// </summary>
        protected int m_selectedIndex = -1;
        protected bool m_showNavigationPanel = true;
        /// <summary>
        /// Starts true so the first RefreshLayout computes the separator geometry even if
        /// leftPanel's visibility already matches the wanted state.
        /// </summary>
        protected bool m_showNavigationPanelChanged = true;
        protected string m_exitMessage = string.Empty;
        /// <summary>
        /// Read only by InitButtons in Configure and View modes: when false, Back and Next are
        /// hidden.
        /// </summary>
        protected bool m_allowBackNext = true;
        protected string m_helpFileName = string.Empty;
        protected System.Drawing.Font m_linkFont = new System.Drawing.Font("Microsoft Sans Serif", 8f);
        protected System.Drawing.Font m_selectedLinkFont = new System.Drawing.Font("Arial", 8f, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// Wanted enabled states: EnableButtons recomputes them unless locked, and RefreshButtons
        /// applies them to the buttons.
        /// </summary>
        protected bool m_btnBackEnabled = true;
        protected bool m_btnNextEnabled = true;
        protected bool m_btnOKEnabled = true;
        protected bool m_btnCancelEnabled = true;
        protected bool m_btnFinishEnabled = true;
        protected bool m_btnHelpEnabled = true;

        /// <summary>
        /// Checked on Activated; once used it is reset, so only the first activation after it is
        /// set re-selects step 0.
        /// </summary>
        protected bool m_bStartOnFirstPage = true;

        #endregion

        #region public events

        /// <summary>
        /// Raised by SwitchToStep before and after a step change. Cancel set in PageChanging keeps
        /// the wizard on the old step; Cancel set in PageChanged only skips giving the new step
        /// focus.
        /// </summary>
        public event WizardControlEventHandler PageChanging;
        public event WizardControlEventHandler PageChanged;
        /// <summary>
        /// Canceling can veto a close in TryToCancelWizardForm; Canceled fires from
        /// WizardForm_Closing once the close is allowed.
        /// </summary>
        public event WizardControlEventHandler Canceling;
        public event WizardControlEventHandler Canceled;
        /// <summary>
        /// Finishing can veto finishing and Finished fires just before the form closes with OK.
        /// FinishFailed fires with the failing step control as sender when an enabled step fails
        /// finish validation.
        /// </summary>
        public event WizardControlEventHandler Finishing;
        public event WizardControlEventHandler Finished;
        public event WizardControlEventHandler FinishFailed;
        /// <summary>
        /// Raised by ShowHelpPage before the help file is opened; a handler that sets Cancel stops
        /// the built-in help.
        /// </summary>
        public event WizardControlEventHandler ShowHelp;

        #endregion

        #region construction & destruction

        /// <summary>
        /// Defaults to WizardMode.New.
        /// </summary>
        public WizardForm()
            : this(WizardMode.New)
        {
        }

        /// <summary>
        /// InitializeComponent runs before Init because Init and every later layout method use the
        /// designer-created controls.
        /// </summary>
        public WizardForm(WizardMode mode)
        {
            Assembly currentAssembly;
            currentAssembly = Assembly.GetExecutingAssembly();
            string[] res = currentAssembly.GetManifestResourceNames();

            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            m_wizardMode = mode;
            this.Init();
        }

        #endregion

        #region public properties

        public string Title
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// RefreshButtons, RefreshLinks and navigation see a new value at once, but button
        /// placement and visibility per mode change only when InitButtons runs again on the next
        /// ShowDialog.
        /// </summary>
        public WizardMode Mode
        {
            get
            {
                return m_wizardMode;
            }
            set
            {
                m_wizardMode = value;
            }
        }

        public System.Drawing.Image LeftBackground
        {
            get
            {
                return leftPanel.BackgroundImage;
            }
            set
            {
                int width;
                int height;

                // Scales the panel size by screen DPI relative to 96 so the bitmap has enough
                // pixels: a 180x298 panel at 120 DPI has scale 1.25, giving 225.1 and 372.6,
                // rounded to a 225x373 bitmap. The image is stretched to that size, so its aspect
                // ratio is not kept.
                Graphics gr = leftPanel.CreateGraphics();
                float scale1 = (float)(gr.DpiX / 96.0);
                float scale2 = (float)(gr.DpiY / 96.0);
                width = (int)(Math.Round(leftPanel.Width * scale1 + 0.1));
                height = (int)(Math.Round(leftPanel.Height * scale2 + 0.1));
                Image img = new Bitmap(value, new Size(width, height));

                gr.Dispose();
                leftPanel.BackgroundImage = img;
            }
        }

        /// <summary>
        /// Form-wide fallback picture; ActivateStep uses it only when the step has no TopBanner of
        /// its own.
        /// </summary>
        public System.Drawing.Image TopBanner
        {
            get
            {
                return m_topBanner;
            }
            set
            {
                m_topBanner = value;
                // Only toggles the picture box; the image itself is assigned by ActivateStep on
                // the next step change.
                pbTopBanner.Visible = (m_topBanner != null);
            }
        }

        /// <summary>
        /// FitUserControlPanel shows the top panel again as soon as a step with a banner is fitted.
        /// </summary>
        public void HideTopPanel()
        {
            topPanel.Visible = false;
            lblLine1.Visible = false;
        }

        public System.Drawing.Icon WizardIcon
        {
            get
            {
                return Icon;
            }
            set
            {
                Icon = value;
            }
        }

        /// <summary>
        /// Setting it also pushes the icon to the owner window, which has an effect only after
        /// ShowDialog(owner) has stored m_owner.
        /// </summary>
        public System.Drawing.Icon ApplicationIcon
        {
            get
            {
                return m_icon;
            }
            set
            {
                m_icon = value;
                SetAppIcon(this.m_owner);
            }
        }

        public string ExitMessage
        {
            get
            {
                return m_exitMessage;
            }
            set
            {
                m_exitMessage = value;
            }
        }

        /// <summary>
        /// Looks up the link at m_selectedIndex and returns its step control, or null when the
        /// lookup yields no link.
        /// </summary>
        public IWizardStepControl SelectedStep
        {
            get
            {
                IWizardStepControl control = null;
                WizardLink lnk = m_links[m_selectedIndex];

                if (lnk != null)
                {
                    control = lnk.Control;
                }

                return control;
            }
        }

        /// <summary>
        /// True as soon as any step control reports Changed, hidden steps included;
        /// TryToCancelWizardForm uses it to decide whether to ask the exit question.
        /// </summary>
        public bool Changed
        {
            get
            {
                foreach (WizardLink lnk in m_links)
                {
                    if (lnk.Control.Changed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public System.Drawing.Font LinkFont
        {
            get
            {
                return m_linkFont;
            }
            set
            {
                m_linkFont = value;
            }
        }

        public System.Drawing.Font SelectedLinkFont
        {
            get
            {
                return m_selectedLinkFont;
            }
            set
            {
                m_selectedLinkFont = value;
            }
        }

        public bool AllowBackNext
        {
            get
            {
                return m_allowBackNext;
            }
            set
            {
                m_allowBackNext = value;
            }
        }

        public string HelpFileName
        {
            get
            {
                return m_helpFileName;
            }
            set
            {
                m_helpFileName = value;
            }
        }

        public string HelpFilePath
        {
            get
            {
                return m_helpFilePath;
            }
            set
            {
                m_helpFilePath = value;
            }
        }

        public bool AlwaysAskExitMessage
        {
            get
            {
                return m_alwaysAskExitMessage;
            }
            set
            {
                m_alwaysAskExitMessage = value;
            }
        }

        /// <summary>
        /// Marking the setting as changed makes RefreshLayout recompute the separator line even if
        /// leftPanel's visibility already matches.
        /// </summary>
        public bool ShowNavigationPanel
        {
            get
            {
                return m_showNavigationPanel;
            }
            set
            {
                m_showNavigationPanel = value;
                m_showNavigationPanelChanged = true;
                this.RefreshLayout();
            }
        }

        /// <summary>
        /// RefreshLayout derives link widths from this value (link = width - 20, highlight panel =
        /// full width), so the layout is redone on each change.
        /// </summary>
        public int NavigationPanelWidth
        {
            get
            {
                return leftPanel.Width;
            }
            set
            {
                leftPanel.Width = value;
                this.RefreshLayout();
            }
        }

        /// <summary>
        /// Used by FitUserControlPanel for steps that are not owner-drawn: Left and Top are added
        /// to the step area's offset, Right and Bottom are taken off its size.
        /// </summary>
        public Padding Padding
        {
            get
            {
                return m_padding;
            }
            set
            {
                m_padding = value;
                this.RefreshLayout();
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns the index reported by the collection. The first step becomes selected (index 0)
        /// without SwitchToStep, so its OnFirstSelect and selecting hooks run only when
        /// WizardForm_Activated re-selects it. StateChangedInternal lets the step refresh buttons
        /// and links when its state changes, and CreateControl creates its handle so layout can
        /// measure it before the form is shown.
        /// </summary>
        public virtual int Add(IWizardStepControl control)
        {
            if (m_links.Count == 0)
            {
                m_selectedIndex = 0;
            }

            int ret = m_links.Add(control);
            control.StateChangedInternal += new WizardControlEventHandler(WizardStepChanged);
            ((Control)control).CreateControl();
            this.RefreshLayout();
            return ret;
        }

        /// <summary>
        /// Copies the texts onto the step before delegating to Add(control): caption becomes the
        /// link text, the banner values fill the top panel in ActivateStep, and helpPage is the
        /// topic ShowHelpPage opens.
        /// </summary>
        public virtual int Add(string name, IWizardStepControl control, string caption, string bannerCaption, string bannerText, string helpPage)
        {
            control.StepName = name;
            control.Caption = caption;
            control.BannerCaption = bannerCaption;
            control.BannerText = bannerText;
            control.HelpPageName = helpPage;

            ((Control)control).CreateControl();

            return Add(control);
        }

        public int IndexOf(IWizardStepControl control)
        {
            return m_links.IndexOf(control);
        }

        public int IndexOf(string name)
        {
            return m_links.IndexOf(name);
        }

        /// <summary>
        /// The new step's link, highlight panel and control are added to the panels by
        /// RefreshLayout, which creates them for any link not yet marked LinkCreated.
        /// </summary>
        public void Insert(int position, IWizardStepControl control)
        {
            m_links.Insert(position, control); 
            control.StateChanged += new WizardControlEventHandler(WizardStepChanged);
            this.RefreshLayout();
        }

        /// <summary>
        /// Detaches the step's link, highlight panel and control from their panels before dropping
        /// the link, so none of them stays on screen; unknown names are ignored.
        /// </summary>
        public void Remove(string name)
        {
            WizardLink lnk = m_links[name];

            if (lnk != null)
            {
                leftPanel.Controls.Remove(lnk.Link);
                leftPanel.Controls.Remove(lnk.SelectedLink);
                userControlPanel.Controls.Remove((Control)lnk.Control);
                m_links.Remove(name);

                this.RefreshLayout();
            }
        }

        /// <summary>
        /// Changes only the step control's Enabled, which RefreshLayout uses to pick the link
        /// cursor; Show and Hide decide whether a step takes part in navigation.
        /// </summary>
        public void SetEnabled(string name, bool enabled)
        {
            WizardLink lnk = m_links[name];

            if (lnk != null)
            {
                if (lnk.Control != null)
                {
                    lnk.Control.Enabled = enabled;
                }
            }
        }

        /// <summary>
        /// Finish maps to btnNext because one button serves as Next and Finish; an unknown type
        /// gives an empty Size.
        /// </summary>
        public System.Drawing.Size GetButtonSize(WizardButtonType buttonType)
        {
            Size ret = new Size();

            switch (buttonType)
            {
                case WizardButtonType.OK:
                    ret = btnOk.Size;
                    break;
                case WizardButtonType.Back:
                    ret = btnBack.Size;
                    break;
                case WizardButtonType.Next:
                    ret = btnNext.Size;
                    break;
                case WizardButtonType.Finish:
                    ret = btnNext.Size;
                    break;
                case WizardButtonType.Cancel:
                    ret = btnCancel.Size;
                    break;
                case WizardButtonType.Help:
                    ret = btnHelp.Size;
                    break;
            }

            return ret;
        }

        
        /// <summary>
        /// Same mapping as GetButtonSize: Finish means btnNext.
        /// </summary>
        public void SetFocus(WizardButtonType buttonType)
        {
            switch (buttonType)
            {
                case WizardButtonType.OK:
                    btnOk.Focus();
                    break;
                case WizardButtonType.Back:
                    btnBack.Focus();
                    break;
                case WizardButtonType.Next:
                    btnNext.Focus();
                    break;
                case WizardButtonType.Finish:
                    btnNext.Focus();
                    break;
                case WizardButtonType.Cancel:
                    btnCancel.Focus();
                    break;
                case WizardButtonType.Help:
                    btnHelp.Focus();
                    break;
            }
        }

        /// <summary>
        /// Visibility set here can be replaced by InitButtons on the next ShowDialog, which sets
        /// OK, Back, Next and Help visibility per mode.
        /// </summary>
        public void SetButtonVisible(WizardButtonType buttonType, bool bVisible)
        {
            switch (buttonType)
            {
                case WizardButtonType.OK:
                    btnOk.Visible = bVisible;
                    break;
                case WizardButtonType.Back:
                    btnBack.Visible = bVisible;
                    break;
                case WizardButtonType.Next:
                    btnNext.Visible = bVisible;
                    break;
                case WizardButtonType.Finish:
                    btnNext.Visible = bVisible;
                    break;
                case WizardButtonType.Cancel:
                    btnCancel.Visible = bVisible;
                    break;
                case WizardButtonType.Help:
                    btnHelp.Visible = bVisible;
                    break;
            }
        }

        /// <summary>
        /// InitButtons also sets AcceptButton per mode when ShowDialog runs, so a choice made
        /// before that call is replaced.
        /// </summary>
        public void SetDefaultButton(WizardButtonType buttonType)
        {
            switch (buttonType)
            {
                case WizardButtonType.OK:
                    this.AcceptButton = btnOk;
                    break;
                case WizardButtonType.Back:
                    this.AcceptButton = btnBack;
                    break;
                case WizardButtonType.Next:
                    this.AcceptButton = btnNext;
                    break;
                case WizardButtonType.Finish:
                    this.AcceptButton = btnNext;
                    break;
                case WizardButtonType.Cancel:
                    this.AcceptButton = btnCancel;
                    break;
                case WizardButtonType.Help:
                    this.AcceptButton = btnHelp;
                    break;
            }
            this.Refresh();
        }

        /// <summary>
        /// Stores the text and reapplies it through RefreshButtons. Next and Finish texts reach
        /// btnNext through RefreshButtons only in New mode, where the choice depends on whether the
        /// last step is selected; other modes set them in InitButtons.
        /// </summary>
        public void SetButtonText(WizardButtonType buttonType, string text)
        {
            switch (buttonType)
            {
                case WizardButtonType.OK:
                    m_btnOKText = text;
                    break;
                case WizardButtonType.Back:
                    m_btnBackText = text;
                    break;
                case WizardButtonType.Next:
                    m_btnNextText = text;
                    break;
                case WizardButtonType.Finish:
                    m_btnFinishText = text;
                    break;
                case WizardButtonType.Cancel:
                    m_btnCancelText = text;
                    break;
                case WizardButtonType.Help:
                    m_btnHelpText = text;
                    break;
            }
            this.RefreshButtons();
        }

        /// <summary>
        /// Also sets the button's lock flag, so EnableButtons keeps this value until the next step
        /// change clears the locks. Disabling Cancel also greys the system-menu Close item, and
        /// WizardForm_Closing refuses any close while Cancel is disabled and locked.
        /// </summary>
        public virtual void SetButtonEnabled(WizardButtonType buttonType, bool enabled)
        {
            switch (buttonType)
            {
                case WizardButtonType.OK:
                    m_btnOKEnabled = enabled;
                    m_btnOKLocked = true;
                    break;
                case WizardButtonType.Back:
                    m_btnBackEnabled = enabled;
                    m_btnBackLocked = true;
                    break;
                case WizardButtonType.Next:
                    m_btnNextEnabled = enabled;
                    m_btnNextLocked = true;
                    break;
                case WizardButtonType.Finish:
                    m_btnFinishEnabled = enabled;
                    m_btnFinishLocked = true;
                    break;
                case WizardButtonType.Cancel:
                    m_btnCancelEnabled = enabled;
                    m_btnCancelLocked = true;
                    this.SetCloseButtonState(enabled);
                    break;
                case WizardButtonType.Help:
                    m_btnHelpEnabled = enabled;
                    m_btnHelpLocked = true;
                    break;
            }
            this.RefreshButtons();
        }

        /// <summary>
        /// Unknown names and links without a control are ignored; the switch can still be refused
        /// by validation or by event handlers in SwitchToStep.
        /// </summary>
        public void SelectStep(string name)
        {
            WizardLink lnk = m_links[name];

            if (lnk != null)
            {
                if (lnk.Control != null)
                {
                    this.SwitchToStep(lnk);
                }
            }
        }

        /// <summary>
		/// Select a step based on its index in the Controls collection (zero-based)
		/// </summary>
		public void SelectStep(int stepIndex)
		{
			// Selecting the step that is already selected does nothing, because SwitchToStep
			// returns early for it.
			WizardLink lnk = m_links[stepIndex];

			if (lnk != null)
			{
				if (lnk.Control != null)
				{
					this.SwitchToStep(lnk);
				}
			}
		}

        /// <summary>
        /// In New mode, Next on the last enabled step finishes instead: IsLastStep treats a step as
        /// last when every later step is hidden. Other modes only move forward, and with no later
        /// enabled step SelectNextStep re-selects the current index, which SwitchToStep ignores.
        /// </summary>
        public void GoToNextStep()
        {
            if (m_wizardMode == WizardMode.New)
            {
                if (this.IsLastStep())
                {
                    this.FinishWizard();
                }
                else
                {
                    this.SelectNextStep();
                }
            }
            else
            {
                this.SelectNextStep();
            }
        }

        /// <summary>
        /// Show and Hide toggle the link's Enabled flag; RefreshLayout, RefreshLinks, IsLastStep
        /// and the Next/Back searches all skip steps where it is false.
        /// </summary>
        public void Show(string name)
        {
            WizardLink lnk = m_links[name];

            if ((lnk != null) && (lnk.Control != null))
            {
                lnk.Enabled = true;
                this.RefreshLayout();
            }
        }

        public void Hide(string name)
        {
            WizardLink lnk = m_links[name];

            if ((lnk != null) && (lnk.Control != null))
            {
                lnk.Enabled = false;
                this.RefreshLayout();
            }
        }

        /// <summary>
        /// Sets m_wizardLocked and refreshes buttons and links; navigation stays blocked until
        /// UnlockSelectedControl.
        /// </summary>
        public void LockSelectedControl()
        {
            this.SetLockSelectedControl(true);
        }

        public void UnlockSelectedControl()
        {
            this.SetLockSelectedControl(false);
        }

        /// <summary>
        /// Paired with EnableAcceptButton. A second call before Enable keeps the first button held,
        /// because the holder is filled only when empty.
        /// </summary>
        public void DisableAcceptButton()
        {
            if (m_acceptButton == null)
            {
                m_acceptButton = this.AcceptButton;
                this.AcceptButton = null;
            }
        }

        public void EnableAcceptButton()
        {
            if (m_acceptButton != null)
            {
                this.AcceptButton = m_acceptButton;
                m_acceptButton = null;
            }
        }

        /// <summary>
        /// With no CancelButton, Escape no longer triggers btnCancel; EnableCancelButton restores
        /// it.
        /// </summary>
        public void DisableCancelButton()
        {
            this.CancelButton = null;
        }

        public void EnableCancelButton()
        {
            this.CancelButton = this.btnCancel;
        }

        /// <summary>
        /// BeforeShowDialog lays out the buttons and clears m_wizardFinished before the modal loop
        /// starts, so each showing can finish or cancel afresh.
        /// </summary>
        public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
        {
            m_owner = owner;
            this.BeforeShowDialog();
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Declared with new, so a call made through a Form-typed reference reaches Form.ShowDialog
        /// and skips BeforeShowDialog.
        /// </summary>
        new public DialogResult ShowDialog()
        {
            this.BeforeShowDialog();

            return base.ShowDialog();
        }
        /// <summary>
        /// False keeps the current selection when the form is shown again; true makes the next
        /// Activated event re-select step 0.
        /// </summary>
        public DialogResult ShowDialog(bool startOnFirstPage)
        {
            m_bStartOnFirstPage = startOnFirstPage;

            return this.ShowDialog();
        }

        /// <summary>
        /// While true, DeselectStep skips the leaving step's OnDeselecting hook; the Deselect
        /// validation still runs.
        /// </summary>
        public bool InProgress { get; set; }

        #endregion

        #region protected, private variables
        /// <summary>
        /// Loads the embedded icon once into the static m_icon; if the resource is not found the
        /// result is null and the next call tries again.
        /// </summary>
        protected virtual System.Drawing.Icon GetAppIcon()
        {
            if (m_icon == null)
            {
                Assembly currentAssembly;
                currentAssembly = Assembly.GetExecutingAssembly();
                Stream imgStream = currentAssembly.GetManifestResourceStream("Quest.Windows.UI.app_icon.ico");
                if (imgStream != null)
                {
                    m_icon = new System.Drawing.Icon(imgStream);
                    return m_icon;
                }
            }
            else
            {
                return m_icon;
            }

            return m_icon;

        }

        protected virtual void BeforeShowDialog()
        {
            this.InitButtons();
            m_wizardFinished = false;
        }

        /// <summary>
        /// Sends WM_SETICON with ICON_BIG to the owner's window handle; nothing happens when there
        /// is no owner or no icon.
        /// </summary>
        protected virtual void SetAppIcon(System.Windows.Forms.IWin32Window owner)
        {
            if (owner != null)
            {
                Icon icon = GetAppIcon();

                if (icon != null)
                {
                    SendMessage(owner.Handle, WM_SETICON, new System.IntPtr(ICON_BIG), icon.Handle);
                }
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        
        #endregion   


        #region private methods

        /// <summary>
        /// Called once from the constructor. KeyPreview sends key presses to WizardForm_KeyDown
        /// first, so F1 works while a child control has focus. ResourceManager.GetString returns
        /// null for a name that is not found, and InitButtons copies only texts that are not null.
        /// </summary>
        protected virtual void Init()
        {
            this.KeyPreview = true;
            m_links = new WizardLinkCollection();

            ResourceManager MyResManager = new ResourceManager("DorleRia.General.UI.Wizard.Wizard",
                                                Assembly.GetExecutingAssembly());
            m_btnBackText = MyResManager.GetString("ButtonBack");
            m_btnCancelText = MyResManager.GetString("ButtonCancel");
            m_btnFinishText = MyResManager.GetString("ButtonFinish");
            m_btnHelpText = MyResManager.GetString("ButtonHelp");
            m_btnNextText = MyResManager.GetString("ButtonNext");
            m_btnOKText = MyResManager.GetString("ButtonOK");

            m_padding.Left = Defaults.FormHorizontalPadding;
            m_padding.Right = Defaults.FormHorizontalPadding;
            m_padding.Top = Defaults.FormVerticalPadding;
            m_padding.Bottom = Defaults.FormVerticalPadding;
            // The Activated handler performs the first real step selection.
            this.Activated += new System.EventHandler(this.WizardForm_Activated);

        }

        private const UInt32 WM_DESTROY = 0x0002;
        private const UInt32 WM_CLOSE = 0x0010;

        /// <summary>
        /// Win32 imports that WindowEnum uses to compare a window's parent with the hidden help
        /// form.
        /// </summary>
        private class UnManagedMethods
        {
            [DllImport("user32")]
            public static extern IntPtr GetParent(IntPtr hWnd);

            [DllImport("Kernel32")]
            public static extern UInt64 GetLastError();
        }

        public void CloseHelp()
        {
        }

        /// <summary>
        /// Shaped as a window-enumeration callback: stores in hWndHelp any window whose parent is
        /// m_HiddenForm, and returns 1 so enumeration continues.
        /// </summary>
        private int WindowEnum(IntPtr hWnd, int lParam)
        {
            if (m_HiddenForm != null)
            {
                if (m_HiddenForm.Handle.ToInt32() == UnManagedMethods.GetParent(hWnd).ToInt32())
                {
                    hWndHelp = hWnd;
                }
            }
            return 1;
        }

        /// <summary>
        /// Arguments for EnableMenuItem in SetCloseButtonState: SC_CLOSE is the system-menu Close
        /// command, and MF_GRAYED or 0 greys or enables it.
        /// </summary>
        private const int MF_BYCOMMAND = 0x00000000;
        private const int MF_GRAYED = 0x00000001;
        private const int SC_CLOSE = 0xF060;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);

        /// <summary>
        /// Greys or re-enables the Close item of the form's system menu, which also governs the
        /// title-bar close box.
        /// </summary>
        protected virtual void SetCloseButtonState(bool enabled)
        {
            IntPtr hWnd = Handle;
            IntPtr hMenu = GetSystemMenu(hWnd, 0);
            int ret = EnableMenuItem(hMenu, (int)SC_CLOSE, enabled ? (int)0 : (int)MF_GRAYED);
        }

        /// <summary>
        /// Builds and places navigation links, then calls RefreshLinks and RefreshButtons. Link
        /// controls are created lazily, once per step (LinkCreated), so repeated calls are cheap;
        /// location and width are assigned only when they differ.
        /// </summary>
        protected virtual void RefreshLayout()
        {
            if (m_showNavigationPanel)
            {
                // Separator geometry is redone only when the panel was hidden or the changed flag
                // is set: with a 180-wide panel, lblLine2 starts at x = 181 and is the form width
                // minus 186 wide.
                if (!leftPanel.Visible || m_showNavigationPanelChanged)
                {
                    leftPanel.Visible = true;
                    lblLine2.Left = leftPanel.Width + 1;
                    lblLine2.Width = this.Width - lblLine2.Left - 5;
                    m_showNavigationPanelChanged = false;
                }

                // Links start at (20, 15) inside leftPanel; each enabled link moves the next one
                // down by its own height plus 7 pixels, and hidden links take no space.
                int top = 15;
                int left = 20;

                foreach (WizardLink lnk in m_links)
                {
                    System.Windows.Forms.LinkLabel link;
                    System.Windows.Forms.Panel selectedLink;

                    if (!lnk.LinkCreated)
                    {
                        link = new System.Windows.Forms.LinkLabel();
                        link.Text = lnk.Control.Caption;
                        link.Click += new System.EventHandler(this.LinkClicked);
                        link.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        link.BackColor = System.Drawing.Color.Transparent;
                        link.Font = m_linkFont;
                        link.KeyDown += new KeyEventHandler(this.KeyPressed);
                        
                        // The selected state is a bordered panel holding a bold caption label;
                        // RefreshLinks shows it in place of the LinkLabel for the selected step.
                        System.Windows.Forms.Label captionLabel = new System.Windows.Forms.Label();
                        captionLabel.Text = lnk.Control.Caption;
                        captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        captionLabel.Font = m_selectedLinkFont;
                        captionLabel.Location = new System.Drawing.Point(10, 2);

                        selectedLink = new System.Windows.Forms.Panel();
                        selectedLink.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                        // The highlight panel is 8 pixels taller than the link and, once
                        // positioned below, sits 10 left and 4 above it, so the caption inside
                        // lines up with the link text.
                        selectedLink.Height = link.Height + 8;
                        selectedLink.Controls.Add(captionLabel);
                        captionLabel.Width = selectedLink.Width;
                        captionLabel.Anchor = (System.Windows.Forms.AnchorStyles
                            .Left |
                                       System.Windows.Forms.AnchorStyles
                                           .Right
                            );

                        lnk.Link = link;
                        lnk.SelectedLink = selectedLink;
                        lnk.LinkCreated = true;
                        // New controls start hidden; RefreshLinks decides which of the two is
                        // shown.
                        link.Visible = false;
                        selectedLink.Visible = false;
                        link.CreateControl();
                        selectedLink.CreateControl();
                        captionLabel.CreateControl();

                        leftPanel.Controls.Add(link);
                        leftPanel.Controls.Add(selectedLink);
                        // BringToFront keeps the highlight panel above the link where the two
                        // overlap.
                        selectedLink.BringToFront();
                        // The step control joins userControlPanel together with its links, so each
                        // step is added to the panel only once.
                        userControlPanel.Controls.Add((Control)lnk.Control);
                    }
                    else
                    {
                        link = (System.Windows.Forms.LinkLabel) lnk.Link;
                        selectedLink = (System.Windows.Forms.Panel)lnk.SelectedLink;
                    }

                    // The link is 20 narrower than the panel, matching its left offset of 20, so
                    // it ends at the panel's right edge.
                    int linkWidth = leftPanel.Width - 20;
                    int selectedLinkWidth = leftPanel.Width;

                    // The cursor follows the step control's Enabled (see SetEnabled), not whether
                    // RefreshLinks makes the link clickable.
                    if (lnk.Control.Enabled)
                    {
                        link.Cursor = System.Windows.Forms.Cursors.Hand;
                    }
                    else
                    {
                        link.Cursor = System.Windows.Forms.Cursors.Default;
                    }

                    if (lnk.Enabled)
                    {
                        if (link.Location != new System.Drawing.Point(left, top))
                        {
                            link.Location = new System.Drawing.Point(left, top);
                        }
                        if (selectedLink.Location != new System.Drawing.Point(left - 10, top - 4))
                        {
                            selectedLink.Location = new System.Drawing.Point(left - 10, top - 4);
                        }

                        if (link.Width != linkWidth)
                        {
                            link.Width = linkWidth;
                        }
                        if (selectedLink.Width != selectedLinkWidth)
                        {
                            selectedLink.Width = selectedLinkWidth;
                        }

                        top += link.Height + 7;
                    }
                }
            }
            else
            {
                // Without the navigation panel the separator spans from x = 1, and only step
                // controls are added; LinkCreated is still set, so each control is added once.
                if ((leftPanel.Visible) || (m_showNavigationPanelChanged))
                {
                    leftPanel.Visible = false;
                    lblLine2.Left = 1;
                    lblLine2.Width = this.Width - lblLine2.Left - 5;
                    m_showNavigationPanelChanged = false;
                }

                foreach (WizardLink lnk in m_links)
                {
                    if (!lnk.LinkCreated)
                    {
                        userControlPanel.Controls.Add((Control)lnk.Control);

                        lnk.LinkCreated = true;
                    }
                }
            }

            this.RefreshLinks();
            this.RefreshButtons();
        }

        /// <summary>
        /// Decides for each step which of link, highlight panel and step control is visible, and
        /// whether the link can be clicked. Only the selected step is validated up front (IsValid),
        /// and that result feeds the rules below.
        /// </summary>
        protected virtual void RefreshLinks()
        {
            if (m_showNavigationPanel)
            {
                bool isValid = true;
                bool anyPrevStepIsNotValid = false;
                WizardLink crnLink, prevLink = null;

                crnLink = m_links[m_selectedIndex];
                if (crnLink != null)
                {
                    isValid = crnLink.Control.IsValid();
                }
                
                foreach (WizardLink lnk in m_links)
                {
                    int i;

                    if (lnk.Enabled)
                    {
                        i = m_links.IndexOf(lnk);

                        // The selected step shows its highlight panel and control, and
                        // FitUserControlPanel sizes it to the current banner and panel layout.
                        if (i == m_selectedIndex)
                        {
                            lnk.Link.Visible = false;
                            lnk.SelectedLink.Visible = true;
                            lnk.Control.Visible = true;
                            lnk.SelectedLink.Refresh();

                            this.FitUserControlPanel(lnk.Control);
                        }
                        else
                        {
                            lnk.Link.Visible = true;
                            lnk.SelectedLink.Visible = false;
                            lnk.Control.Visible = false;

                            if (m_wizardLocked)
                            {
                                lnk.Link.Enabled = false;
                            }
                            else
                            {
                                // New mode: earlier steps are reachable, the next one only if the
                                // current step is valid, and later ones only while the current and
                                // previous enabled steps are valid; after one failure all later
                                // links stay off. Example at step 1, step 1 valid, step 2 invalid:
                                // link 0 on, link 2 on, link 3 off, link 4 off.
                                switch (m_wizardMode)
                                {
                                    case WizardMode.New:
                                        if (i == (m_selectedIndex + 1))
                                        {
                                            lnk.Link.Enabled = isValid;
                                        }
                                        else if (i < (m_selectedIndex + 1))
                                        {
                                            lnk.Link.Enabled = true;
                                        }
                                        else
                                        {
                                            bool linkEnabled = false;
                                            if (!anyPrevStepIsNotValid)
                                            {
                                                linkEnabled = isValid && ((prevLink == null) ? true : prevLink.Control.IsValid());
                                                anyPrevStepIsNotValid = !linkEnabled;
                                            }
                                            lnk.Link.Enabled = linkEnabled;
                                        }
                                        break;
                                    // Configure mode allows jumping to any step while the current
                                    // one is valid. View mode has no case here, so its links keep
                                    // the Enabled value they already have.
                                    case WizardMode.Configure:
                                        lnk.Link.Enabled = isValid;
                                        break;
                                }
                            }
                        }

                        // prevLink tracks the last enabled step, so hidden steps are skipped when
                        // the previous step's validity is checked.
                        prevLink = lnk;
                    }
                    else
                    {
                        lnk.Link.Visible = false;
                        lnk.SelectedLink.Visible = false;
                        lnk.Control.Visible = false;
                    }
                }
            }
            else
            {
                // Without the navigation panel, only the step controls' visibility is managed.
                foreach (WizardLink lnk in m_links)
                {
                    int i;

                    if (lnk.Enabled)
                    {
                        i = m_links.IndexOf(lnk);

                        if (i == m_selectedIndex)
                        {
                            lnk.Control.Visible = true;
                            this.FitUserControlPanel(lnk.Control);
                        }
                        else
                        {
                            lnk.Control.Visible = false;
                        }
                    }
                    else
                    {
                        lnk.Control.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Computes the step area from banner state, navigation panel and padding, then resizes
        /// userControlPanel and the step to it. Called from RefreshLinks for the selected step.
        /// </summary>
        protected virtual void FitUserControlPanel(IWizardStepControl ctl)
        {
            int newTop;
            int newLeft;
            bool showTopPanel;

            //calculate the height and Top of userControlPanel
            newTop = 0;
            newLeft = 0;
            showTopPanel = topPanel.Visible;

            // A step with a banner needs the top panel: the navigation panel then starts below
            // lblLine1, and so does the step area. Without a banner the navigation panel takes the
            // full height and the step area starts at y = 0.
            if (ctl.HasBanner == true)
            {
                if (!topPanel.Visible)
                {
                    showTopPanel = true;
                    if (m_showNavigationPanel)
                    {
                        leftPanel.Top = lblLine1.Top + lblLine1.Height;
                        leftPanel.Height = this.Height - leftPanel.Top;
                    }
                }

                if (m_showNavigationPanel)
                {
                    newLeft = leftPanel.Right + 1;
                }

                newTop = lblLine1.Top + lblLine1.Height;
            }
            else
            {
                if (topPanel.Visible)
                {
                    showTopPanel = false;
                    if (m_showNavigationPanel)
                    {
                        leftPanel.Top = 0;
                        leftPanel.Height = this.Height;
                    }
                }

                if (m_showNavigationPanel)
                {
                    newLeft = leftPanel.Right + 1;
                }
            }

            if (!ctl.OwnerDraw)
            {
                newTop += m_padding.Top;
                newLeft += m_padding.Left;
            }

            // Height runs down to the lower separator. Example: banner bottom at 76, lblLine2 at
            // 314 and padding 8 on all sides give top = 84 and height = 314 - 84 - 8 = 222 once
            // the bottom padding is taken off.
            int newHeight = lblLine2.Top - newTop;
            bool showLine2Cond = true;

            if (ctl.OwnerDraw)
            {
                // A FullWindow owner-drawn step extends past lblLine2 by the rest of the window
                // height, minus two frame thicknesses and the caption, and the lower separator is
                // hidden.
                if (ctl.OwnerDrawMode == OwnerDrawMode.FullWindow)
                {
                    newHeight += this.Height - lblLine2.Top - SystemMetrics.FrameThickness*2 - SystemMetrics.CaptionHeight;
                    showLine2Cond = false;
                }
            }

            if (lblLine2.Visible != showLine2Cond)
            {
                lblLine2.Visible = showLine2Cond;
            }

            // Leaves eight frame thicknesses on the right, the same margin InitButtons keeps to
            // the right of Cancel.
            int newWidth = this.Width - newLeft - (SystemMetrics.FrameThickness * 8);

            if (!ctl.OwnerDraw)
            {
                newHeight -= m_padding.Bottom;
                newWidth -= m_padding.Right;
            }

            if ((userControlPanel.Top != newTop) || (userControlPanel.Left != newLeft) ||
                (userControlPanel.Height != newHeight) || (userControlPanel.Width != newWidth))
            {
                // Whether the panel is resized before or after moving depends on whether the top
                // panel will be shown; the final bounds are the same either way.
                if (showTopPanel)
                {
                    userControlPanel.Size =new Size(newWidth, newHeight);
                }
                userControlPanel.Top = newTop;
                userControlPanel.Left = newLeft;

                if (!showTopPanel)
                {
                    userControlPanel.Size = new Size(newWidth, newHeight);
                }
            }

            // The step takes the panel's size whenever its own size differs from the computed one.
            if ((ctl.Height != newHeight) || (ctl.Width != newWidth))
            {
                ctl.Size = userControlPanel.Size;
            }

            // topPanel and lblLine1 are toggled together, only after the step area has been
            // placed.
            if (topPanel.Visible != showTopPanel)
            {
                topPanel.Visible = showTopPanel;
                lblLine1.Visible = showTopPanel;
            }
        }

        /// <summary>
        /// Run from BeforeShowDialog: lays out the buttons right to left starting from Cancel and
        /// chooses texts, visibility and the default button per mode. Back sits flush against Next
        /// with no gap; the other neighbours are separated by Defaults.ButtonHorizontalSpace.
        /// </summary>
        protected virtual void InitButtons()
        {
            int buttonHeight = Defaults.ButtonHeight;
            int buttonTop = btnHelp.Top;
            int spaceBetweenButtons = Defaults.ButtonHorizontalSpace;

            btnHelp.Height = buttonHeight;
            btnBack.Height = buttonHeight;
            btnNext.Height = buttonHeight;
            btnOk.Height = buttonHeight;
            btnCancel.Height = buttonHeight;

            btnCancel.Top = btnHelp.Top;
            // Example: a 575-wide form, horizontal padding 10 and frame thickness 3 put a 72-wide
            // Cancel at x = 575 - 10 - 72 - 24 = 469.
            btnCancel.Left = this.Width - Defaults.FormHorizontalPadding - btnCancel.Width -
                             SystemMetrics.FrameThickness*8;

            if (m_btnHelpText != null)
            {
                btnHelp.Text = m_btnHelpText;
            }
            if (m_btnBackText != null)
            {
                btnBack.Text = m_btnBackText;
            }
            if (m_btnCancelText != null)
            {
                btnCancel.Text = m_btnCancelText;
            }

            switch (m_wizardMode)
            {
                case WizardMode.New:
                    btnOk.Visible = false;
                    // The Next/Finish text depends on the selected step being last in the list,
                    // not on later steps being hidden.
                    if (m_selectedIndex == (m_links.Count - 1))
                    {
                        if (m_btnFinishText != null)
                        {
                            btnNext.Text = m_btnFinishText;
                        }
                    }
                    else
                    {
                        if (m_btnNextText != null)
                        {
                            btnNext.Text = m_btnNextText;
                        }
                    }

                    //initialize buttons Back, Next, Finish
                    btnNext.Location = new Point(btnCancel.Location.X - btnNext.Width - spaceBetweenButtons, buttonTop);
                    btnBack.Location = new Point(btnNext.Location.X - btnBack.Width, buttonTop);
                    btnHelp.Location = new Point(btnBack.Location.X - btnHelp.Width - spaceBetweenButtons, buttonTop);

                    this.AcceptButton = btnNext;
                    break;
                // OK confirms from any step, so Next and Back are optional extras placed to the
                // left of OK.
                case WizardMode.Configure:
                    btnOk.Visible = true;
                    btnNext.Text = m_btnNextText;
                    if (m_btnOKText != null)
                    {
                        btnOk.Text = m_btnOKText;
                    }

                    //initialize buttons OK, etc.
                    btnOk.Location = new Point(btnCancel.Location.X - btnOk.Width - spaceBetweenButtons, buttonTop);
                    if (m_allowBackNext)
                    {
                        btnNext.Visible = true;
                        btnBack.Visible = true;
                        btnNext.Location = new Point(btnOk.Location.X - btnNext.Width - spaceBetweenButtons, buttonTop);
                        btnBack.Location = new Point(btnNext.Location.X - btnBack.Width, buttonTop);
                        btnHelp.Location = new Point(btnBack.Location.X - btnHelp.Width - spaceBetweenButtons, buttonTop);
                    }
                    else
                    {
                        btnNext.Visible = false;
                        btnBack.Visible = false;
                        btnHelp.Location = new Point(btnOk.Location.X - btnHelp.Width - spaceBetweenButtons, buttonTop);
                    }

                    this.AcceptButton = btnOk;
                    break;
                // Read-only viewing: Cancel carries the OK text and is the default button, Help
                // and OK are hidden, and closing in this mode skips the cancel events.
                case WizardMode.View:
                    btnOk.Visible = false;
                    btnHelp.Visible = false;
                    btnNext.Text = m_btnNextText;
                    if (m_btnOKText != null)
                    {
                        btnCancel.Text = m_btnOKText;
                    }

                    //initialize buttons Back, Next
                    if (m_allowBackNext)
                    {
                        btnNext.Visible = true;
                        btnBack.Visible = true;

                        btnNext.Location = new Point(btnCancel.Location.X - btnNext.Width - spaceBetweenButtons,
                                                     buttonTop);
                        btnBack.Location = new Point(btnNext.Location.X - btnBack.Width, buttonTop);
                    }
                    else
                    {
                        btnNext.Visible = false;
                        btnBack.Visible = false;
                    }

                    this.AcceptButton = btnCancel;
                    break;
            }
        }

        /// <summary>
        /// Recomputes the enabled flags through EnableButtons, then copies flags and texts onto the
        /// buttons. In New mode btnNext takes the Finish state and text on the last list position;
        /// other modes set Next and OK directly.
        /// </summary>
        protected virtual void RefreshButtons()
        {
            this.EnableButtons();

            btnHelp.Enabled = m_btnHelpEnabled;
            btnBack.Enabled = m_btnBackEnabled;
            btnCancel.Enabled = m_btnCancelEnabled;
            btnBack.Text = m_btnBackText;
            btnCancel.Text = m_btnCancelText;
            btnHelp.Text = m_btnHelpText;
            btnOk.Text = m_btnOKText;

            if (m_wizardMode == WizardMode.New)
            {
                if (m_selectedIndex == (m_links.Count - 1))
                {
                    btnNext.Enabled = m_btnFinishEnabled;
                    if (m_btnFinishText != null)
                    {
                        btnNext.Text = m_btnFinishText;
                        // On the last step btnNext acts as Finish but carries no DialogResult.
                        // FinishWizard sets OK only when the wizard really finishes, so a
                        // completed modal run returns OK. Elsewhere it is also None so that Next
                        // does not close the dialog.
                        btnNext.DialogResult = DialogResult.None;
                    }
                }
                else
                {
                    btnNext.Enabled = m_btnNextEnabled;
                    if (m_btnNextText != null)
                    {
                        btnNext.Text = m_btnNextText;
                        btnNext.DialogResult = DialogResult.None;
                    }
                }
            }
            else
            {
                btnNext.Enabled = m_btnNextEnabled;
                btnOk.Enabled = m_btnOKEnabled;
            }
        }

        protected virtual void LinkClicked(object sender, System.EventArgs args)
        {
            this.LinkClickHandler(sender);
        }

        /// <summary>
        /// Space on a focused link acts like a click.
        /// </summary>
        protected virtual void KeyPressed(object sender, System.Windows.Forms.KeyEventArgs args)
        {
            if (args.KeyCode == System.Windows.Forms.Keys.Space)
            {
                this.LinkClickHandler(sender);
            }
        }

        /// <summary>
        /// Finds the step that owns the clicked LinkLabel by reference, then runs the normal
        /// SwitchToStep checks.
        /// </summary>
        protected virtual void LinkClickHandler(object sender)
        {
            System.Windows.Forms.LinkLabel linkLabel;

            linkLabel = sender as System.Windows.Forms.LinkLabel;
            if (linkLabel != null)
            {
                foreach (WizardLink lnk in m_links)
                {
                    if (lnk.Link == linkLabel)
                    {
                        this.SwitchToStep(lnk);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds arguments for the selected step with Direction Cancel and ValidationMode
        /// NotDefined; the result is null when m_selectedIndex is outside the list.
        /// </summary>
        protected virtual WizardControlEventArgs GetWizardControlArguments()
        {
            WizardControlEventArgs args = null;

            if ((m_selectedIndex >= 0) && (m_selectedIndex < m_links.Count))
            {
                WizardLink crnLink = m_links[m_selectedIndex];

                args = new WizardControlEventArgs(crnLink.Control);
                args.Control = crnLink.Control;
                args.ValidationMode = ValidationMode.NotDefined;
                args.Direction = WizardDirection.Cancel;
            }

            return args;
        }

        /// <summary>
        /// Buttons are refreshed before links; both read m_wizardLocked.
        /// </summary>
        protected virtual void SetLockSelectedControl(bool isLocked)
        {
            this.m_wizardLocked = isLocked;
            this.RefreshButtons();
            this.RefreshLinks();
        }

        /// <summary>
        /// Called by SwitchToStep after m_selectedIndex has changed, so RefreshLinks and
        /// RefreshButtons see the new step.
        /// </summary>
        protected virtual void ActivateStep(WizardLink nextLnk)
        {
            this.SuspendRefreshing();

            // update Banner
            BannerName.Text = nextLnk.Control.BannerCaption;
            BannerText.Text = nextLnk.Control.BannerText;


            // we should use the local banner if it is not null.
            // if it is null then we should use the top banner of the wizard form.
            System.Drawing.Image banner;

            if (nextLnk.Control.TopBanner != null)
            {
                banner = nextLnk.Control.TopBanner;
            }
            else
            {
                banner = TopBanner;
            }


            if (banner != null)
            {
                pbTopBanner.Image = banner;
                pbTopBanner.Visible = true;

                // With a picture, the banner labels stop ControlHorizontalSpace short of it;
                // without one they get equal margins, so a label at x = 20 in a 575-wide panel
                // gets width 535.
                BannerName.Width = pbTopBanner.Left - BannerName.Left - Defaults.ControlHorizontalSpace;
                BannerText.Width = pbTopBanner.Left - BannerText.Left - Defaults.ControlHorizontalSpace;
            }
            else
            {
                pbTopBanner.Visible = false;
                BannerName.Width = topPanel.Width - BannerName.Left*2;
                BannerText.Width = topPanel.Width - BannerText.Left*2;
            }

            // change the state of the link under the banner
            this.RefreshLinks();

            // change the state of the buttons
            this.RefreshButtons();

            this.ResumeRefreshing();
        }

        protected virtual void SuspendRefreshing()
        {
        }

        /// <summary>
        /// Repaints the form at once and invalidates all children so the new step is drawn
        /// completely.
        /// </summary>
        protected virtual void ResumeRefreshing()
        {
            this.Refresh();
            this.Invalidate(true);
        }

        /// <summary>
        /// Order: locks cleared, leaving step checked by DeselectStep, new step's OnFirstSelect
        /// once, PageChanging, new step OnSelecting, old step OnDeselected, index update and
        /// ActivateStep, new step OnSelected, PageChanged, then focus. A cancel before the index
        /// update leaves the wizard on the old step; a cancel in PageChanged only skips focus.
        /// </summary>
        protected virtual void SwitchToStep(WizardLink lnk)
        {
            WizardDirection dir;
            WizardLink crnLink;
            WizardLink nextLnk;
            WizardControlEventArgs args;
            int newIndex;

            // Button locks apply to one step only; they are cleared even if the switch is then
            // refused.
            m_btnBackLocked = false;
            m_btnNextLocked = false;
            m_btnOKLocked = false;
            m_btnCancelLocked = false;
            m_btnFinishLocked = false;
            m_btnHelpLocked = false;

            // check the wizards index of the selected (passed in link).
            // if it is not less then zero then we know it is a valid link, but it may
            // not be a link connected to a user control.
            newIndex = m_links.IndexOf(lnk);
            // Unknown links and the current step are rejected, which is why WizardForm_Activated
            // sets the index to -1 before selecting step 0.
            if ((newIndex < 0) || (newIndex == m_selectedIndex))
            {
                // invalid selection - bail
                return;
            }

            // determine wich direction we are about to go.
            dir = WizardDirection.NotDefined;
            // Direction is set only in New mode; in other modes it stays NotDefined, so
            // DeselectStep validates every move in Configure mode and none in View mode.
            if (m_wizardMode == WizardMode.New)
            {
                if (newIndex < m_selectedIndex)
                {
                    dir = WizardDirection.Backward;
                }
                else
                {
                    dir = WizardDirection.Forward;
                }
            }

            // Link that was selected w/in the Wizard - what we are on
            crnLink = m_links[m_selectedIndex];
            // Link the user clicked on.  This is just used to generate a few event args.
            nextLnk = lnk;

            // check if there are validation for the currently selected control
            if (!this.DeselectStep(nextLnk, dir))
            {
                return;
            }

            // OnFirstSelect runs before PageChanging and OnSelecting, so it has run even if the
            // switch is then cancelled; the Initialized flag keeps it from running again.
            if (!nextLnk.Initialized)
            {
                nextLnk.Control.OnFirstSelect();
                nextLnk.Initialized = true;
            }

            // generate args for the link that was clicked
            args = new WizardControlEventArgs(nextLnk.Control);
            args.Control = nextLnk.Control;
            args.PreviousControl = (crnLink == null) ? null : crnLink.Control;
            args.Direction = dir;

            // wizard event hadling
            if (this.PageChanging != null)
            {
                this.PageChanging(this, args);

                // check if the user wants to abort the action.
                if (args.Cancel)
                {
                    return;
                }
            }

            // user control event handling
            nextLnk.Control.OnSelecting(args);

            if (args.Cancel)
            {
                return;
            }

            // user control event handling
            if (crnLink != null)
            {
                crnLink.Control.OnDeselected(args);
            }

            // From here the change is committed, and no handler can keep the old step.
            m_selectedIndex = newIndex;

            // update buttons and links states
            this.ActivateStep(nextLnk);

            args.ValidationMode = ValidationMode.NotDefined;

            // user control event handling
            nextLnk.Control.OnSelected(args);

            // wizard event hadling
            if (this.PageChanged != null)
            {
                this.PageChanged(this, args);

                // check if the user wants to abort the action.
                if (args.Cancel)
                {
                    return;
                }
            }

            if (!nextLnk.Control.NoFocus)
            {
                // user control event handling
                nextLnk.Control.SetFocus();
            }
        }

        /// <summary>
        /// Returns false to keep the current step. OnDeselecting is skipped while InProgress, but
        /// its Cancel is still checked; then, except in View mode and when moving backward or
        /// finishing, the step must pass IsValid(Deselect). With no selected step it returns true.
        /// </summary>
        protected virtual bool DeselectStep(WizardLink nextLnk, WizardDirection dir)
        {
            if ((m_selectedIndex >= 0) && (m_selectedIndex < m_links.Count))
            {
                WizardLink crnLink = m_links[m_selectedIndex];
                WizardControlEventArgs args;

                args = new WizardControlEventArgs(crnLink.Control);

                args.Control = crnLink.Control;
                if (nextLnk != null)
                {
                    args.NextControl = nextLnk.Control;
                }
                args.Direction = dir;

                // user control event handling
                if (!this.InProgress)
                    crnLink.Control.OnDeselecting(args);

                if (args.Cancel)
                {
                    return false; // action cancelled, do not do anything
                }

                // user control event handling
                if ((m_wizardMode != WizardMode.View) && (dir != WizardDirection.Backward) &&
                    (dir != WizardDirection.Finish))
                {
                    if (!crnLink.Control.IsValid(ValidationMode.Deselect))
                    {
                        return false; // action cancelled, do not do anything
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A step's state change re-runs the validity-based enabling of buttons and links.
        /// </summary>
        protected virtual void WizardStepChanged(object sender, WizardControlEventArgs args)
        {
            this.RefreshButtons();
            this.RefreshLinks();
        }

        /// <summary>
        /// Order: Canceling may veto; then, when an exit message is set and either
        /// AlwaysAskExitMessage is on or any step is Changed, a Yes/No box that defaults to No asks
        /// the user, and No vetoes the close.
        /// </summary>
        protected virtual void TryToCancelWizardForm(System.ComponentModel.CancelEventArgs e)
        {
            bool cancel = false;

            // check if we want to cancel the wizard
            if (this.Canceling != null)
            {
                WizardControlEventArgs args = this.GetWizardControlArguments();

                this.Canceling(this, args);

                if (args.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            if (m_exitMessage != null && m_exitMessage.Length > 0)
            {
                if (m_alwaysAskExitMessage || this.Changed)
                {
                    if (DevExpress.XtraEditors.XtraMessageBox.Show(this, m_exitMessage, this.Text,
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                      MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        if (e != null)
                        {
                            e.Cancel = true;
                        }
                        return;
                    }
                }
            }

            if (e != null)
            {
                e.Cancel = cancel;
            }
        }

        /// <summary>
        /// Called from WizardForm_Closing only after the close has been allowed.
        /// </summary>
        protected virtual void OnCancelWizardForm()
        {
            if (this.Canceled != null)
            {
                this.Canceled(this, this.GetWizardControlArguments());
            }
        }

        /// <summary>
        /// Each enabled step must pass IsValid(Finish); the first failure raises FinishFailed and
        /// stops, and hidden steps are not checked. Then Finishing may veto, the current step gets
        /// a deselect check with Direction Finish (OnDeselecting only), and on success Finished
        /// fires and the form closes with DialogResult OK.
        /// </summary>
        protected virtual void FinishWizard()
        {
            foreach (WizardLink lnk in m_links)
            {
                if (lnk.Enabled && !lnk.Control.IsValid(ValidationMode.Finish))
                {
                    if (this.FinishFailed != null)
                    {
                        WizardControlEventArgs args = new WizardControlEventArgs(lnk.Control);
                        args.Direction = WizardDirection.Finish;
                        this.FinishFailed(lnk.Control, args);
                    }

                    return;
                }
            }

            if (this.Finishing != null)
            {
                WizardControlEventArgs args = new WizardControlEventArgs(null);
                args.Direction = WizardDirection.Finishing;
                this.Finishing(this, args);
                if (args.Cancel)
                {
                    return;
                }
            }

            if (this.DeselectStep(null, WizardDirection.Finish))
            {
                if (this.Finished != null)
                {
                    WizardControlEventArgs args = new WizardControlEventArgs(null);
                    args.Direction = WizardDirection.Finish;
                    // btnNext is disabled before Finished runs, so it cannot be clicked again
                    // while the handlers run.
                    btnNext.Enabled = false;
                    this.Finished(this, args);
                }
                m_wizardFinished = true;
                // Clearing the Cancel lock lets WizardForm_Closing pass its first check, and
                // m_wizardFinished makes it skip the cancel path.
                m_btnCancelLocked = false;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        /// <summary>
        /// True when the selection is at the end of the list or every later step is hidden; of five
        /// steps with steps 3 and 4 hidden, step 2 counts as last.
        /// </summary>
        protected virtual bool IsLastStep()
        {
            if (m_selectedIndex == (m_links.Count - 1))
            {
                return true;
            }
            for (int i = m_selectedIndex + 1; i < m_links.Count; i++)
            {
                if (m_links[i].Enabled)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Finds the next enabled step; if there is none, the index stays at the current one, which
        /// SwitchToStep ignores.
        /// </summary>
        protected virtual void SelectNextStep()
        {
            int index = m_selectedIndex;

            for (int i = m_selectedIndex + 1; i < m_links.Count; i++)
            {
                if (m_links[i].Enabled)
                {
                    index = i;
                    break;
                }
            }

            WizardLink lnk = m_links[index];
            if (lnk != null)
            {
                this.SwitchToStep(lnk);
            }
        }

        /// <summary>
        /// Searches backward for the nearest enabled step; the index &gt;= 0 check covers the case
        /// where nothing is selected (-1).
        /// </summary>
        protected virtual void SelectPreviousStep()
        {
            int index = m_selectedIndex;

            for (int i = m_selectedIndex - 1; i >= 0; i--)
            {
                if (m_links[i].Enabled)
                {
                    index = i;
                    break;
                }
            }
            if (index >= 0)
            {
                WizardLink lnk = m_links[index];
                if (lnk != null)
                {
                    this.SwitchToStep(lnk);
                }
            }
        }

        /// <summary>
        /// Recomputes enabled flags except those locked by SetButtonEnabled. New: Back from step 1
        /// on, Next and Finish follow the current step's validity. View: position checks only.
        /// Configure (default): Back and Next need validity and position, OK needs validity. A
        /// locked wizard turns off all but Cancel and Help, ignoring the locks.
        /// </summary>
        protected virtual void EnableButtons()
        {
            if (m_wizardLocked)
            {
                m_btnBackEnabled = false;
                m_btnNextEnabled = false;
                m_btnFinishEnabled = false;
                m_btnOKEnabled = false;
            }
            else
            {
                WizardLink crnLink = m_links[m_selectedIndex];
                bool isValid = true;

                if (crnLink != null)
                {
                    isValid = crnLink.Control.IsValid();
                }

                switch (m_wizardMode)
                {
                    case WizardMode.New:
                        m_btnBackEnabled = m_btnBackLocked ? m_btnBackEnabled : (m_selectedIndex > 0);
                        m_btnNextEnabled = m_btnNextLocked ? m_btnNextEnabled : isValid;
                        m_btnFinishEnabled = m_btnFinishLocked ? m_btnFinishEnabled : isValid;
                        break;
                    case WizardMode.View:
                        m_btnBackEnabled = m_btnBackLocked ? m_btnBackEnabled : (m_selectedIndex > 0);
                        m_btnNextEnabled = m_btnNextLocked ? m_btnNextEnabled : (m_selectedIndex < m_links.Count - 1);
                        break;
                    default:
                        m_btnBackEnabled = m_btnBackLocked ? m_btnBackEnabled : isValid && (m_selectedIndex > 0);
                        m_btnNextEnabled = m_btnNextLocked ? m_btnNextEnabled : isValid  && (m_selectedIndex < m_links.Count - 1);
                        m_btnOKEnabled = m_btnOKLocked ? m_btnOKEnabled : isValid;
                        break;
                }

            }
        }

        /// <summary>
        /// ShowHelp handlers can cancel the built-in help. The path is m_helpFilePath plus the file
        /// name, joined with a backslash if needed (path docs and name w.chm give docs\w.chm), or
        /// the help subfolder of the application folder. The selected step's HelpPageName opens as
        /// a Topic with the hidden form as parent, and exceptions from Help.ShowHelp are swallowed.
        /// </summary>
        protected virtual void ShowHelpPage()
        {
            WizardControlEventArgs args = null;
            if (this.ShowHelp != null)
            {
                args = this.GetWizardControlArguments();
                args.Direction = WizardDirection.NotDefined;
                this.ShowHelp(this, args);
            }
            if ((args == null) || ((args != null) && (!args.Cancel)))
            {
                if ((m_helpFileName != null) && (m_helpFileName.Length > 0))
                {
                    WizardLink lnk = m_links[m_selectedIndex];
                    if (lnk != null)
                    {
                        string strHelpTopic = lnk.Control.HelpPageName;
                        string strHelpFile = string.Empty;

                        if ((m_helpFilePath != null) && (m_helpFilePath.Length > 0))
                        {
                            if (m_helpFilePath.EndsWith(PATH_DELIMITER))
                            {
                                strHelpFile = string.Format("{0}{1}", m_helpFilePath, m_helpFileName);
                            }
                            else
                            {
                                strHelpFile = string.Format("{0}{1}{2}", m_helpFilePath, PATH_DELIMITER, m_helpFileName);
                            }
                        }
                        else
                        {
                            strHelpFile = string.Format("{0}{1}{2}", Application.StartupPath, DEFAULT_HELP_PATH,
                                                        m_helpFileName);
                        }

                        HelpNavigator iHelpNavigator = HelpNavigator.Topic;

                        try
                        {
                            if (m_HiddenForm == null)
                            {
                                m_HiddenForm = new System.Windows.Forms.Form();
                                m_HiddenForm.Visible = false;
                            }

                            System.Windows.Forms.Help.ShowHelp(m_HiddenForm, strHelpFile, iHelpNavigator, strHelpTopic);
                        } 
                        catch
                        {
                        }

                    }
                }
            }
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Wired to btnOk. View mode closes; New mode finishes at the last list position or moves
        /// on; Configure mode finishes from any step.
        /// </summary>
        virtual protected void btnFinish_Click(object sender, System.EventArgs e)
        {
            if (m_wizardMode == WizardMode.View)
            {
                this.Close();
            }

            if (m_wizardMode == WizardMode.New)
            {
                if (m_selectedIndex == (m_links.Count - 1))
                {
                    this.FinishWizard();
                }
                else
                {
                    this.SelectNextStep();
                }
            }

            if (m_wizardMode == WizardMode.Configure)
            {
                this.FinishWizard();
            }
        }

        virtual protected void btnNext_Click(object sender, System.EventArgs e)
        {
            this.GoToNextStep();
        }

        virtual protected void btnBack_Click(object sender, System.EventArgs e)
        {
            this.SelectPreviousStep();
        }

        virtual protected void btnHelp_Click(object sender, System.EventArgs e)
        {
            this.ShowHelpPage();
        }

        /// <summary>
        /// Close goes through WizardForm_Closing, where the cancel checks can still keep the form
        /// open.
        /// </summary>
        virtual protected void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A Cancel button that is disabled and locked blocks every close. Otherwise, unless the
        /// wizard finished or is in View mode, the cancel events and exit question run; CloseHelp
        /// follows whenever the close goes ahead.
        /// </summary>
        virtual protected void WizardForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!m_btnCancelEnabled && m_btnCancelLocked)
            {
                e.Cancel = true;
                return;
            }

            if (!m_wizardFinished && (m_wizardMode != WizardMode.View))
            {
                TryToCancelWizardForm(e);
                if (!e.Cancel)
                {
                    OnCancelWizardForm();
                    this.CloseHelp();
                }
            }
            else
            {
                this.CloseHelp();
            }
        }

        /// <summary>
        /// F1 opens help except in View mode, where the Help button is hidden too; KeyPreview, set
        /// in Init, makes this fire for keys pressed in child controls.
        /// </summary>
        virtual protected void WizardForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            System.Windows.Forms.Keys crnKey = e.KeyCode;

            switch (crnKey)
            {
                case Keys.F1:
                    {
                        if (m_wizardMode == WizardMode.View)
                        {
                            return;
                        }

                        this.ShowHelpPage();
                        e.Handled = true;
                    }
                    break;
            }
        }

        #endregion

        #region IDisposable members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region disable designer support for Auto Scaling

        /// <summary>
        /// Designer layout: a fixed dialog with the banner panel on top, the navigation panel on
        /// the left, the step panel in the middle and buttons anchored bottom-right. InitButtons
        /// and FitUserControlPanel replace the button and step-panel positions at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.leftPanel = new DevExpress.XtraEditors.PanelControl();
            this.topPanel = new DevExpress.XtraEditors.PanelControl();
            this.BannerText = new DevExpress.XtraEditors.LabelControl();
            this.BannerName = new DevExpress.XtraEditors.LabelControl();
            this.pbTopBanner = new System.Windows.Forms.PictureBox();
            this.lblLine1 = new DevExpress.XtraEditors.LabelControl();
            this.lblLine2 = new DevExpress.XtraEditors.LabelControl();
            this.userControlPanel = new DevExpress.XtraEditors.PanelControl();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.leftPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).BeginInit();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTopBanner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userControlPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnOk.Appearance.Options.UseFont = true;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(424, 328);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 24);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnHelp.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnHelp.Appearance.Options.UseFont = true;
            this.btnHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnHelp.Location = new System.Drawing.Point(193, 328);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 24);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "&Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnBack.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnBack.Appearance.Options.UseFont = true;
            this.btnBack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBack.Location = new System.Drawing.Point(273, 328);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(72, 24);
            this.btnBack.TabIndex = 3;
            this.btnBack.Text = "< &Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCancel.Appearance.Options.UseFont = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(500, 328);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // leftPanel
            // 
            this.leftPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.leftPanel.Location = new System.Drawing.Point(0, 61);
            this.leftPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(180, 298);
            this.leftPanel.TabIndex = 0;
            // 
            // topPanel
            // 
            this.topPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.topPanel.Controls.Add(this.BannerText);
            this.topPanel.Controls.Add(this.BannerName);
            this.topPanel.Controls.Add(this.pbTopBanner);
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(575, 59);
            this.topPanel.TabIndex = 19;
            // 
            // BannerText
            // 
            this.BannerText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BannerText.Appearance.BackColor = System.Drawing.Color.White;
            this.BannerText.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BannerText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BannerText.Location = new System.Drawing.Point(43, 26);
            this.BannerText.Name = "BannerText";
            this.BannerText.Size = new System.Drawing.Size(56, 13);
            this.BannerText.TabIndex = 4;
            this.BannerText.Text = "BannerText";
            // 
            // BannerName
            // 
            this.BannerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BannerName.Appearance.BackColor = System.Drawing.Color.White;
            this.BannerName.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BannerName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BannerName.Location = new System.Drawing.Point(20, 11);
            this.BannerName.Name = "BannerName";
            this.BannerName.Size = new System.Drawing.Size(72, 13);
            this.BannerName.TabIndex = 3;
            this.BannerName.Text = "BannerName";
            // 
            // pbTopBanner
            // 
            this.pbTopBanner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTopBanner.BackColor = System.Drawing.Color.Transparent;
            this.pbTopBanner.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbTopBanner.Location = new System.Drawing.Point(521, 5);
            this.pbTopBanner.Name = "pbTopBanner";
            this.pbTopBanner.Size = new System.Drawing.Size(49, 49);
            this.pbTopBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbTopBanner.TabIndex = 2;
            this.pbTopBanner.TabStop = false;
            this.pbTopBanner.Visible = false;
            // 
            // lblLine1
            // 
            this.lblLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLine1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.lblLine1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLine1.Location = new System.Drawing.Point(0, 59);
            this.lblLine1.Name = "lblLine1";
            this.lblLine1.Size = new System.Drawing.Size(4, 17);
            this.lblLine1.TabIndex = 20;
            // 
            // lblLine2
            // 
            this.lblLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLine2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.lblLine2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLine2.Location = new System.Drawing.Point(181, 314);
            this.lblLine2.Name = "lblLine2";
            this.lblLine2.Size = new System.Drawing.Size(4, 17);
            this.lblLine2.TabIndex = 21;
            // 
            // userControlPanel
            // 
            this.userControlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userControlPanel.Location = new System.Drawing.Point(190, 69);
            this.userControlPanel.Name = "userControlPanel";
            this.userControlPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.userControlPanel.Size = new System.Drawing.Size(379, 235);
            this.userControlPanel.TabIndex = 1;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnNext.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnNext.Appearance.Options.UseFont = true;
            this.btnNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNext.Location = new System.Drawing.Point(344, 328);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(72, 24);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "&Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // WizardForm
            // 
            this.AcceptButton = this.btnNext;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(575, 359);
            this.Controls.Add(this.leftPanel);
            this.Controls.Add(this.lblLine2);
            this.Controls.Add(this.lblLine1);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.userControlPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wizard";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.WizardForm_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WizardForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.leftPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTopBanner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userControlPanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Selecting step 0 through SwitchToStep runs its OnFirstSelect, fills the banner and
        /// activates the links; later activations do nothing until ShowDialog(true) sets the flag
        /// again.
        /// </summary>
        protected void WizardForm_Activated(object sender, System.EventArgs e)
        {
            if (m_bStartOnFirstPage)
            {
                m_bStartOnFirstPage = false;

                if (m_links.Count > 0)
                {
                    // Force selection of first page, otherwise links won't be activated
                    m_selectedIndex = -1;
                    WizardLink lnk = m_links[0];
                    this.SwitchToStep(lnk);
                }
            }
        }

        #region IWizardForm Members

        /// <summary>
        /// Explicit interface members that forward to the form's own Size, ControlBox and Close.
        /// </summary>
        Size IWizardForm.Size
        {
            get { return this.Size; }
            set { this.Size = value; }
        }

        bool IWizardForm.ControlBox
        {
            get { return this.ControlBox; }
            set { this.ControlBox = value; }
        }
        void IWizardForm.Close()
        {
            this.Close();
        }

        #endregion
    }
}
