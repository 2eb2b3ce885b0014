/*
 * An editor type that adds no behaviour to UITypeEditor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;

namespace Quest.Toad.Workflow.Activities.Database
{
    public class TableNamePropertyEditor : UITypeEditor
    {
    }
}
