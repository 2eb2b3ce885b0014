/*
 * Gives a property grid a drop-down for a sequence's minimum value. It offers the current text and
 * the NOMINVALUE keyword through DropDownEditor, and returns the pick only when the drop-down
 * closes with OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Sequence
{
	#region SequenceMinValueEditor

	public sealed class MinValueEditor : UITypeEditor
	{
        #region Overrides of UITypeEditor
		
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
            EditorData data;
            string nomin = "NOMINVALUE";
			string svalue = "";
            if (value != null)
                svalue = value.ToString();

            data = new EditorData(svalue);
            data.ObjectValue = svalue;
			data.ValuesList = new ArrayList();
			// The current text is listed only when it is non-empty and not the keyword itself, so
			// NOMINVALUE never appears twice and a blank value adds no empty row.
			if (!String.IsNullOrEmpty(svalue) && svalue != nomin)
				data.ValuesList.Add(svalue);
			data.ValuesList.Add(nomin);

            DropDownEditor ddEditor = new DropDownEditor();
			EditorData ddValue = (EditorData)ddEditor.EditValue(context, provider, data);
			if (ddEditor.DialogResult == DialogResult.OK)
				return ddValue.ToString();
			// On any other dialog result the original object comes back, not its string copy.
			return value;
		}

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        #endregion
		
    }
    #endregion
}
