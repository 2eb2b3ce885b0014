/*
 * Drop-down editor offering six Oracle date format masks: month-first and day-first, each with
 * 24-hour, 12-hour AM, or date-only forms. The choice comes back as the string form of the
 * EditorData returned by DropDownEditor. If anything throws, the error is reported through
 * NotificationManager and the current text is returned, with null turned into an empty string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.FastData;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Table.External.Editors {
	public sealed class DateTemplateEditor: UITypeEditor {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			string item = "";
			if (value != null) { item = value.ToString(); }

			try
			{
				EditorData editorData = new EditorData(item);
				editorData.ObjectValue = item;

                // Guards against the EditorData constructor leaving the list unset before the
                // masks are added.
                if( editorData.ValuesList == null ) {
                    editorData.ValuesList = new ArrayList();
                }

                editorData.ValuesList.Add("mm/dd/yyyy hh24:mi:ss");
				editorData.ValuesList.Add("mm/dd/yyyy hh:mi:ss AM");
				editorData.ValuesList.Add("mm/dd/yyyy");
				editorData.ValuesList.Add("dd/mm/yyyy hh24:mi:ss");
				editorData.ValuesList.Add("dd/mm/yyyy hh:mi:ss AM");
				editorData.ValuesList.Add("dd/mm/yyyy");

				DropDownEditor ddEditor = new DropDownEditor();
				EditorData retData = (EditorData) ddEditor.EditValue(context, provider, editorData);

				return retData.ToString();
			}
			catch (Exception x)
			{
				NotificationManager.Exception(this,x,true);
			}

			return item;
		}


		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
	}
}
