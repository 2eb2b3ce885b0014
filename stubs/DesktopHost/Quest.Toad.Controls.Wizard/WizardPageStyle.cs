// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls.Wizard
{
    public enum WizardPageStyle
    {
        Standard,
        Welcome,
        Finish,
        Custom,
        // Oracle part (052):
        Interior,
        // names the DB2 plug-in uses
        Completion, }
}
