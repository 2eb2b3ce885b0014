/*
 * Modal editor that lets the user pick a directory from the table held by DirectoryListTrl and
 * returns the chosen DIRECTORY_NAME as a string. Both the ITrl it reads and its edit style are
 * static, so every instance shares them. ITrl must be assigned before editing; while it is null,
 * the value passes through untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using Quest.Toad.Oracle.Trl.Directories;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.Table.External.Editors {
	public sealed class DirectoryEditor : UITypeEditor {
		private static ITrl _trl = null;
		private static UITypeEditorEditStyle _myStyle = UITypeEditorEditStyle.Modal;

		public static ITrl ITrl
		{
			set { _trl = value; }
			get { return _trl; }
		}

		public static UITypeEditorEditStyle EditorStyle
		{
			set { _myStyle = value; }
			get { return _myStyle; }
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (_trl==null) return value;

			string item = "";
			if (value != null) { item = value.ToString(); }

			try
			{
                // The path is the ITrl location with \DirectoryListTrl appended. A missing table
                // is replaced by an empty FastTable so the picker still opens.
                DirectoryListTrl history = new DirectoryListTrl(_trl.Location + @"\" + "DirectoryListTrl", _trl.Connection);
                FastTable historyTable = new FastTable();
				
                if (history.FastTable != null)
				{
					historyTable = history.FastTable;
				}

				DataTableEditor dataTableEditor = DataTableEditor.EditValue(historyTable,"DIRECTORY_PATH", 2.5f);

				// On Cancel or an exception, the current value is returned as a string, with null
				// becoming empty.
				if (dataTableEditor.DialogResult == DialogResult.OK)
				{
					item = dataTableEditor.GetSelectedValue("DIRECTORY_NAME").ToString();
				}
			}
			catch (Exception x)
			{
				NotificationManager.Exception(this,x,true);
			}

			return item;
		}


		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return EditorStyle;
		}
	}
}
