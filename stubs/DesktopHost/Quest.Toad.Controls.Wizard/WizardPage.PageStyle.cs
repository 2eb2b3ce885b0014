// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls.Wizard
{
    public partial class WizardPage
    {
        public WizardPageStyle PageStyle { get; set; }
    }
}
