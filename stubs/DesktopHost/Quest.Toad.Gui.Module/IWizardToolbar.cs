// Stand-in for the desktop host's documents with a wizard bar.
namespace Quest.Toad.Gui.Module
{
    public interface IWizardToolbar
    {
        void HideWizardBarToolbarItems(string wizardBarName, string moduleBar, string[] actionNamesToDisable);
    }
}
