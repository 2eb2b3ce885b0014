/*
 * Offers a shared static list of strings as a drop-down in a property grid and returns the entry
 * the user picks. EditValue wraps the list in an EditorData and hands it to DropDownEditor. It
 * keeps the result only when that editor reports OK, and otherwise returns the incoming value
 * unchanged. The list must be assigned through DataBaseStrings before editing.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using Quest.Toad.Notification;
using Quest.Toad.Gui;
using Quest.Toad.Doe;

namespace Quest.Toad.Oracle.Doe.DBLink
{
	internal sealed class DataBaseEditor : System.Drawing.Design.UITypeEditor
	{
		private System.Windows.Forms.DialogResult _dlgResult = System.Windows.Forms.DialogResult.Cancel;

		public DataBaseEditor()
		{

		}

		/// <summary>
		/// Static, so every DataBaseEditor instance offers the same list.
		/// </summary>
		static ArrayList _dataBaseStrings = null;

		public static ArrayList DataBaseStrings
		{
			get { return _dataBaseStrings; }
			set { _dataBaseStrings = value; }
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			// With no list assigned there is nothing to show, so the value passes through
			// untouched.
			if (_dataBaseStrings == null) return value;
			string curVal = "";
			if (value != null) curVal = value.ToString();
			string returnVal = curVal;
			try
			{
				Oracle.Doe.Common.Editors.EditorData edData = new Oracle.Doe.Common.Editors.EditorData();
				edData.ValuesList = _dataBaseStrings;
				Oracle.Doe.Common.Editors.DropDownEditor edit = new Quest.Toad.Oracle.Doe.Common.Editors.DropDownEditor();
				Oracle.Doe.Common.Editors.EditorData outData = (Oracle.Doe.Common.Editors.EditorData)edit.EditValue(context, provider, edData);
				_dlgResult = edit.DialogResult;
				if (edit.DialogResult == System.Windows.Forms.DialogResult.OK)
				{	//will return our ok, or nothing changed in case the user hit Cancel
					returnVal = outData.ToString();
				}
			}
			catch (Exception ex)
			{
				// The exception is reported and control continues to the result check below.
				NotificationManager.Exception(this, ex, true);
			}
			if (_dlgResult == System.Windows.Forms.DialogResult.OK) return returnVal;
			else return value;
		}
		
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return EditorStyle;
		}

		public System.Drawing.Design.UITypeEditorEditStyle EditorStyle
		{
			get { return System.Drawing.Design.UITypeEditorEditStyle.DropDown; }
		}

	}
}
