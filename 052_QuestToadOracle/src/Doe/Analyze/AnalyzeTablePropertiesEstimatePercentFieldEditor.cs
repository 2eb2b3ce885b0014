/*
 * Opens a drop-down for the estimate percent that lists the current text, 100 and the auto sample
 * size constant. It returns the picked entry as a string when the drop-down closes with OK, and
 * otherwise the value that was passed in.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Analyze
{
    public sealed class AnalyzeTablePropertiesEstimatePercentFieldEditor : UITypeEditor
    {
        public const string DefaultEstimatePercent = "DBMS_STATS.AUTO_SAMPLE_SIZE";
        #region Public Methods
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            string objectString = "";
            if (value != null)
            {
                objectString = value.ToString();
            }
            EditorData data = new EditorData(objectString);
            data.ObjectValue = objectString;
            data.ValuesList = new ArrayList();
            // The current text is listed first unless it is empty or already the constant. For
            // example, 25 gives the entries 25, 100 and the constant, while null gives 100 and the
            // constant.
            if (!string.IsNullOrEmpty(objectString)
                    && objectString != DefaultEstimatePercent)
            {
                data.ValuesList.Add(objectString);
            }

            data.ValuesList.Add("100");
            data.ValuesList.Add(DefaultEstimatePercent);
            DropDownEditor editor = new DropDownEditor();
            EditorData returnData = (EditorData)editor.EditValue(context, provider, data);
            if (editor.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                return returnData.ToString();
            }

            // On any result other than OK, the original value is returned untouched, even when it
            // is null.
            return value;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        #endregion
    }
}
