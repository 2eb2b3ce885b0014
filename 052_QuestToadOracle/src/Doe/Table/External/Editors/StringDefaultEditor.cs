/*
 * Drop-down editor offering the current text and the word Default, with a null value treated as
 * Default.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Table.External.Editors {
	public sealed class StringDefaultEditor : UITypeEditor {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			string defaultString = "Default";
			string item = "";

			if (value == null) {
				item = defaultString;
			} else {
				item = value.ToString();
			}

			try
			{
				EditorData editorData = new EditorData(item);
				editorData.ObjectValue = item;

				if (editorData.ValuesList == null) {
					editorData.ValuesList = new ArrayList();
				}

				// Example lists: 'abc' gives abc and Default, and a blank value gives only
				// Default. ' default ' gives only itself, because the comparison trims and ignores
				// case.
				if (!String.IsNullOrEmpty(item.Trim())) {
					editorData.ValuesList.Add(item);
				}

				if (String.Compare(item.Trim(),defaultString.Trim(),true)!=0)
					editorData.ValuesList.Add(defaultString);

				DropDownEditor ddEditor = new DropDownEditor();
				EditorData retData = (EditorData) ddEditor.EditValue(context, provider, editorData);

				// On an exception the text built above is returned instead, so a null value comes
				// back as Default.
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
