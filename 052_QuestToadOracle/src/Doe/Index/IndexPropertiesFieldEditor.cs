/*
 * A drop-down property editor offering the current value, DoeUtils.DefaultValueString and
 * DoeUtils.UnlimitedValueString. EditValue turns the incoming value into text and lists it ahead
 * of the two special strings. It shows the list through DropDownEditor and returns the chosen text
 * only on an OK result; a cancelled edit returns the original value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;

using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Doe.Index
{
  public sealed class IndexPropertiesFieldEditor : UITypeEditor
  {
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      string inputValue = "";
      if (value != null)
      {
        inputValue = value.ToString();
      }

      EditorData data = new EditorData(inputValue);
      data.ObjectValue = inputValue;
      data.ValuesList = new ArrayList();
      // The current value is listed only if it is non-empty and matches neither special string;
      // for example, input equal to the unlimited string yields just the two fixed entries.
      if (!string.IsNullOrEmpty(inputValue) && inputValue != DoeUtils.DefaultValueString && inputValue != DoeUtils.UnlimitedValueString)
      {
        data.ValuesList.Add(inputValue);
      }
      data.ValuesList.Add(DoeUtils.DefaultValueString);
      data.ValuesList.Add(DoeUtils.UnlimitedValueString);

      DropDownEditor editor = new DropDownEditor();
      EditorData returnData = (EditorData)editor.EditValue(context, provider, data);
      if (editor.DialogResult == System.Windows.Forms.DialogResult.OK)
      {
        return returnData.ToString();
      }
      else
      {
        return value;
      }
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.DropDown;
    }
  }
}
