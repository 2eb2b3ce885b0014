// Stand-in for the desktop host's Transform and Cleanse window (a whole module of the host, not in the repository): a document
// page holding the transformation steps; a new source gives an engine over those steps.
using System;
using System.Linq;
using Quest.FastData;
using Quest.FastETL;
using Quest.FastETL.Steps;
using Quest.FastETL.Profiling;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.Profiling;

namespace Quest.Toad.ETL.ETLTransformCleanse
{
    public partial class ETLForm : DocumentForm, IEtlForm
    {
        public ETLForm() : this(false) { }

        /// <param name="forWorkflow">Opened as a step of a workflow (not by the user).</param>
        public ETLForm(bool forWorkflow)
        {
            ForWorkflow = forWorkflow;
            Text = "Transform and Cleanse";
            Steps = new IETLStep[0];
            InitialProfilingOptions = new ProfilingOptions();
        }

        public bool ForWorkflow { get; private set; }

        /// <summary>Where the window's data profiles are shown.</summary>
        public ProfilingOptionType ProfilingTypeFor { get; set; }

        public ProfilingOptions InitialProfilingOptions { get; private set; }

        /// <summary>The transformation steps (rules) of the window.</summary>
        public IETLStep[] Steps { get; private set; }

        /// <summary>The data the steps run over.</summary>
        public FastTable Source { get; private set; }

        public event EventHandler RulesUpdated;

        /// <summary>Takes new rules; raises RulesUpdated.</summary>
        public void SetSteps(IETLStep[] steps)
        {
            Steps = steps ?? new IETLStep[0];
            RulesUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Takes the new source and returns an engine over the window's steps, which it runs at once (source, the steps in order, the result).</summary>
        public ETLEngine UpdateETLSource(FastTable source)
        {
            Source = source;
            FastTableInput input = new FastTableInput(source);
            FastTableOutput result = new FastTableOutput();
            IETLOutput last = input.Outputs[0];
            foreach (IETLStep step in Steps) { last.Input = step.Inputs[0]; last = step.Outputs[0]; }
            last.Input = result;
            ETLEngine engine = new ETLEngine(new IETLStep[] { input }.Concat(Steps).Concat(new IETLStep[] { result }).ToArray());
            Run(engine, result);
            return engine;
        }
    }
}
