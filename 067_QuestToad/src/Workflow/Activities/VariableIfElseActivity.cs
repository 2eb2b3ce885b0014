using System;
using System.Workflow.Activities;

namespace Quest.Toad.Workflow.Activities
{
    public class VariableIfElseActivity : SequenceActivity
    {
        public VariableIfElseActivity() { }

        public VariableIfElseActivity(string name) : base(name) { }
    }
}
