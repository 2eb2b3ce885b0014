// Stand-in for the desktop host's transform-and-cleanse document, as the workflow engine drives it.
using System;
using Quest.FastData;
using Quest.FastETL;
using Quest.FastETL.Profiling;

namespace Quest.Toad.Gui.Module
{
    public interface IEtlForm : IDocumentForm
    {
        ProfilingOptions InitialProfilingOptions { get; }
        event EventHandler RulesUpdated;
        ETLEngine UpdateETLSource(FastTable source);
    }
}
