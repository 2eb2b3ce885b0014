// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Edits a property by a drop-down list of its standard values in the property grid.</summary>
    public partial class DropDownPropertyEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.DropDown;
    }
}
