/*
 * A drop-down property editor whose choices are the current value and DoeUtils.AllValueString.
 * EditValue turns the incoming value into text and fills an EditorData list with that text first
 * and the special string last. It passes the list to DropDownEditor and returns the picked text
 * only when that editor reports OK; otherwise the untouched original value comes back.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;

using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Doe.Index
{
  public sealed class IndexPropertiesAllFieldEditor : UITypeEditor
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
      // An empty value, or one already equal to AllValueString, is left out so the list has no
      // blank or repeated entry; for example, input equal to AllValueString gives a one-item list.
      if (!string.IsNullOrEmpty(inputValue) && inputValue != DoeUtils.AllValueString)
      {
        data.ValuesList.Add(inputValue);
      }
      data.ValuesList.Add(DoeUtils.AllValueString);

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
