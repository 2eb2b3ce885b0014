/*
 * Drop-down editor whose single choice is WHITESPACE. AttrCommonFieldDefinitions uses it for
 * TerminatedBy, and its GetScript writes that value without quotes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Table.External.Editors {
	public sealed class StringWhiteSpaceEditor : UITypeEditor {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			object originalValue = value;

			try
			{
				ArrayList choices = new ArrayList();
				choices.Add("WHITESPACE");

				EditorData editorData = new EditorData();
				editorData.ValuesList = choices;
				editorData.ObjectValue = value;

				DropDownEditor ddEditor = new DropDownEditor();
				// The return value is ignored; the result is read back from
				// editorData.ObjectValue. On an exception the original value is returned.
				ddEditor.EditValue(context, provider, editorData);

				return editorData.ObjectValue;
			}
			catch (Exception x)
			{
				NotificationManager.Exception(this,x,true);
			}

			return originalValue;
		}


        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
