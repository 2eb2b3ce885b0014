using System;
using System.Workflow.Activities;

namespace Quest.Toad.Workflow.Activities
{
    public class VariableLoopDatasetBranchActivity : SequenceActivity
    {
        public VariableLoopDatasetBranchActivity() { }

        public VariableLoopDatasetBranchActivity(string name) : base(name) { }
    }
}
