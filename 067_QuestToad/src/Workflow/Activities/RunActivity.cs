/*
 * Declares an activity deriving from BaseActivity that adds no members of its own.
 */
using System;
using System.Workflow.ComponentModel;

namespace Quest.Toad.Workflow.Activities
{
    public class RunActivity : BaseActivity
    {
    }
}
