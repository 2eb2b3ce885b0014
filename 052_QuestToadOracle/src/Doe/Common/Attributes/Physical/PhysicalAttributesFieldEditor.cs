/*
 * Shows a drop-down for a physical attribute value, offering only the current value and the shared
 * default marker string. The chosen entry is returned as text when DropDownEditor closes with OK,
 * and the original value is returned otherwise.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Common.Attributes.Physical
{

    public sealed class PhysicalAttributesFieldEditor : UITypeEditor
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
            EditorData oEditorData = new EditorData(UserValue);
            oEditorData.ObjectValue = UserValue;
            oEditorData.ValuesList = new ArrayList();
            // The list holds at most two entries. For example, "10" gives ["10", default], while
            // an empty value or the default itself gives only [default].
            if (!string.IsNullOrEmpty(UserValue) && UserValue != DefaultValueString)
            {
                oEditorData.ValuesList.Add(UserValue);
            }
            oEditorData.ValuesList.Add(DefaultValueString);

            DropDownEditor oDropDownEditor = new DropDownEditor();
            EditorData oResult = (EditorData)oDropDownEditor.EditValue(context, provider, oEditorData);
            if (oDropDownEditor.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                return oResult.ToString();
            }
            // Any result other than OK leaves the property as it was.
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
