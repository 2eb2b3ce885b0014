using Quest.WorkflowInterface;

namespace Quest.WorkflowUI.Interfaces
{
    /// <summary>A workflow as the workbook view shows it.</summary>
    public interface IWorkflowViewModel
    {
        IWorkflow WorkflowItem { get; }
        string ShortName { get; }
    }
}
