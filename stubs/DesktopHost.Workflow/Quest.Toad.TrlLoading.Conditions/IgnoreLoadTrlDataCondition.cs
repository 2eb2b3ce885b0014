// Stand-in for the desktop host's Quest.Toad.TrlLoading: the condition that lets a loading activity skip waiting for TRL data.
using System;
using System.Workflow.ComponentModel;

namespace Quest.Toad.TrlLoading.Conditions
{
    public class IgnoreLoadTrlDataCondition : ActivityCondition
    {
        /// <summary>When true the data is not waited for.</summary>
        public bool IgnoreLoad { get; set; }

        public override bool Evaluate(Activity activity, IServiceProvider provider)
        {
            return !IgnoreLoad;
        }
    }
}
