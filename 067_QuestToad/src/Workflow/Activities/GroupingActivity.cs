/*
 * Declares a SequenceActivity subclass that runs its children in order and adds nothing.
 */
using System;
using System.Workflow.Activities;

namespace Quest.Toad.Workflow.Activities
{
    public class GroupingActivity : SequenceActivity
    {
    }
}
