/*
 * Hosts a sequence of page controls as a step-by-step wizard, with a banner area on top, the pages
 * in a fill-docked panel and Back/Next buttons at the bottom. Pages are added through Add, each
 * held in a link whose Enabled flag decides whether navigation may land on it, and m_selectedIndex
 * marks the one visible page. Page moves from the buttons, link labels or SelectStep go through
 * SwitchToStep, which lets the current page refuse via DeselectStep, raises PageChanging and
 * PageChanged and calls the page hooks before ActivateStep redraws the banner, pages and buttons.
 * Button enabled state is recomputed on each refresh from page validity, position and mode, unless
 * a caller has locked it with SetButtonEnabled. Finishing validates every enabled page, raises
 * Finishing, closes the hosting form and raises Finished, while closing unfinished runs through
 * the Closing handlers with an optional confirmation prompt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Resources;
using Quest.Toad.Controls;
using Quest.Toad.Gui;
using DevExpress.XtraWaitForm;

namespace Quest.Windows.UI
{
    /// <summary>
    /// The control implements IWin32Window and passes itself as the owner of the exit confirmation
    /// box shown in TryToCancelWizardForm.
    /// </summary>
    [ComVisible(false)]
    public class WizardControl : Quest.Toad.Controls.BaseUserControl, Quest.Windows.UI.Wizard.IWizardControl, System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Records the button chosen as default by SetDefaultButton and by InitButtons in New mode.
        /// </summary>
        private System.Windows.Forms.IButtonControl AcceptButton;

        /// <summary>
        /// Raised by SwitchToStep after the old page agreed to be left but before the switch
        /// happens; setting Cancel in the arguments stops the move while the old page is still
        /// shown.
        /// </summary>
        public event WizardControlEventHandler PageChanging;
        /// <summary>
        /// Raised after the new page is active and its OnSelected has run; leaving Cancel false
        /// lets SwitchToStep give the page focus, but Cancel here no longer undoes the switch.
        /// </summary>
        public event WizardControlEventHandler PageChanged;
        /// <summary>
        /// Raised from TryToCancelWizardForm when the wizard is being closed unfinished; Cancel in
        /// its arguments keeps the host open.
        /// </summary>
        public event WizardControlEventHandler Canceling;
        /// <summary>
        /// Raised by OnCancelWizardForm once a close or CancelWizard goes ahead on an unfinished
        /// wizard outside View mode.
        /// </summary>
        public event WizardControlEventHandler Canceled;
        /// <summary>
        /// Raised by FinishWizard after every enabled page passed Finish validation; setting Cancel
        /// stops finishing before the host is closed.
        /// </summary>
        public event WizardControlEventHandler Finishing;
        /// <summary>
        /// Raised by FinishWizard after Close, with the Next button already disabled.
        /// </summary>
        public event WizardControlEventHandler Finished;
        /// <summary>
        /// Raised with the first enabled page that fails Finish validation as sender; finishing
        /// stops there and no later page is checked.
        /// </summary>
        public event WizardControlEventHandler FinishFailed;
        /// <summary>
        /// Raised by ShowHelpPage before the help file is opened; setting Cancel suppresses opening
        /// it.
        /// </summary>
        public event WizardControlEventHandler ShowHelp;

        /// <summary>
        /// Win32 message and menu values for the native calls below; WM_SETICON with ICON_BIG sets
        /// a window's large icon, and SC_CLOSE is the command ID of the system menu's Close item.
        /// </summary>
        private const int               WM_SETICON      = 0x0080;
        private const int               WM_SETREDRAW    = 0x000B;
        private const int               ICON_SMALL      = 0; 
        private const int               ICON_BIG        = 1;
        private const int               MF_BYCOMMAND    = 0x00000000;
        private const int               MF_GRAYED       = 0x00000001;
        private const int               SC_CLOSE        = 0xF060;
        private const uint              WM_DESTROY      = 0x0002;
        private const uint              WM_CLOSE        = 0x0010;

        /// <summary>
        /// Used by SetAppIcon to send WM_SETICON to the owner window.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// SetCloseButtonState passes 0 as bRevert, which returns the window's current system menu
        /// for editing instead of resetting it.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto)] 
        static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);
        [DllImport("user32.dll",CharSet=CharSet.Auto)]	
        static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);
      
        /// <summary>
        /// ShowHelpPage joins the help folder and file name with PATH_DELIMITER, and appends
        /// DEFAULT_HELP_PATH to the application's startup path when no folder is set.
        /// </summary>
        protected const string          PATH_DELIMITER          = "\\";
        protected const string          DEFAULT_HELP_PATH       = "\\help\\";

        protected DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private System.ComponentModel.Container components = null;
        protected DevExpress.XtraEditors.LabelControl   lblLine1;
        /// <summary>
        /// Becomes the parent of every added page through RefreshLayout; RefreshLinks keeps only
        /// the selected page visible inside it.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl userControlPanel;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        /// <summary>
        /// Hidden at design time and exposed through the ProgressPanel property for callers to show
        /// while work runs.
        /// </summary>
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        
        #region attributes
        protected DevExpress.XtraEditors.PanelControl   topPanel;
        protected System.Windows.Forms.PictureBox       pbTopBanner;
        protected DevExpress.XtraEditors.LabelControl   BannerText;
        protected DevExpress.XtraEditors.LabelControl   BannerName;
        /// <summary>
        /// Ordered pages of the wizard; a link's index here is its step number and the value
        /// compared with m_selectedIndex.
        /// </summary>
        protected Wizard.WizardLinkCollection           m_links;
        /// <summary>
        /// When true the exit prompt appears even if no page reports Changed; it has effect only
        /// together with a non-empty m_exitMessage.
        /// </summary>
        protected bool                                  m_alwaysAskExitMessage;
        protected string                                m_exitMessage           = string.Empty;
        /// <summary>
        /// New moves forward with validation and shows Finish on the last step; Configure and View
        /// keep the Next caption and let AllowBackNext show or hide both buttons.
        /// </summary>
        protected WizardMode                            m_wizardMode;
        /// <summary>
        /// Set through SetLockSelectedControl; while true EnableButtons disables Back, Next, Finish
        /// and OK regardless of any button locks.
        /// </summary>
        protected bool                                  m_wizardLocked;
        /// <summary>
        /// Index in m_links of the visible page, -1 until the first Add sets it to 0;
        /// WizardForm_Activated sets it back to -1 before switching to page 0 so SwitchToStep does
        /// not see page 0 as already selected.
        /// </summary>
        protected int                                   m_selectedIndex         = -1;
        protected bool                                  m_allowBackNext         = true;
        /// <summary>
        /// Set by FinishWizard before Close and cleared by BeforeShowDialog; while true, the
        /// closing handlers skip the cancel prompt and the Canceled event.
        /// </summary>
        protected bool                                  m_wizardFinished        = false;
        protected string                                m_helpFilePath;
        protected string                                m_helpFileName          = string.Empty;
        protected Image                                 m_topBanner;
        protected System.Windows.Forms.IButtonControl   m_acceptButton;
        protected Font                                  m_linkFont              = new Font("Microsoft Sans Serif" , 8);
        protected Font                                  m_selectedLinkFont      = new Font("Arial", 8, FontStyle.Bold);
        /// <summary>
        /// Static, so the icon loaded by GetAppIcon is shared by every wizard instance in the
        /// process.
        /// </summary>
        protected static Icon                           m_icon;
        protected Padding                               m_padding;
        /// <summary>
        /// m_HiddenForm is created once by ShowHelpPage as the invisible owner of help windows;
        /// WindowEnum stores in hWndHelp a window whose parent is that form.
        /// </summary>
        protected IntPtr                                hWndHelp;
        protected System.Windows.Forms.Form             m_HiddenForm;
        /// <summary>
        /// Captions loaded from resources in Init and replaceable through SetButtonText;
        /// RefreshButtons copies the Back and Next/Finish captions onto the buttons.
        /// </summary>
        protected string                                m_btnBackText;
        protected string                                m_btnNextText;
        protected string                                m_btnOKText;
        protected string                                m_btnCancelText;
        protected string                                m_btnFinishText;
        protected string                                m_btnHelpText;
        /// <summary>
        /// Recomputed by EnableButtons on every RefreshButtons call, except for a button whose
        /// matching Locked flag is set.
        /// </summary>
        protected bool                                  m_btnBackEnabled        = true;
        protected bool                                  m_btnNextEnabled        = true;
        protected bool                                  m_btnOKEnabled          = true;
        protected bool                                  m_btnCancelEnabled      = true;
        protected bool                                  m_btnFinishEnabled      = true;
        protected bool                                  m_btnHelpEnabled        = true;
        /// <summary>
        /// Set by SetButtonEnabled so a caller's enabled state wins over the computed one;
        /// SwitchToStep clears all of them on every call, so a lock lasts only until the next page
        /// switch attempt.
        /// </summary>
        protected bool                                  m_btnBackLocked         = false;
        protected bool                                  m_btnNextLocked         = false;
        protected bool                                  m_btnOKLocked           = false;
        protected bool                                  m_btnCancelLocked       = false;
        protected bool                                  m_btnFinishLocked       = false;
        protected bool                                  m_btnHelpLocked         = false;
        /// <summary>
        /// While true, DeselectStep skips the current page's OnDeselecting callback; Deselect
        /// validation still runs.
        /// </summary>
        private bool                                    bInProgress = false; 

        /// <summary>
        /// Makes WizardForm_Activated select the first page only on the first activation.
        /// </summary>
        protected bool                                  m_bStartOnFirstPage     = true;
        #endregion attributes
           
        /// <summary>
        /// A wizard built without arguments runs in New mode.
        /// </summary>
        public WizardControl() : this(WizardMode.New)
        {
        
        }
#region  Public member methods
        /// <summary>
        /// InitializeComponent has to run before Init, and Init before any Add, because Add and the
        /// refresh methods use the link collection Init creates.
        /// </summary>
        public WizardControl(WizardMode mode)
        {
            System.Reflection.Assembly assem   = System.Reflection.Assembly.GetExecutingAssembly();
            string[] stringresources            = assem.GetManifestResourceNames();


            InitializeComponent();
            m_wizardMode = mode;
            Init();
        }

        /// <summary>
        /// Default banner image for pages that have no TopBanner of their own; the setter only
        /// toggles the picture box, while ActivateStep puts the image into it on the next page
        /// switch.
        /// </summary>
        public Image TopBanner
        {
            get { return m_topBanner; }
            set 
            { 
                m_topBanner = value;
                pbTopBanner.Visible = m_topBanner != null;
            }
        }
        /// <summary>
        /// Hides the banner area and the separator line below it, leaving only the page panel and
        /// the button bar.
        /// </summary>
        public void HideTopPanel()
        {
            topPanel.Visible = false;
            lblLine1.Visible = false;
        }

        /// <summary>
        /// True as soon as any page, enabled or not, reports Changed; TryToCancelWizardForm uses it
        /// to decide whether to ask before exiting.
        /// </summary>
        public bool Changed
        {
            get
            {
                foreach(Wizard.WizardLink lnk in m_links)
                {
                    if(lnk.Control.Changed)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Read by InitButtons only in Configure and View modes, where it shows or hides Back and
        /// Next together.
        /// </summary>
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

        /// <summary>
        /// The first page added becomes the selected page; the returned value is the page's
        /// position in m_links. Subscribing to StateChangedInternal makes every state change of the
        /// page recompute buttons and page visibility.
        /// </summary>
        public virtual int  Add(IWizardStepControl control)
        {
            // Set before the page is added so the RefreshLayout call below already treats it as
            // the selected page and shows it.
            if(m_links.Count == 0)
                m_selectedIndex = 0;
            int index = m_links.Add(control);
            control.StateChangedInternal += new WizardControlEventHandler(WizardStepChanged);
            // Parented (RefreshLayout) before its handle is made: Mono leaves a control whose handle was made
            // without a parent under its hidden parking window, so the page would never be drawn.
            RefreshLayout();
            (control as Control).CreateControl();
            return index;
        }

        /// <summary>
        /// Finish maps to btnNext because the same button carries the Finish caption on the last
        /// step; other button types do nothing here.
        /// </summary>
        public void SetFocus(WizardButtonType buttonType)
        {
            switch(buttonType)
            {
                case WizardButtonType.Back:
                    btnBack.Focus();
                    break;
                case WizardButtonType.Next:
                    btnNext.Focus();
                    break;
                case WizardButtonType.Finish:
                    btnNext.Focus();
                    break;
            }
        }

        /// <summary>
        /// Finish again maps to btnNext; a button type without a case leaves every button
        /// unchanged.
        /// </summary>
        public void SetButtonVisible(WizardButtonType buttonType, bool bVisible)
        {
            switch (buttonType)
            {
                case WizardButtonType.Back:
                    btnBack.Visible = bVisible;
                    break;
                case WizardButtonType.Next:
                    btnNext.Visible = bVisible;
                    break;
                case WizardButtonType.Finish:
                    btnNext.Visible = bVisible;
                    break;
            }
        }

        /// <summary>
        /// Refresh repaints the control after the default button changes; unhandled button types
        /// only trigger the repaint.
        /// </summary>
        public void SetDefaultButton(WizardButtonType buttonType)
        {
            switch (buttonType)
            { 
                case WizardButtonType.Back:
                    AcceptButton = btnBack;
                    break;
                case WizardButtonType.Next:
                    AcceptButton = btnNext;
                    break;
                case WizardButtonType.Finish:
                    AcceptButton = btnNext;
                    break;
            }
            Refresh();
        }

        /// <summary>
        /// Stores the caption for the given button type and applies it at once through
        /// RefreshButtons.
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
            RefreshButtons();
        }


        /// <summary>
        /// Besides storing the value, marks the button locked so EnableButtons keeps it instead of
        /// recomputing it, until the next SwitchToStep clears the locks. For Cancel it also greys
        /// or re-enables the Close item of the window's system menu.
        /// </summary>
        public virtual void SetButtonEnabled(WizardButtonType buttonType, bool enabled)
        {
            switch(buttonType)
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
                    SetCloseButtonState(enabled);
                    break;
                case WizardButtonType.Help:
                    m_btnHelpEnabled = enabled;
                    m_btnHelpLocked = true;
                    break;
            }
            RefreshButtons();
        }

        /// <summary>
        /// Names that give no link, or a link without a page control, are ignored; an enabled check
        /// is not made, so a disabled page can be selected by name.
        /// </summary>
        public void SelectStep(string name)
        {
            Wizard.WizardLink link = m_links[name];
            if(link != null)
                if(link.Control != null)
                    SwitchToStep(link);
        }

        /// <summary>
        /// In New mode the last enabled step finishes the wizard instead of moving; in other modes
        /// it only moves, and on the final page SelectNextStep stays on the current index so
        /// SwitchToStep returns without a change.
        /// </summary>
        public void GoToNextStep()
        {
            if (m_wizardMode == WizardMode.New)
            {
                if (IsLastStep())
                {
                    FinishWizard();
                }
                else
                {
                    SelectNextStep();
                }
            }
            else
            {
                SelectNextStep();
            }
        }


        /// <summary>
        /// Enabling a step makes it reachable for SelectNextStep, SelectPreviousStep and
        /// IsLastStep; RefreshLayout then updates visibility and the Next/Finish caption.
        /// </summary>
        public void ShowStep(string name)
        {
            Wizard.WizardLink link = m_links[name];
            if (link == null || link.Control == null) return;
            link.Enabled = true;
            RefreshLayout();
        }

        /// <summary>
        /// If the hidden step is the selected one, RefreshLinks hides its page without moving the
        /// selection, so no page stays visible until the next switch.
        /// </summary>
        public void HideStep(string name)
        {
            Wizard.WizardLink link = m_links[name];
            if (link == null || link.Control == null) return;
            link.Enabled = false;
            RefreshLayout();
        }

        public bool InProgress
        { 
            get { return bInProgress; }
            set { bInProgress = value; }
        }

        public ProgressPanel ProgressPanel
        { 
            get { return progressPanel; }
        }
#endregion
#region Object events methods
        #endregion

#region Protected methods
        /// <summary>
        /// Loads the embedded icon into the static cache on the first successful call; when the
        /// resource is missing, null is returned and the lookup is tried again on the next call.
        /// </summary>
        protected virtual System.Drawing.Icon GetAppIcon()
        { 
            if (m_icon == null)
            {
                Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream IconStream = assem.GetManifestResourceStream("Quest.Windows.UI.app_icon.ico");
                if (IconStream != null)
                {

                    m_icon = new System.Drawing.Icon(IconStream);
                    return m_icon;
                }
            }
            return m_icon;
        }


        /// <summary>
        /// Meant to be called by the host before showing the wizard: applies captions and
        /// visibility and clears the finished flag, so the cancel handling works again when the
        /// control is shown a second time.
        /// </summary>
        public virtual void BeforeShowDialog()
        {
            InitButtons();
            m_wizardFinished = false;
        }


        
        /// <summary>
        /// Nothing is sent when the owner or the loaded icon is null.
        /// </summary>
        protected virtual void SetAppIcon(IWin32Window owner)
        {
            if (owner != null)
            {
                Icon icon = GetAppIcon();
                if (icon != null)
                    SendMessage(owner.Handle, WM_SETICON, new IntPtr(ICON_BIG), icon.Handle);
            }
        }

        /// <summary>
        /// Creates the page collection and loads the default captions from the resource set;
        /// ResourceManager returns null for a missing key, which the Next and Finish caption
        /// assignments in InitButtons and RefreshButtons check for.
        /// </summary>
        protected virtual void Init()
        {
            m_links = new Wizard.WizardLinkCollection();
            ResourceManager res_man = new ResourceManager("DorleRia.General.UI.Wizard.Wizard", Assembly.GetExecutingAssembly());
            m_btnBackText = res_man.GetString("ButtonBack");
            m_btnCancelText = res_man.GetString("ButtonCancel");
            m_btnFinishText = res_man.GetString("ButtonFinish");
            m_btnHelpText = res_man.GetString("ButtonHelp");
            m_btnNextText = res_man.GetString("ButtonNext");
            m_btnOKText = res_man.GetString("ButtonOK");
            m_padding.Left = Defaults.FormHorizontalPadding;
            m_padding.Right = Defaults.FormHorizontalPadding;
            m_padding.Top = Defaults.FormVerticalPadding;
            m_padding.Bottom = Defaults.FormVerticalPadding;
        }
#endregion
#region Protected attributes
        #endregion
       
        #region Protected methods
        /// <summary>
        /// Exposes the help provider that InitializeComponent uses to give each child control an
        /// empty help file and topic.
        /// </summary>
        public HelpTopicProvider HelpTopicProvider
        {
            get
            {
                return helpTopicProvider;
            }
        }

        /// <summary>
        /// Adds each page to userControlPanel once, with LinkCreated guarding against adding it
        /// again on later calls, then updates page visibility and buttons.
        /// </summary>
        protected virtual void RefreshLayout()
        {
            foreach(Wizard.WizardLink lnk in m_links)
            {
                if(lnk.LinkCreated == false)
                {
                    userControlPanel.Controls.Add(lnk.Control as Control);
                    lnk.LinkCreated = true;
                }
            }
            RefreshLinks();
            RefreshButtons();
        }

        /// <summary>
        /// Only the selected page is visible, and only while its link is enabled; every other page,
        /// and a disabled selected page, is hidden. IndexOf is looked up for each link, so the cost
        /// grows with the square of the page count.
        /// </summary>
        protected virtual void RefreshLinks()
        {
            foreach(Wizard.WizardLink lnk in m_links)
            {
                if(lnk.Enabled)
                {                        
                    int index = m_links.IndexOf(lnk);
                    if(index == m_selectedIndex)
                    {
                        lnk.Control.Visible = true;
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


        /// <summary>
        /// Applies captions, heights and visibility for the current mode before the dialog shows.
        /// In New mode the Finish caption depends on the selected index being the last one in
        /// m_links, counting disabled pages, whereas RefreshButtons uses IsLastStep and skips
        /// disabled pages.
        /// </summary>
        protected virtual void InitButtons()
        {
            int captionHeight           = SystemMetrics.CaptionHeight;
            int frameThick              = SystemMetrics.FrameThickness;
            int buttonHeight            = Defaults.ButtonHeight;
            int topPanelHeight          = Height - Defaults.FormVerticalPadding - buttonHeight - captionHeight - frameThick * 2;
            int buttonhorizontalSpace   = Defaults.ButtonHorizontalSpace;

            btnBack.Height              = buttonHeight;
            btnNext.Height              = buttonHeight;

            if (m_btnBackText != null)
                btnBack.Text = m_btnBackText;

             
            switch(m_wizardMode)
            { 
                case WizardMode.New:
                    if(m_selectedIndex == m_links.Count - 1)
                    {
                        if (m_btnFinishText != null)
                            btnNext.Text = m_btnFinishText;
                    }
                    else
                    {
                        if(m_btnNextText != null)
                        btnNext.Text = m_btnNextText;
                    }
                    AcceptButton = btnNext;
                    break;
                // Configure and View behave alike here: the Next caption is used and both buttons
                // follow AllowBackNext.
                case WizardMode.Configure:
                    btnNext.Text = m_btnNextText;
                    if(m_allowBackNext)
                    {
                        btnNext.Visible = true;
                        btnBack.Visible = true;
                    }
                    else
                    {
                        btnNext.Visible = false;
                        btnBack.Visible = false;
                    }
                    break;
                case WizardMode.View:
                    btnNext.Text = m_btnNextText;
                    if(m_allowBackNext)
                    {
                        btnNext.Visible = true;
                        btnBack.Visible = true;
                    }
                    else
                    {
                        btnNext.Visible = false;
                        btnBack.Visible = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// In New mode the caption reads Finish on the last enabled page and Next elsewhere.
        /// </summary>
        protected virtual void RefreshButtons()
        {
            // EnableButtons runs first so the enabled flags applied below reflect the current
            // page's validity and the locks.
            EnableButtons();
            btnBack.Enabled = m_btnBackEnabled;
            btnBack.Text = m_btnBackText;
            if(m_wizardMode == WizardMode.New)
            {
                btnNext.Enabled = m_btnNextEnabled;
                if (IsLastStep() && m_btnFinishText != null)
                {
                    btnNext.Text = m_btnFinishText;
                }
                else if (m_btnNextText != null)
                {
                    btnNext.Text = m_btnNextText;
                    // The button's DialogResult is reset only when the Next caption is shown; with
                    // the Finish caption it is left as it is.
                    btnNext.DialogResult = DialogResult.None;
                }
                
               
            }
            else
            {
                btnNext.Enabled = m_btnNextEnabled;
            }
        }


        #endregion Protected methods
        #region Protected methods
        /// <summary>
        /// Both handlers route link labels to LinkClickHandler; pressing Space on a focused link
        /// label navigates like a click.
        /// </summary>
        protected virtual void LinkClicked(object sender, System.EventArgs args)
        {
            LinkClickHandler(sender);
        }

        protected virtual void KeyPressed(object sender, KeyEventArgs args)
        {
            if(args.KeyCode == Keys.Space)
                LinkClickHandler(sender);
        }


        /// <summary>
        /// Finds the step whose label is the sender by reference; a sender that is not a LinkLabel,
        /// or matches no step, does nothing.
        /// </summary>
        protected virtual void LinkClickHandler(object sender)
        {
            LinkLabel lnk = sender as LinkLabel;
            if(lnk != null)
            { 
                foreach(Wizard.WizardLink wlnk in m_links)
                {
                    if((object)wlnk.Link == (object)lnk)
                    {
                        SwitchToStep(wlnk);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the selected index is outside the page list, for example before any
        /// page was added, so callers must handle null; otherwise the arguments describe the
        /// current page with direction Cancel.
        /// </summary>
        protected virtual WizardControlEventArgs GetWizardControlArguments()
        {
            WizardControlEventArgs  arguments = null;
            if(m_selectedIndex >= 0 && m_selectedIndex < m_links.Count)
            { 
                Wizard.WizardLink       link        = m_links[m_selectedIndex] as Wizard.WizardLink;
                arguments                           = new WizardControlEventArgs(link.Control);
                arguments.Control                   = link.Control;
                arguments.ValidationMode            = ValidationMode.NotDefined;
                arguments.Direction                 = WizardDirection.Cancel;
            }
            return arguments;
        }

        /// <summary>
        /// Locking disables the navigation buttons through EnableButtons; both refreshes run so
        /// buttons and pages match the new state at once.
        /// </summary>
        protected virtual void SetLockSelectedControl(bool isLocked)
        {
            m_wizardLocked = isLocked;
            RefreshButtons();
            RefreshLinks();
        }

        /// <summary>
        /// Runs after m_selectedIndex has moved to the new page. A page's own TopBanner overrides
        /// the wizard's default banner. With a picture, BannerName ends one control spacing left of
        /// it: a picture at x 521, the label at x 3 and a spacing of 6 give a width of 512. Without
        /// a picture the label's left margin is mirrored on the right: a 575-wide panel and x 3
        /// give 569.
        /// </summary>
        protected virtual void ActivateStep(Wizard.WizardLink nextLnk)
        {
            SuspendRefreshing();
            BannerName.Text = nextLnk.Control.BannerCaption;
            BannerText.Text = nextLnk.Control.BannerText;
            Image img;
            if(nextLnk.Control.TopBanner != null)
            {
                img = nextLnk.Control.TopBanner;
            }
            else
            {
                img = TopBanner;
            }
            if(img != null)
            {
                pbTopBanner.Image = img;
                pbTopBanner.Visible = true;
                BannerName.Width = pbTopBanner.Left - BannerName.Left - Defaults.ControlHorizontalSpace;
            }
            else
            {
                pbTopBanner.Visible = false;
                BannerName.Width = topPanel.Width - BannerName.Left * 2;
                
            }
            RefreshLinks();
            RefreshButtons();
            ResumeRefreshing();
        }

        /// <summary>
        /// Has no body here; the pair brackets ActivateStep, and ResumeRefreshing repaints the
        /// control and invalidates its children afterwards.
        /// </summary>
        protected virtual void SuspendRefreshing()
        {
        }

        protected virtual void ResumeRefreshing()
        {
            Refresh();
            Invalidate(true);
        }
        public void CloseHelp()
        { 
        }

        /// <summary>
        /// Works on this control's own window handle. The flag passed is 1 (MF_GRAYED) to grey
        /// Close or 0 to enable it, and since MF_BYCOMMAND is zero, SC_CLOSE is read as a command
        /// ID rather than a menu position.
        /// </summary>
        protected virtual void SetCloseButtonState(bool enabled)
        {
            bool    bEnabled            = enabled;
            IntPtr  hwnd                = Handle;
            IntPtr  hMenu               = GetSystemMenu(hwnd,0);
            int     iResult             = EnableMenuItem(hMenu, SC_CLOSE, (bEnabled == false ? 1 : 0));
        }

        /// <summary>
        /// Window enumeration callback: returning 1 keeps enumeration going, and a window whose
        /// parent is the hidden help owner is stored in hWndHelp.
        /// </summary>
        private int WindowEnum(IntPtr hWnd, int lParam)
        {
            if (m_HiddenForm != null)
            {
                if (m_HiddenForm.Handle.ToInt32() == Quest.Windows.UI.WizardControl.UnManagedMethods.GetParent(hWnd).ToInt32())
                    hWndHelp = hWnd;
            }
            return 1;
        }    

        /// <summary>
        /// The order matters: the old page may refuse in DeselectStep, the new page is initialised
        /// on its first visit, PageChanging and the new page's OnSelecting may each cancel, and
        /// only then is the old page told OnDeselected, the index moved and the UI refreshed.
        /// Direction is set only in New mode; elsewhere it stays NotDefined, which DeselectStep
        /// validates like a forward move.
        /// </summary>
        protected virtual void SwitchToStep(Wizard.WizardLink lnk)
        {
            // The locks are cleared before any check, so even a call for the current page or for a
            // link not in the list releases buttons locked by SetButtonEnabled.
            m_btnBackLocked = false;
            m_btnNextLocked = false;
            m_btnOKLocked = false;
            m_btnCancelLocked = false;
            m_btnFinishLocked = false;
            m_btnHelpLocked = false;
            int index = m_links.IndexOf(lnk);
            if(index < 0 || index == m_selectedIndex)
                return;

            WizardDirection direction = WizardDirection.NotDefined;
            if(m_wizardMode == WizardMode.New)
            { 
                if(index < m_selectedIndex)
                    direction = WizardDirection.Backward;
                else 
                    direction = WizardDirection.Forward;
            }
            //DeselectStep
            Wizard.WizardLink currLnk = m_links[m_selectedIndex];
            Wizard.WizardLink nextLnk = lnk;
            if(!DeselectStep(nextLnk, direction))
                return;

            // OnFirstSelect runs before PageChanging, so a page is initialised even if the switch
            // is cancelled later, and Initialized keeps it from running again.
            if(!nextLnk.Initialized)
            { 
                nextLnk.Control.OnFirstSelect();
                nextLnk.Initialized = true;
            } 

            WizardControlEventArgs  arguments = new WizardControlEventArgs(nextLnk.Control);
            arguments.Control = nextLnk.Control;
            arguments.PreviousControl = currLnk == null ? null : currLnk.Control;
            arguments.Direction = direction;

            if(PageChanging != null)
            {
                PageChanging(this, arguments);
                if(arguments.Cancel) return;
            }

            nextLnk.Control.OnSelecting(arguments);
            if(arguments.Cancel) return;
            if (currLnk != null)
                currLnk.Control.OnDeselected(arguments);
            // The index moves only after every chance to cancel has passed, so ActivateStep and
            // the button refresh already see the new page.
            m_selectedIndex = index;
            ActivateStep(nextLnk);
            arguments.ValidationMode = ValidationMode.NotDefined;

            nextLnk.Control.OnSelected(arguments);
            // Focus goes to the new page unless PageChanged set Cancel or the page sets NoFocus.
            if(PageChanged != null)
            {
                PageChanged(this, arguments);
                if(!arguments.Cancel)
                    if(nextLnk.Control.NoFocus == false)
                        nextLnk.Control.SetFocus();

            }
            else
                if (nextLnk.Control.NoFocus == false)
                    nextLnk.Control.SetFocus();
        }

        /// <summary>
        /// Returns true when no page is selected. Outside View mode, forward and undefined moves
        /// also require the page to pass Deselect validation, while Backward and Finish moves do
        /// not: going from step 2 back to step 1 in New mode gives Backward, so an invalid step 2
        /// can still be left.
        /// </summary>
        protected virtual bool DeselectStep(Wizard.WizardLink nextLnk, WizardDirection dir)
        {
            if(m_selectedIndex >= 0 && m_selectedIndex < m_links.Count)
            {
                Wizard.WizardLink currLnk = m_links[m_selectedIndex] as Wizard.WizardLink;
                WizardControlEventArgs  arguments = new WizardControlEventArgs(currLnk.Control);
                arguments.Control = currLnk.Control;
                if(nextLnk != null)
                    arguments.NextControl = nextLnk.Control;
                arguments.Direction = dir;
                // OnDeselecting is skipped while InProgress is set, so the page gets no chance to
                // cancel during that time.
                if (! InProgress)
                 currLnk.Control.OnDeselecting(arguments);
                if(arguments.Cancel)
                    return false;
                if(m_wizardMode != WizardMode.View)
                {
                    if(dir != WizardDirection.Backward && dir != WizardDirection.Finish)
                    {
                        if(!currLnk.Control.IsValid(ValidationMode.Deselect))
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handler for a page's StateChangedInternal: a change in page validity or state
        /// immediately updates the enabled buttons and page visibility.
        /// </summary>
        protected virtual void WizardStepChanged(object sender, WizardControlEventArgs args)
        {
            RefreshButtons();
            RefreshLinks();
        }

        /// <summary>
        /// Canceling handlers may veto first; when no page is selected the arguments are null and a
        /// veto cannot be expressed. The exit prompt then appears only for a non-empty message and
        /// when always-ask is on or some page reports Changed, and answering No, which is the
        /// default button, keeps the host open. Otherwise e.Cancel ends up false.
        /// </summary>
        protected virtual void TryToCancelWizardForm(System.ComponentModel.CancelEventArgs e)
        {
            bool bCancel = false;
            if (Canceling != null)
            {
                WizardControlEventArgs arguments = GetWizardControlArguments();
                Canceling(this, arguments);
                if (arguments != null && arguments.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
            if (m_exitMessage != null && m_exitMessage.Length > 0)
            {
                if (m_alwaysAskExitMessage || Changed)
                {
                    if (DevExpress.XtraEditors.XtraMessageBox.Show(this, m_exitMessage, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        if (e != null)
                            e.Cancel = true;
                        return;
                    }
                }
            }
            if (e != null)
            {
                e.Cancel = bCancel;
            }
        }

        /// <summary>
        /// The arguments passed with Canceled are null when no page is selected.
        /// </summary>
        protected virtual void OnCancelWizardForm()
        {
            if (Canceled != null)
            {
                Canceled(this, GetWizardControlArguments());
            }
        }

        /// <summary>
        /// Pages are checked in m_links order and disabled pages are skipped; the first enabled
        /// page that fails Finish validation stops finishing, so later pages are not validated.
        /// </summary>
        protected virtual void FinishWizard()
        {
            foreach(Wizard.WizardLink link in m_links)
            {
                if(link.Enabled && !link.Control.IsValid(ValidationMode.Finish))
                {
                    if(FinishFailed != null)
                    {
                        WizardControlEventArgs  arguments = new WizardControlEventArgs(link.Control);
                        arguments.Direction = WizardDirection.Finish;
                        FinishFailed(link.Control, arguments);
                    }
                    return;
                }
            }
            
            if(Finishing != null)
            {
                WizardControlEventArgs  arguments = new WizardControlEventArgs(null);
                arguments.Direction = WizardDirection.Finishing;
                Finishing(this, arguments);
                if(arguments.Cancel)
                    return;
            }

            // Deselecting with direction Finish still lets the current page refuse in
            // OnDeselecting, but skips its Deselect validation because Finish validation already
            // ran above.
            if(DeselectStep(null, WizardDirection.Finish))
            {
                // DialogResult is set before Close so the host sees OK while closing; Finished
                // fires after Close and m_wizardFinished is set before it, so closing handlers
                // running inside Close see the wizard as finished.
                DialogResult = DialogResult.OK;
                m_wizardFinished = true;
                Close();
                
                if(Finished != null)
                {
                    WizardControlEventArgs  arguments = new WizardControlEventArgs(null);
                    arguments.Direction = WizardDirection.Finish;
                    btnNext.Enabled = false;
                    Finished(this, arguments);
                }
                // Clearing the Cancel lock means WizardForm_Closing no longer refuses a close
                // because Cancel was disabled through SetButtonEnabled.
                m_btnCancelLocked = false;
            }
        }

        /// <summary>
        /// Closes the hosting form only when the parent is a DocumentForm or a Slider; with any
        /// other parent, or none, nothing happens.
        /// </summary>
        protected void Close()
        {
            if (Parent is DocumentForm)
                ((DocumentForm)Parent).Close();
            else
                if (Parent is Slider)
                ((Slider)Parent).Close();
        }

        /// <summary>
        /// True when no enabled page follows the selected one. With four pages where pages 2 and 3
        /// are disabled, index 1 is the last step: the loop checks 2 and 3, finds neither enabled
        /// and returns true.
        /// </summary>
        protected virtual bool IsLastStep()
        {
            if(m_selectedIndex == m_links.Count - 1)
                return true;
            for (int i0 = m_selectedIndex + 1; i0 < m_links.Count; i0++)
            {
                if (m_links[i0].Enabled)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// When no later page is enabled, the index stays the current one, so SwitchToStep sees the
        /// same index and only clears the button locks.
        /// </summary>
        protected virtual void SelectNextStep()
        {
            int index = m_selectedIndex;
            for(int i = m_selectedIndex + 1; i < m_links.Count;i++)
            {
                if(m_links[i].Enabled)
                {
                    index = i;
                    break;
                }
            }
            Wizard.WizardLink link = m_links[index];
            if(link != null)
                SwitchToStep(link);
        }

        /// <summary>
        /// Searches backwards for the nearest enabled page; when none exists the current index is
        /// kept and SwitchToStep changes nothing but the locks.
        /// </summary>
        protected virtual void SelectPreviousStep()
        {
            int index = m_selectedIndex;
            for(int i = m_selectedIndex - 1; i >= 0; i--)
            {
                if(m_links[i].Enabled)
                {
                    index = i;
                    break;
                }
            }
            if(index >=0)
            {            
                Wizard.WizardLink link = m_links[index];
                if(link != null)
                    SwitchToStep(link);
            }
        }

        /// <summary>
        /// Unlocked buttons get computed values: New mode enables Back past the first page and Next
        /// and Finish when the current page IsValid; View ignores validity and uses position only;
        /// Configure, the default case, needs both and also sets OK. In Configure with three pages,
        /// index 2 and a valid page give Back enabled and Next disabled, since 2 is not less than
        /// 2.
        /// </summary>
        protected virtual void EnableButtons()
        {
            if(m_wizardLocked)
            { 
                m_btnBackEnabled = false;
                m_btnNextEnabled = false;
                m_btnFinishEnabled = false;
                m_btnOKEnabled = false;
                return;
            }
            Wizard.WizardLink link = m_links[m_selectedIndex];
            bool valid = true;
            if(link != null)
                valid = link.Control.IsValid();

            switch(m_wizardMode)
            {
                case WizardMode.New:
                    m_btnBackEnabled = m_btnBackLocked ? m_btnBackEnabled : m_selectedIndex > 0;
                    m_btnNextEnabled = m_btnNextLocked ? m_btnNextEnabled : valid;
                    m_btnFinishEnabled = m_btnFinishLocked ? m_btnFinishEnabled : valid;
                    break;
                case WizardMode.View:
                    m_btnBackEnabled = m_btnBackLocked ? m_btnBackEnabled : m_selectedIndex > 0;
                    m_btnNextEnabled = m_btnNextLocked ? m_btnNextEnabled : m_selectedIndex < m_links.Count -1;
                    break;
                default :
                    m_btnBackEnabled = m_btnBackLocked ? m_btnBackEnabled : valid && m_selectedIndex > 0;
                    m_btnNextEnabled = m_btnNextLocked ? m_btnNextEnabled : valid && m_selectedIndex < m_links.Count -1;
                    m_btnOKEnabled = m_btnOKLocked ? m_btnOKEnabled : valid;
                    break;
            }
        }
        /// <summary>
        /// The help file is the configured folder plus the file name, adding a backslash when the
        /// folder lacks one: folder docs and file w.chm give docs\w.chm. Without a folder the
        /// startup path plus \help\ is used. The page's HelpPageName picks the topic, and any
        /// exception from opening help is swallowed.
        /// </summary>
        protected virtual void ShowHelpPage()
        { 
            WizardControlEventArgs arguments = null;
            if(ShowHelp != null)
            { 
                arguments = GetWizardControlArguments();
                arguments.Direction = WizardDirection.NotDefined;
                ShowHelp(this, arguments);
            }
            // Help opens when no ShowHelp handler is attached or when the handler left Cancel
            // false.
            if(arguments == null ||
              (arguments != null && !arguments.Cancel))
            { 
                if(m_helpFileName != null && m_helpFileName.Length > 0)
                {
                    Wizard.WizardLink  link    = m_links[m_selectedIndex] as Wizard.WizardLink;
                    if(link != null)
                    {
                        string                  topicSelector    = link.Control.HelpPageName;
                        string                  helpFile         = string.Empty;
                        HelpNavigator helpNavigator    = HelpNavigator.Topic; 
                        if(m_helpFilePath != null && m_helpFilePath.Length > 0)
                        {
                            if(m_helpFilePath.EndsWith(PATH_DELIMITER))
                                helpFile = string.Format("{0}{1}", m_helpFilePath, m_helpFileName);
                            else
                                helpFile = string.Format("{0}{1}{2}", m_helpFilePath, PATH_DELIMITER, m_helpFileName);
                        }
                        else
                            helpFile  = string.Format("{0}{1}{2}", Application.StartupPath, DEFAULT_HELP_PATH, m_helpFileName);
                                               
                        try
                        {
                            if (m_HiddenForm == null)
                            {
                                m_HiddenForm = new System.Windows.Forms.Form();
                                m_HiddenForm.Visible = false;
                                
                            }
                            Help.ShowHelp(m_HiddenForm, helpFile, helpNavigator, topicSelector);
                        }
                        catch 
                        {}
                    }
                }
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// View mode closes the host; New mode finishes only when the selected index is the last in
        /// m_links, counting disabled pages, and otherwise moves on; Configure finishes directly.
        /// </summary>
        protected virtual void btnFinish_Click(object sender, System.EventArgs e)
        {
            if(m_wizardMode ==  WizardMode.View)
            {
                Close();
            }

            if(m_wizardMode == WizardMode.New)
            {
                if(m_selectedIndex == m_links.Count - 1)
                {
                    FinishWizard();
                }
                else
                {
                    SelectNextStep();
                }
            }
            if (m_wizardMode == WizardMode.Configure)
            {
                FinishWizard();
            }
        }

        /// <summary>
        /// Next also acts as Finish on the last enabled step in New mode, through GoToNextStep.
        /// </summary>
        protected virtual void btnNext_Click(object sender, System.EventArgs e)
        {
            GoToNextStep();
           
        }

        /// <summary>
        /// Back goes to the nearest earlier enabled page.
        /// </summary>
        protected virtual void btnBack_Click(object sender, System.EventArgs e)
        {
            SelectPreviousStep();
        }

        protected virtual void btnHelp_Click(object sender, System.EventArgs e)
        {
            ShowHelpPage();
        }

        /// <summary>
        /// The Cancel result is set before Close so the host reads it while closing; Close does
        /// nothing unless the parent is a DocumentForm or a Slider.
        /// </summary>
        protected virtual void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// A Cancel button disabled through SetButtonEnabled blocks closing outright. An unfinished
        /// wizard outside View mode goes through Canceling and the exit prompt, and raises Canceled
        /// only if the close proceeds.
        /// </summary>
        protected virtual void WizardForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!m_btnCancelEnabled && m_btnCancelLocked)
            {
                e.Cancel = true;
                return;
            }
            if (!m_wizardFinished && m_wizardMode != WizardMode.View)
            {
                TryToCancelWizardForm(e);
                if (e.Cancel == false)
                {
                    OnCancelWizardForm();
                    CloseHelp();
                }
            }
            else
                CloseHelp();
        }

        /// <summary>
        /// Runs after the form has already closed, so a veto from Canceling or the prompt cannot
        /// stop it; it only decides whether Canceled is raised.
        /// </summary>
        public void WizardDocumentForm_Closed(object sender, EventArgs e)
        {
            if (m_wizardFinished == false && m_wizardMode != WizardMode.View)
            {
                System.ComponentModel.CancelEventArgs eCanceled = new System.ComponentModel.CancelEventArgs();
                TryToCancelWizardForm(eCanceled);
                if (eCanceled.Cancel == false)
                {
                    OnCancelWizardForm();
                    CloseHelp();
                }
            }
            else
                CloseHelp();
        }

        /// <summary>
        /// Raises Canceled directly, without Canceling or the exit prompt, unless the wizard
        /// finished or is in View mode.
        /// </summary>
        public void CancelWizard()
        {
            if (!m_wizardFinished && m_wizardMode != WizardMode.View)
            {
                OnCancelWizardForm();
                CloseHelp();
            }
            else
                CloseHelp();
        }

#endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is disposed only on the managed path, when Dispose was called explicitly
            // rather than from a finalizer.
            if(disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.topPanel = new DevExpress.XtraEditors.PanelControl();
            this.progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.pbTopBanner = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BannerName = new DevExpress.XtraEditors.LabelControl();
            this.BannerText = new DevExpress.XtraEditors.LabelControl();
            this.lblLine1 = new DevExpress.XtraEditors.LabelControl();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.userControlPanel = new DevExpress.XtraEditors.PanelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTopBanner)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userControlPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnBack.Appearance.Options.UseFont = true;
            this.helpTopicProvider.SetHelpFile(this.btnBack, "");
            this.helpTopicProvider.SetHelpTopic(this.btnBack, "");
            this.btnBack.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBack.Location = new System.Drawing.Point(384, 5);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(90, 24);
            this.btnBack.TabIndex = 3;
            this.btnBack.Text = "< &Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // topPanel
            // 
            this.topPanel.AutoSize = true;
            this.topPanel.Controls.Add(this.progressPanel);
            this.topPanel.Controls.Add(this.pbTopBanner);
            this.topPanel.Controls.Add(this.tableLayoutPanel1);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(575, 59);
            this.topPanel.TabIndex = 19;
            this.topPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // progressPanel
            // 
            this.progressPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.progressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.progressPanel.AppearanceCaption.Options.UseFont = true;
            this.progressPanel.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.progressPanel.AppearanceDescription.Options.UseFont = true;
            this.progressPanel.Description = "Getting dependencies...";
            this.helpTopicProvider.SetHelpFile(this.progressPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.progressPanel, "");
            this.progressPanel.Location = new System.Drawing.Point(358, 5);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(157, 47);
            this.progressPanel.TabIndex = 5;
            this.progressPanel.Text = "progressPanel1";
            this.progressPanel.Visible = false;
            // 
            // pbTopBanner
            // 
            this.pbTopBanner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTopBanner.BackColor = System.Drawing.Color.Transparent;
            this.helpTopicProvider.SetHelpFile(this.pbTopBanner, "");
            this.helpTopicProvider.SetHelpTopic(this.pbTopBanner, "");
            this.pbTopBanner.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbTopBanner.Location = new System.Drawing.Point(521, 5);
            this.pbTopBanner.Name = "pbTopBanner";
            this.pbTopBanner.Size = new System.Drawing.Size(49, 49);
            this.pbTopBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbTopBanner.TabIndex = 2;
            this.pbTopBanner.TabStop = false;
            this.pbTopBanner.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.BannerName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.BannerText, 0, 1);
            this.helpTopicProvider.SetHelpFile(this.tableLayoutPanel1, "");
            this.helpTopicProvider.SetHelpTopic(this.tableLayoutPanel1, "");
            this.tableLayoutPanel1.Location = new System.Drawing.Point(17, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(498, 48);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // BannerName
            // 
            this.BannerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BannerName.AutoSize = true;
            this.BannerName.Location = new System.Drawing.Point(3, 0);
            this.BannerName.Name = "BannerName";
            this.BannerName.Text = "BannerName";
            this.BannerName.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.BannerName.Size = new System.Drawing.Size(492, 13);
            this.BannerName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.BannerName.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // BannerText
            // 
            this.BannerText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BannerText.AutoSize = true;
            this.BannerText.Location = new System.Drawing.Point(3, 13);
            this.BannerText.Name = "BannerText";
            this.BannerText.Text = "BannerText";
            this.BannerText.Padding = new System.Windows.Forms.Padding(23, 0, 2, 0);
            this.BannerText.Size = new System.Drawing.Size(492, 13);
            this.BannerText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.BannerText.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // lblLine1
            // 
            this.lblLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLine1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.helpTopicProvider.SetHelpFile(this.lblLine1, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLine1, "");
            this.lblLine1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLine1.Location = new System.Drawing.Point(0, 59);
            this.lblLine1.Name = "lblLine1";
            this.lblLine1.Size = new System.Drawing.Size(636, 2);
            this.lblLine1.TabIndex = 20;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.btnNext, "");
            this.helpTopicProvider.SetHelpTopic(this.btnNext, "");
            this.btnNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNext.Location = new System.Drawing.Point(480, 5);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(90, 24);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "&Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // userControlPanel
            // 
            this.userControlPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.userControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.userControlPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.userControlPanel, "");
            this.userControlPanel.Location = new System.Drawing.Point(0, 59);
            this.userControlPanel.Name = "userControlPanel";
            this.userControlPanel.Size = new System.Drawing.Size(575, 268);
            this.userControlPanel.TabIndex = 22;
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.AutoSize = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.btnBack);
            this.panelControl2.Controls.Add(this.btnNext);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Location = new System.Drawing.Point(0, 327);
            this.panelControl2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.panelControl2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(575, 32);
            this.panelControl2.TabIndex = 0;
            // 
            // WizardControl
            // 
            this.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.userControlPanel);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.lblLine1);
            this.Controls.Add(this.topPanel);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "WizardControl";
            this.Size = new System.Drawing.Size(575, 359);
            this.topPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbTopBanner)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userControlPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Only the first activation does anything. Setting the index to -1 makes page 0 differ
        /// from the selection, so SwitchToStep runs in full: OnFirstSelect, the page events and
        /// ActivateStep, with DeselectStep seeing no selected page and allowing the move.
        /// </summary>
        public void WizardForm_Activated(object sender, EventArgs e)
        {
            if (m_bStartOnFirstPage)
            {
                m_bStartOnFirstPage = false;
                if (m_links.Count > 0)
                {
                    m_selectedIndex = -1;
                    Wizard.WizardLink link = m_links[0];
                    SwitchToStep(link);
                }
            }
        }
#region Properties
        /// <summary>
        /// Write-only; changing the mode does not refresh the buttons until the next RefreshButtons
        /// or InitButtons call.
        /// </summary>
        public WizardMode WizardMode
        {
            set { m_wizardMode = value; }
        }

        /// <summary>
        /// Set to OK by FinishWizard and to Cancel by btnCancel_Click for the host to read;
        /// Browsable(false) hides it from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public DialogResult DialogResult { get; set; }
        #endregion

        #region IWizardControl Members

        /// <summary>
        /// Explicit interface member that maps the wizard interface's Size onto the base control's
        /// Size.
        /// </summary>
        System.Drawing.Size Wizard.IWizardControl.Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        #endregion

        /// <summary>
        /// GetParent is used by WindowEnum to compare a window's parent with the hidden help owner.
        /// </summary>
        private class UnManagedMethods
        {
            [DllImport("user32")]
            public static extern IntPtr GetParent(IntPtr hWnd);
            [DllImport("Kernel32")]
            public static extern ulong GetLastError();
        }
    }
}
