/*
 * Modal editor that picks a default directory for an external table. It expects an EditorData
 * whose ObjectValue is the TableAttributes, and returns any other value unchanged. On OK it writes
 * the chosen DIRECTORY_NAME and OWNER straight into TableAttrExternal. It then returns the same
 * value object, so the change reaches the table only through that side effect.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.FastData;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using DataTableEditor = Quest.Toad.Oracle.Doe.Table.Common.Editors.DataTableEditor;
using Quest.Toad.Oracle.Trl.Directories;

namespace Quest.Toad.Oracle.Doe.Table.External.Editors {
	public sealed class ExternalDefaultDirectoryEditor: UITypeEditor {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			EditorData editorData = value as EditorData;
			if (editorData == null)
			{
				return value;
			}

			try
			{
				// An ObjectValue that is not a TableAttributes throws here and ends in the catch,
				// which reports the error and returns value.
				TableAttributes tableAttributes = (TableAttributes) editorData.ObjectValue;

                DirectoryListTrl history = new DirectoryListTrl(tableAttributes.ITrl.Location + @"\" + "DirectoryListTrl", tableAttributes.ITrl.Connection);
                FastTable historyTable;

                if (history.FastTable != null)
				{
					historyTable = history.FastTable;
				}
				else
				{
					historyTable = new FastTable();
				}

				DataTableEditor dataTableEditor = DataTableEditor.EditValue(historyTable,"DIRECTORY_PATH", 2.5f);

				if (dataTableEditor.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					// Convert.ToString turns a null cell into an empty string rather than
					// throwing.
					tableAttributes.TableAttrExternal.DefaultDirectory = Convert.ToString(dataTableEditor.GetSelectedValue("DIRECTORY_NAME"));
					tableAttributes.TableAttrExternal.DefaultDirectoryOwner = Convert.ToString(dataTableEditor.GetSelectedValue("OWNER"));
				}
			}
			catch (Exception x)
			{
				NotificationManager.Exception(this,x,true);
			}

			return value;
		}


		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
	}
}
