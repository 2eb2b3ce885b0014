using System;

namespace Quest.Toad.Workflow.Activities.Database
{
    public class ServerCompareActivity : BaseRowCountActivity
    {
        /// <summary>The compare project (settings) of the plug-in that runs the compare.</summary>
        public string Settings { get; set; }
    }
}
