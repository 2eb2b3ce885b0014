/*
 * Builds a workflow step for a project type. Each type gets a matching module, made with the
 * shared workflow path, the load-existing flag and the module factory. That module goes inside a
 * plain Step for Query and Process, or a SourceStep for PivotTable, DimensionViewer and ETL. Every
 * step also receives the same background-process and report factories and the caller's guid. The
 * step then records its type, so code such as cloning can recreate it later.
 */
using System;
using Quest.Toad.Gui.Module;
using Quest.Toad.Processing;
using Quest.WorkflowEngine.Modules;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    public class StepFactory : IStepFactory
    {
        private readonly string _workflowPath;
        private readonly IModuleFactory _moduleFactory;
        private readonly IReportFactory _reportFactory;
        private IBackgroundProcessFactory _bgProcessFactory;
        public StepFactory(string workflowPath, IModuleFactory moduleFactory, IReportFactory reportFactory, IBackgroundProcessFactory bgProcessFactory)
        {
            _workflowPath = workflowPath;
            _moduleFactory = moduleFactory;
            _reportFactory = reportFactory;
            _bgProcessFactory = bgProcessFactory;
        }

        public string WorkflowPath
        {
            get { return _workflowPath; }
        }

        /// <summary>
        /// loadExisting is handed unchanged to the module constructor. Workflow.AddModule passes
        /// true exactly when it has a project path to load from. A type not listed in the switch
        /// leaves newStep null, and null is returned with no type set.
        /// </summary>
        public IStepWorkflow GetModule(ProjectTypeEnum moduleType,  bool loadExisting, Guid guid)
        {
            Step newStep = null;
            switch (moduleType)
            {
                case ProjectTypeEnum.Query:
                    newStep = new Step(_bgProcessFactory, new WorkflowQueryBuilder(_workflowPath, loadExisting, _moduleFactory), _reportFactory, guid);
                    break;
                case ProjectTypeEnum.Process:
                    newStep = new Step(_bgProcessFactory, new WorkflowQueryEditor(_workflowPath, loadExisting, _moduleFactory), _reportFactory, guid);
                    break;
                case ProjectTypeEnum.PivotTable:
                    newStep = new SourceStep(_bgProcessFactory, new WorkflowPivotTable(_workflowPath, loadExisting, _moduleFactory), _reportFactory, guid);
                    break;
                case ProjectTypeEnum.DimensionViewer:
                    newStep = new SourceStep(_bgProcessFactory, new WorkflowDimensionViewer(_workflowPath, loadExisting, _moduleFactory), _reportFactory, guid);
                    break;
                case ProjectTypeEnum.ETL:
                    newStep = new SourceStep(_bgProcessFactory, new WorkflowETL(_workflowPath, loadExisting, _moduleFactory), _reportFactory, guid);
                    break;
            }

            if (newStep != null)
            {
                // The type is assigned after construction, outside the step constructors, so every
                // returned step carries the enum it was built from whichever step class was
                // chosen.
                newStep.ProjectType = moduleType;
            }

            return newStep;
        }
    }

}
