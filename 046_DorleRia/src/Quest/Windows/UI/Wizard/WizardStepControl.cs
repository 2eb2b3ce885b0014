/*
 * Serves as the base user control for wizard steps. It holds the step's name, caption, banner
 * texts, help page, index and flags. A hosting wizard calls the public On* methods to raise the
 * selection lifecycle events, passing a WizardControlEventArgs. Subclasses override
 * HasCaptionBanner, IsOwnerDraw, GetOwnerDrawMode and IsValid; the read-only properties HasBanner,
 * OwnerDraw and OwnerDrawMode expose the results. OnChanged raises StateChangedInternal before
 * StateChanged and then sets Changed.
 */
namespace Quest.Windows.UI.Wizard
{
    using DevExpress.XtraEditors;
    using Quest.Windows.UI;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class WizardStepControl : XtraUserControl, IWizardStepControl
    {
        private string m_caption = string.Empty;
        private string m_bannerCaption = string.Empty;
        private string m_bannerText = string.Empty;
        private string m_helpPageName = string.Empty;
        private string m_stepName = string.Empty;
        private int m_index;
        private bool m_dnsFocus;
        private Image m_topBanner;
        private bool m_changed;
        private Container components;

        public event WizardControlEventHandler Deselected;

        public event WizardControlEventHandler Deselecting;

        public event WizardControlEventHandler FirstSelect;

        public event WizardControlEventHandler Selected;

        public event WizardControlEventHandler Selecting;

        public event WizardControlEventHandler StateChanged;

        public event WizardControlEventHandler StateChangedInternal;

        public event WizardControlEventHandler ValidateControl;

        /// <summary>
        /// Chains to the four-argument constructor first, then applies the resource settings. The
        /// four-argument constructor alone never calls InitializeComponent.
        /// </summary>
        public WizardStepControl() : this(string.Empty, string.Empty, string.Empty, string.Empty)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Goes through the StepName property; the other values are written straight to their
        /// fields.
        /// </summary>
        public WizardStepControl(string name, string caption, string bannerCaption, string bannerText)
        {
            this.StepName = name;
            this.m_caption = caption;
            this.m_bannerCaption = bannerCaption;
            this.m_bannerText = bannerText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected virtual OwnerDrawMode GetOwnerDrawMode() => 
            OwnerDrawMode.ControlArea;

        protected virtual bool HasCaptionBanner() => 
            true;

        /// <summary>
        /// Each "$this.*" resource key must exist. GetObject returns null for a missing key, and
        /// casting that null to bool or Size throws.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(WizardStepControl));
            base.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            base.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = (bool) resources.GetObject("$this.AutoScroll");
            base.AutoScrollMargin = (Size) resources.GetObject("$this.AutoScrollMargin");
            base.AutoScrollMinSize = (Size) resources.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (Image) resources.GetObject("$this.BackgroundImage");
            base.Enabled = (bool) resources.GetObject("$this.Enabled");
            this.Font = (System.Drawing.Font) resources.GetObject("$this.Font");
            base.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("$this.ImeMode");
            base.Location = (Point) resources.GetObject("$this.Location");
            base.Name = "WizardControl";
            this.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("$this.RightToLeft");
            base.Size = (Size) resources.GetObject("$this.Size");
        }

        protected virtual bool IsOwnerDraw() => 
            false;

        /// <summary>
        /// Passes ValidationMode.NotDefined, so a subclass that overrides only the mode overload
        /// covers both calls.
        /// </summary>
        public virtual bool IsValid() => 
            this.IsValid(ValidationMode.NotDefined);

        public virtual bool IsValid(ValidationMode mode) => 
            true;

        public virtual void OnDeselected(WizardControlEventArgs e)
        {
            if (this.Deselected != null)
            {
                this.Deselected(this, e);
            }
        }

        public virtual void OnDeselecting(WizardControlEventArgs e)
        {
            if (this.Deselecting != null)
            {
                this.Deselecting(this, e);
            }
        }

        /// <summary>
        /// Builds its own event arguments, unlike the other On* methods, and only when a handler is
        /// attached.
        /// </summary>
        public virtual void OnFirstSelect()
        {
            if (this.FirstSelect != null)
            {
                WizardControlEventArgs e = new WizardControlEventArgs(this);
                this.FirstSelect(this, e);
            }
        }

        /// <summary>
        /// Sets Changed to true even when no handler is attached; only subclasses can trigger it.
        /// </summary>
        protected virtual void OnChanged(WizardControlEventArgs e)
        {
            if (this.StateChangedInternal != null)
            {
                this.StateChangedInternal(this, e);
            }
            if (this.StateChanged != null)
            {
                this.StateChanged(this, e);
            }
            this.Changed = true;
        }

        public virtual void OnSelected(WizardControlEventArgs e)
        {
            if (this.Selected != null)
            {
                this.Selected(this, e);
            }
        }

        public virtual void OnSelecting(WizardControlEventArgs e)
        {
            if (this.Selecting != null)
            {
                this.Selecting(this, e);
            }
        }

        public virtual void SetFocus()
        {
            base.Focus();
        }

        /// <summary>
        /// Handlers answer by setting Valid. If there are no handlers, or none sets Valid, the
        /// returned arguments keep Validated at false.
        /// </summary>
        protected virtual WizardControlEventArgs ValidateCtl(ValidationMode mode)
        {
            WizardControlEventArgs ctl = new WizardControlEventArgs(this);
            ctl.ValidationMode = mode;
            if (this.ValidateControl != null)
            {
                this.ValidateControl(this, ctl);
            }
            return ctl;
        }

        public bool Changed
        {
            get => 
                this.m_changed;
            set
            {
                this.m_changed = value;
            }
        }

        public string HelpPageName
        {
            set
            {
                this.m_helpPageName = value;
            }
            get => 
                this.m_helpPageName;
        }

        public bool HasBanner =>
            this.HasCaptionBanner();

        public Image TopBanner
        {
            get => 
                this.m_topBanner;
            set
            {
                this.m_topBanner = value;
            }
        }

        public int Index
        {
            get => 
                this.m_index;
            set
            {
                this.m_index = value;
            }
        }

        public bool OwnerDraw =>
            this.IsOwnerDraw();

        public OwnerDrawMode OwnerDrawMode =>
            this.GetOwnerDrawMode();

        /// <summary>
        /// Backed by m_dnsFocus; the flag is only stored here.
        /// </summary>
        public bool NoFocus
        {
            get => 
                this.m_dnsFocus;
            set
            {
                this.m_dnsFocus = value;
            }
        }

        public string Caption
        {
            get => 
                this.m_caption;
            set
            {
                this.m_caption = value;
            }
        }

        public string BannerCaption
        {
            get => 
                this.m_bannerCaption;
            set
            {
                this.m_bannerCaption = value;
            }
        }

        public string BannerText
        {
            get => 
                this.m_bannerText;
            set
            {
                this.m_bannerText = value;
            }
        }

        /// <summary>
        /// Routes the interface's Enabled and Visible members to the real control properties.
        /// </summary>
        bool IWizardStepControl.Enabled
        {
            get => 
                base.Enabled;
            set
            {
                base.Enabled = value;
            }
        }

        bool IWizardStepControl.Visible
        {
            get => 
                base.Visible;
            set
            {
                base.Visible = value;
            }
        }

        public string StepName
        {
            get => 
                this.m_stepName;
            set
            {
                this.m_stepName = value;
            }
        }
    }
}
