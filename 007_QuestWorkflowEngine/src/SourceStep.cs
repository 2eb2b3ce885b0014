/*
 * Step whose Run first pulls its source table from the parent step and then continues with the
 * base step run.
 */
using Quest.FastData;
using Quest.Toad.Processing;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    public class SourceStep : Step, ISourceStepWorkflow
    {
        public ISourceModuleWorkflow ModuleWorkflow { get; private set; }

        public SourceStep(IBackgroundProcessFactory bgProcessFactory,
            ISourceModuleWorkflow moduleWorkflow, IReportFactory reportFactory, System.Guid guid) : base(bgProcessFactory, moduleWorkflow, reportFactory, guid)
        {
            ModuleWorkflow = moduleWorkflow;
        }

        public FastTable Source
        {
            get { return ModuleWorkflow.Source; }
            set { ModuleWorkflow.Source = value; }
        }

        public override void Run(bool loadExisting)
        {
            IsFetchingData = true;
            // Input query and input file projects hand over a copy of the parent's output, which
            // is null when the parent has none. Other project types take the parent's selected
            // output object directly.
            if (ParentStep.ProjectType == ProjectTypeEnum.InputQuery ||
                ParentStep.ProjectType == ProjectTypeEnum.InputFile)
            {
                Source = ParentStep.ModuleWorkflow.OutputInSystemTypes?.FastCopy();//can be null
            }
            else
            {
                Source = ParentStep.SelectedOutput;
            }
            IsFetchingData = false;
            base.Run(loadExisting);
        }
    }
}
