/*
 * Provides two drop-down property editors for sequence settings: one offers NOCACHE, the other
 * NOMAXVALUE, each alongside the property's current value. Both build the same EditorData list,
 * pass it to the shared DropDownEditor, and turn the chosen entry back into a string. If the
 * dialog does not end with OK, the original value is returned.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Quest.Toad.Oracle.Doe.Sequence
{
   using EditorData = Quest.Toad.Oracle.Doe.Common.Editors.EditorData;
   using DropDownEditor = Quest.Toad.Oracle.Doe.Common.Editors.DropDownEditor;

   public sealed class CacheValueEditor : System.Drawing.Design.UITypeEditor
   {
      public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
      {
         string edValue = "NOCACHE";
         string objValue = "";
         if (value != null)
         {
            objValue = value.ToString();
         }

         EditorData dt = new EditorData(objValue);
         dt.ObjectValue = objValue;

         dt.ValuesList = new ArrayList();
         // The current text goes first only when it is non-empty and not already the keyword, so
         // the keyword is never listed twice. Worked: "20" gives ["20", "NOCACHE"], while null or
         // "NOCACHE" gives just ["NOCACHE"].
         if (!string.IsNullOrEmpty(objValue) && (objValue != edValue))
         {
            dt.ValuesList.Add(objValue);
         }
         dt.ValuesList.Add(edValue);

         DropDownEditor ed = new DropDownEditor();
         EditorData ret = (EditorData)ed.EditValue(context, provider, dt);

         // DialogResult is read from the editor instance after EditValue returns, so it reflects
         // the drop-down that just closed.
         if (ed.DialogResult == DialogResult.OK)
         {
            return ret.ToString();
         }

         // On cancel the incoming object is returned as is, not its string form, so the property
         // is left untouched.
         return value;
      }
      public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
      {
         return UITypeEditorEditStyle.DropDown;
      }
   }

   public sealed class MaxValueEditor : System.Drawing.Design.UITypeEditor
   {
      public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
      {
         string edValue = "NOMAXVALUE";
         string objValue = "";
         if (value != null)
         {
            objValue = value.ToString();
         }

         EditorData dt = new EditorData(objValue);
         dt.ObjectValue = objValue;

         dt.ValuesList = new ArrayList();
         // Same list rule as the cache editor: "100" gives ["100", "NOMAXVALUE"], and an empty
         // value leaves only the keyword.
         if (!string.IsNullOrEmpty(objValue) && (objValue != edValue))
         {
            dt.ValuesList.Add(objValue);
         }
         dt.ValuesList.Add(edValue);

         DropDownEditor ed = new DropDownEditor();
         EditorData ret = (EditorData)ed.EditValue(context, provider, dt);

         if (ed.DialogResult == DialogResult.OK)
         {
            return ret.ToString();
         }

         return value;
      }
      public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
      {
         return UITypeEditorEditStyle.DropDown;
      }
   }
}
