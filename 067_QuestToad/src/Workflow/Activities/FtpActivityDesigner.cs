/*
 * A designer type that adds nothing to BaseActivityDesigner.
 */
using System;

namespace Quest.Toad.Workflow.Activities
{
    public class FtpActivityDesigner : BaseActivityDesigner
    {
    }
}
