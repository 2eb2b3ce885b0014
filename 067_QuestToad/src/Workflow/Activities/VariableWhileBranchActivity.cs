using System;
using System.Workflow.Activities;

namespace Quest.Toad.Workflow.Activities
{
    public class VariableWhileBranchActivity : SequenceActivity
    {
        public VariableWhileBranchActivity() { }

        public VariableWhileBranchActivity(string name) : base(name) { }
    }
}
