/*
 * A toolbox item type that adds nothing to ToolboxItem.
 */
using System;
using System.Drawing.Design;

namespace Quest.Toad.Workflow.Activities
{
    public class FileToolBoxItem : ToolboxItem
    {
    }
}
