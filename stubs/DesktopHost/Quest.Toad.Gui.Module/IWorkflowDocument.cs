// Stand-in for the desktop host's documents that give the SQL of a workflow step.
namespace Quest.Toad.Gui.Module
{
    public interface IWorkflowDocument
    {
        string SQL { get; }
    }
}
