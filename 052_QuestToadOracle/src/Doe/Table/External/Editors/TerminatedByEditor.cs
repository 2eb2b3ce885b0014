/*
 * Drop-down editor whose only choice is the static TerminatedByString. That string is shared by
 * every instance and stays empty until assigned.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Table.External.Editors {
	internal sealed class TerminatedByEditor: UITypeEditor {
		private static string _terminatedByStrings = string.Empty;

		public static string TerminatedByString
		{
			get { return _terminatedByStrings; }
			set { _terminatedByStrings = value; }
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			string currentValue = "";
			if (value != null) { currentValue = value.ToString(); }

			string newValue = currentValue;

			try
			{
				// The current value is not placed into editorData. It is returned only when an
				// exception occurs, with null given back as an empty string.
				EditorData editorData = new EditorData();
				ArrayList choices = new ArrayList();
				choices.Add(_terminatedByStrings);
				editorData.ValuesList = choices;

				DropDownEditor ddEditor = new DropDownEditor();
				EditorData retData = (EditorData) ddEditor.EditValue(context, provider, editorData);

				newValue = retData.ToString();
			}
			catch (Exception x)
			{
				NotificationManager.Exception(this,x,true);
			}

			return newValue;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return EditorStyle;
		}

		/// <summary>
		/// Always DropDown, and GetEditStyle simply returns this.
		/// </summary>
		public UITypeEditorEditStyle EditorStyle
		{
			get { return UITypeEditorEditStyle.DropDown; }
		}
	}
}
