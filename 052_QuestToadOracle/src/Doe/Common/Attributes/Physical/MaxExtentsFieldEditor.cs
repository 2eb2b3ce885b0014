/*
 * Shows a drop-down for a max-extents value, offering the current value, the shared default marker
 * string and UNLIMITED. The list is handed to DropDownEditor wrapped in an EditorData. The chosen
 * entry comes back as text only when the drop-down closes with OK; otherwise the incoming value is
 * returned untouched.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Common.Editors;
using System.Collections;

namespace Quest.Toad.Oracle.Doe.Common.Attributes.Physical
{
    public sealed class MaxExtentsFieldEditor : UITypeEditor
    {
        public override object EditValue(
            System.ComponentModel.ITypeDescriptorContext context,
            System.IServiceProvider provider, object value)
        {
            string DefaultValueString = DoeUtils.DefaultValueString;
            string UnlimitedString = "UNLIMITED";
            string UserValue = "";
            if (value != null)
            {
                UserValue = value.ToString();
            }
            // A null or empty value is shown as the default marker, so the list never holds a
            // blank entry.
            if (string.IsNullOrEmpty(UserValue))
            {
                UserValue = DefaultValueString;
            }
            EditorData oEditorData = new EditorData(UserValue);
            oEditorData.ObjectValue = UserValue;
            oEditorData.ValuesList = new ArrayList();
            // The list is new and empty here, so this first check always adds. The two checks that
            // follow drop repeats: a current value of UNLIMITED yields [UNLIMITED, default], and
            // an empty value yields [default, UNLIMITED].
            if (!oEditorData.ValuesList.Contains(UserValue))
            {
                oEditorData.ValuesList.Add(UserValue);
            }
            if (!oEditorData.ValuesList.Contains(DefaultValueString))
            {
                oEditorData.ValuesList.Add(DefaultValueString);
            }
            if (!oEditorData.ValuesList.Contains(UnlimitedString))
            {
                oEditorData.ValuesList.Add(UnlimitedString);
            }
            DropDownEditor oDropDownEditor = new DropDownEditor();
            // The cast assumes DropDownEditor hands back the EditorData it was given, or another
            // EditorData.
            EditorData oResult = (EditorData)oDropDownEditor.EditValue(context, provider, oEditorData);
            // DialogResult is read after EditValue returns, so it reflects how the drop-down was
            // closed.
            if (oDropDownEditor.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                return oResult.ToString();
            }
            // On cancel the original object is returned, so a null or empty value stays as it was
            // instead of becoming the default marker.
            return value;
        }
        // Indicates whether the UITypeEditor provides a form-based (modal) dialog,
        // drop down dialog, or no UI outside of the properties window.
        public override UITypeEditorEditStyle GetEditStyle(
            System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

    }
}
