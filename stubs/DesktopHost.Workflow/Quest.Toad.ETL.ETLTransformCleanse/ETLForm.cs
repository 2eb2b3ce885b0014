// Stand-in for the desktop host's Transform and Cleanse window: a document page for workflow use, with how its profiles are shown.
using Quest.Toad.Gui;
using Quest.Toad.Profiling;

namespace Quest.Toad.ETL.ETLTransformCleanse
{
    public class ETLForm : DocumentForm
    {
        public ETLForm() : this(false) { }

        /// <param name="forWorkflow">Opened as a step of a workflow (not by the user).</param>
        public ETLForm(bool forWorkflow)
        {
            ForWorkflow = forWorkflow;
            Text = "Transform and Cleanse";
        }

        public bool ForWorkflow { get; private set; }

        /// <summary>Where the window's data profiles are shown.</summary>
        public ProfilingOptionType ProfilingTypeFor { get; set; }
    }
}
