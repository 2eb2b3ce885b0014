using System;
using System.Workflow.Activities;

namespace Quest.Toad.Workflow.Activities
{
    public class VariableIfElseBranchActivity : SequenceActivity
    {
        public VariableIfElseBranchActivity() { }

        public VariableIfElseBranchActivity(string name) : base(name) { }
    }
}
