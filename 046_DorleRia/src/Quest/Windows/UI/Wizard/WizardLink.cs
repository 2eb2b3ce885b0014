/*
 * Pairs a wizard step with an optional link control and its selected-state counterpart, plus three
 * flags. The flags are LinkCreated, Initialized and Enabled. The step-only constructor leaves both
 * controls null and LinkCreated false. The full constructor stores both and sets LinkCreated to
 * true. Enabled starts true and Initialized starts false, and nothing here acts on any of the
 * values.
 */
namespace Quest.Windows.UI.Wizard
{
    using System.Windows.Forms;

    /// <summary>
    /// Hides this type from COM clients.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class WizardLink
    {
        private Control m_link;
        private Control m_selectedLink;
        private IWizardStepControl m_control;
        private bool m_linkCreated;
        private bool m_initialized;
        private bool m_enabled = true;

        public WizardLink(IWizardStepControl control)
        {
            this.m_control = control;
            this.m_linkCreated = false;
        }

        /// <summary>
        /// Either control argument may be null; LinkCreated is still set to true.
        /// </summary>
        public WizardLink(Control link, Control selectedLink, IWizardStepControl control)
        {
            this.m_link = link;
            this.m_selectedLink = selectedLink;
            this.m_control = control;
            this.m_linkCreated = true;
        }

        public bool Enabled
        {
            get => 
                this.m_enabled;
            set
            {
                this.m_enabled = value;
            }
        }

        public Control Link
        {
            get => 
                this.m_link;
            set
            {
                this.m_link = value;
            }
        }

        public Control SelectedLink
        {
            get => 
                this.m_selectedLink;
            set
            {
                this.m_selectedLink = value;
            }
        }

        public IWizardStepControl Control
        {
            get => 
                this.m_control;
            set
            {
                this.m_control = value;
            }
        }

        public bool LinkCreated
        {
            get => 
                this.m_linkCreated;
            set
            {
                this.m_linkCreated = value;
            }
        }

        public bool Initialized
        {
            get => 
                this.m_initialized;
            set
            {
                this.m_initialized = value;
            }
        }
    }
}
