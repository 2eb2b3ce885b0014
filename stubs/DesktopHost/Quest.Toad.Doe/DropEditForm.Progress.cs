// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    public partial class DropEditForm
    {
        /// <summary>Shows how many of the drop steps are done.</summary>
        protected virtual void UpdateProgressBar(int finishedSteps, int totalSteps) { }
    }
}
