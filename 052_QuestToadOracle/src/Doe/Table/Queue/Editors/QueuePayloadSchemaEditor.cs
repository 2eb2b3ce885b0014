/*
 * Drop-down editor that lets the user pick a payload schema from owners queried through the static
 * ITrl connection. EditValue returns the incoming value unchanged when no ITrl is set, or when the
 * query or drop-down throws, after reporting the exception.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Quest.Toad.Notification;
using Quest.Toad.Trl;

using Quest.FastData;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls;

namespace Quest.Toad.Oracle.Doe.Table.Queue.Editors
{
	public sealed class QueuePayloadSchemaEditor : UITypeEditor
	{
		/// <summary>
		/// Static, so one connection serves all editor instances; AttrQueue sets it whenever
		/// PayloadtypeSchema is read, and null is accepted here.
		/// </summary>
		private static ITrl _itrl = null;
		public static ITrl ITrl
		{
			get
			{
				return _itrl;
			}
			set
			{
				_itrl = value;
			}
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, 
			object value)
		{
			// return unmodified value by default
			object result = value;

			if (_itrl == null)
			{
				return value;
			}

			try 
			{
				SelectOwnerTypesTrl trl = new SelectOwnerTypesTrl (_itrl.Location+"/SelectOwnerTypesTrl", _itrl.Connection);
				FastTable payloadSchemaTable = trl.FastTable;

				EditorData eData  = new EditorData ();
				eData.ValuesList = new System.Collections.ArrayList();
				// Only the first column of each result row becomes a choice.
				foreach (FastRow row in payloadSchemaTable.Rows)
				{
					eData.ValuesList.Add (row[0]);
				}
				eData.ObjectValue = value;
				DropDownEditor ddEditor = new DropDownEditor();
				// The drop-down edits eData in place, so the choice is read back from its
				// ObjectValue.
				ddEditor.EditValue (context, provider, eData);
				return eData.ObjectValue;

			}
			catch (Exception ex)
			{
				NotificationManager.Exception (this,ex, true);
			}
			return result;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

	}
}
