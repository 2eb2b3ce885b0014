using Quest.WorkflowInterface;

namespace Quest.WorkflowUI.Interfaces
{
    /// <summary>A workflow step as the workbook view shows it.</summary>
    public interface IStepItemViewModel
    {
        IStepWorkflow StepItem { get; }
    }
}
