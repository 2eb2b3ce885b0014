/*
 * Shows a drop-down for an optimal rollback size, offering the current value, the shared default
 * marker string and the text NULL. The list goes to DropDownEditor inside an EditorData. The
 * selection is returned as text after OK, and the original value after any other result.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Common.Attributes.Physical
{

    public sealed class OptimalRollbackEditor : UITypeEditor
    {

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
            System.IServiceProvider provider, object value)
        {
            string DefaultValueString = DoeUtils.DefaultValueString;
            string UserValue = "";
            if (value != null)
            {
                UserValue = value.ToString();
            }
            // Unlike the max-extents editor, an empty current value is passed through as is rather
            // than being replaced by the default marker.
            EditorData oEditorData = new EditorData(UserValue);
            oEditorData.ObjectValue = UserValue;
            oEditorData.ValuesList = new ArrayList();
            // The current value is listed only when it is non-empty and not already the default.
            // For example, "1M" gives ["1M", default, "NULL"], while an empty or default value
            // gives [default, "NULL"].
            if (!string.IsNullOrEmpty(UserValue) && UserValue != DefaultValueString)
            {
                oEditorData.ValuesList.Add(UserValue);
            }
            oEditorData.ValuesList.Add(DefaultValueString);
            oEditorData.ValuesList.Add("NULL");
            DropDownEditor oDropDownEditor = new DropDownEditor();
            EditorData oResult = (EditorData)oDropDownEditor.EditValue(context, provider, oEditorData);
            if (oDropDownEditor.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                return oResult.ToString();
            }
            // A cancelled drop-down returns the incoming object unchanged, including null.
            return value;
        }
        // Indicates whether the UITypeEditor provides a form-based (modal) dialog,
        // drop down dialog, or no UI outside of the properties window.
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
