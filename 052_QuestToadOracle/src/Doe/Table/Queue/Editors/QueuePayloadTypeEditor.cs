/*
 * Drop-down editor for the payload type name, listing the types of the static SchemaName when one
 * is set and all types otherwise. Its connection and schema are static fields that AttrQueue fills
 * whenever PayloadtypeType is read. EditValue returns the unchanged value when no connection
 * exists, or when any step throws, after reporting the exception.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using System.Collections;

using Quest.FastData;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls;

namespace Quest.Toad.Oracle.Doe.Table.Queue.Editors
{
	public sealed class QueuePayloadTypeEditor : UITypeEditor
	{
		private static ITrl _itrl = null;
		public static ITrl ITrl
		{
			get
			{
				return _itrl;
			}
			set
			{
				// Null is ignored, so a connection once set is kept.
				if (value != null)
				{
					_itrl = value;
				}
			}
		}

		private static string _schemaName = "";
		public static string SchemaName
		{
			get
			{
				return _schemaName;
			}
			set
			{
				if (value != null)
				{
					// Stored trimmed; example: " APP " is kept as "APP". Null leaves the previous
					// schema in place.
					_schemaName = value.Trim();
				}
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
				ArrayList payloadTypeNames = new ArrayList();
				FastTable payloadTypeTable = null;

				// A schema that is empty after trimming selects the all-types query.
				if (_schemaName != null && _schemaName != string.Empty)
				{
					SelectUserTypesTrl trl1 = new SelectUserTypesTrl (_itrl.Location+"/SelectUserTypesTrl", _itrl.Connection, _schemaName);
					// The per-schema query drops its cache before its rows are read; the all-types
					// query does not.
					trl1.InvalidateCache ();
					payloadTypeTable = trl1.FastTable;
				}
				else
				{
					SelectAllTypesTrl trl2 = new SelectAllTypesTrl (_itrl.Location+"/SelectAllTypesTrl", _itrl.Connection);
					payloadTypeTable = trl2.FastTable;
				}
				// When Rows is null the drop-down still opens, with an empty list.
				if (payloadTypeTable.Rows != null)
				{
					foreach (FastRow row in payloadTypeTable.Rows)
					{
						payloadTypeNames.Add (row[0]);
					}
				}

				EditorData eData  = new EditorData ();
				eData.ValuesList = payloadTypeNames;
				eData.ObjectValue = value;
				DropDownEditor ddEditor = new DropDownEditor ();
				// The choice comes back through eData.ObjectValue, which starts as the incoming
				// value.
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
