/*
 * Declares a sequence activity with a parameterless constructor and one that hands a name to
 * SequenceActivity.
 */
using System;
using System.Workflow.Activities;

namespace Quest.Toad.Workflow.Activities
{
    public class LoopConnectionsBranchActivity : SequenceActivity
    {
        public LoopConnectionsBranchActivity() { }

        public LoopConnectionsBranchActivity(string name) : base(name) { }
    }
}
