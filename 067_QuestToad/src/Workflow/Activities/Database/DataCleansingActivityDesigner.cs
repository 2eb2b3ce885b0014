/*
 * A designer type that adds nothing to BaseActivityDesigner.
 */
using System;

namespace Quest.Toad.Workflow.Activities.Database
{
    public class DataCleansingActivityDesigner : BaseActivityDesigner
    {
    }
}
