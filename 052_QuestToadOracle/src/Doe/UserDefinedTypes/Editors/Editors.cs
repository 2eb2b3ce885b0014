/*
 * Three property-grid editors for user-defined type settings. NestedObjectsEditor and
 * SchemaListEditor work the same way. Each reads a list of names from a TRL built from its static
 * Trl property, which the caller must set before the editor opens. It offers the current text plus
 * that list in a DropDownEditor and returns the chosen string only when the dialog result is OK;
 * otherwise it returns the incoming value unchanged. Exceptions are passed to NotificationManager
 * rather than rethrown. TypeSqlBodyEditor opens TypeBodyForm modally and wraps the edited SQL in a
 * new EditorData.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Design;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Oracle.Trl.Clusters;
using Quest.Toad.Oracle.Trl.UserDefinedTypes;
using Quest.Toad.Oracle.Doe.Table.Common;

namespace Quest.Toad.Oracle.Doe.UserDefinedTypes.Editors
{
	/// <summary>
	/// Drop-down editor for nested object types.
	/// </summary>
	public sealed class NestedObjectsEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Static, so one TRL is shared by every NestedObjectsEditor instance; while it is null,
		/// ObjectsList is empty and the drop-down has no choices.
		/// </summary>
		private static ITrl _itrl = null;
        /// <summary>
        /// Static like Trl; passed as the third argument to ObjectTypesTrl each time ObjectsList is
        /// read.
        /// </summary>
        private static String _owner = "";
		/// <summary>
		/// Current TRL
		/// </summary>
		public static ITrl Trl
		{
            get { return _itrl; }
            set { _itrl = value; }
		}

        public static String Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }
		/// <summary>
		/// Object types names list
		/// </summary>
		private ArrayList ObjectsList
		{
			get
			{
				// A new list is built on every read, so each opening of the drop-down queries
				// again.
				ArrayList typeNames = new ArrayList();
				if (_itrl != null)
				{
                    // The location is the current Trl's location with "/ObjectTypesTrl" appended,
                    // and the connection is reused from Trl.
                    ObjectTypesTrl trl = new ObjectTypesTrl(Trl.Location + "/ObjectTypesTrl", Trl.Connection, Owner);
					// Called before FastTable is read, on each read of ObjectsList.
					trl.InvalidateCache();
					foreach (FastRow row in trl.FastTable.Rows)
					{
						// Only the first column of each row is used as the displayed name.
						typeNames.Add(row[0].ToString());
					}
				}
				return typeNames;
			}
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// A null value becomes an empty string, so EditorData never receives null text.
			String schema = "";
			if (value != null)
			{
				schema = value.ToString();
			}
			// Starts as the incoming text; it is replaced only when the drop-down reports OK.
			String result = schema;
			try
			{
				EditorData dataIn = new EditorData(schema);
				dataIn.ValuesList = this.ObjectsList;
				dataIn.ObjectValue = schema;
				DropDownEditor _editor = new DropDownEditor();
				EditorData resVal = (EditorData) _editor.EditValue(context, provider, dataIn);
				// Stored in the field so the DialogResult property can report it after the call,
				// and the check below reads this field.
				_dlgResult = _editor.DialogResult;
				if (_editor.DialogResult == DialogResult.OK)
				{
					result = resVal.ToString();
				}
			}
			catch (Exception ex)
			{
				NotificationManager.Exception(this, ex, true);
			}
			// On OK the chosen string is returned; otherwise the original object is returned,
			// including null, so the grid sees no change.
			if (_dlgResult == DialogResult.OK)
			{
				return result;
			}
			else
			{
				return value;
			}
		}

		/// <summary>
		/// Lists rows from a TablespacesTrl at the connection's schema location plus "/TABLESPACES"
		/// in a DataTableEditor. It returns the TABLESPACE_NAME of the selected row, or "" when the
		/// dialog is not OK. The argument's Trl is used; the static one is not.
		/// </summary>
		public String EditValueModal(ITrl trl)
		{			
			string tablespace = "";
			TablespacesTrl tsTrl = new TablespacesTrl(trl.Connection.SchemaTrl.Location + "/TABLESPACES", trl.Connection);
			DataTableEditor editor = DataTableEditor.EditValue(tsTrl.FastTable);
			_dlgResult = editor.DialogResult;
			if (editor.DialogResult == DialogResult.OK)
			{
				tablespace = editor.GetSelectedValue("TABLESPACE_NAME").ToString();
			}
			return tablespace;
		}

		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
		{ 
			return this.EditorStyle; 
		}
 
		/// <summary>
		/// Editor style
		/// </summary>
		public UITypeEditorEditStyle EditorStyle
		{
            get { return UITypeEditorEditStyle.DropDown; }
        }

		/// <summary>
		/// Starts as Cancel. EditValue and EditValueModal overwrite it, and it persists between
		/// calls on the same instance.
		/// </summary>
		private DialogResult _dlgResult = DialogResult.Cancel;
		/// <summary>
		/// Dialog result
		/// </summary>
		public DialogResult DialogResult
		{
			get { return _dlgResult; }
		}
	}

	/// <summary>
	/// Summary description for SchemaListEditor.
	/// </summary>
	public sealed class SchemaListEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Separate from NestedObjectsEditor's static Trl; it must be set on this class for
		/// SchemaList to return anything.
		/// </summary>
		private static ITrl _itrl = null;
		/// <summary>
		/// Current TRL
		/// </summary>
		public static ITrl Trl
		{
			get { return _itrl;	}
			set { _itrl = value; }
		}
		/// <summary>
		/// Schema list
		/// </summary>
		private ArrayList SchemaList
		{
			get
			{
				ArrayList schemaNames = new ArrayList();
				if (_itrl != null)
				{
					// TrlParser turns the connection's SchemaTrl into a TRL whose Location feeds
					// SchemaListTrl. Unlike ObjectsList, no cache invalidation is called here.
					TrlParser tp = new TrlParser(Trl.Connection.SchemaTrl);
					ITrl _schTrl = tp.CreateTrl(Trl.Connection);
					SchemaListTrl schemaTrl = new SchemaListTrl(_schTrl.Location, Trl.Connection);
					foreach (FastRow row in schemaTrl.FastTable.Rows)
					{
						// The first column of each row is taken as the schema name.
						schemaNames.Add(row[0].ToString());
					}
				}
				return schemaNames;
			}
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			String schema = "";
			if (value != null)
			{
				schema = value.ToString();
			}
			String result = schema;
			try
			{
				EditorData dataIn = new EditorData(schema);
				dataIn.ValuesList = this.SchemaList;
				dataIn.ObjectValue = schema;
				DropDownEditor _editor = new DropDownEditor();
				EditorData resVal = (EditorData) _editor.EditValue(context, provider, dataIn);
				_dlgResult = _editor.DialogResult;
				if (_editor.DialogResult == DialogResult.OK)
				{
					result = resVal.ToString();
				}
			}
			catch (Exception ex)
			{
				NotificationManager.Exception(this, ex, true);
			}
			// The same rule as the nested-objects editor: the selected string on OK, the untouched
			// original value otherwise.
			if (_dlgResult == DialogResult.OK)
			{
				return result;
			}
			else
			{
				return value;
			}
		}

		public String EditValueModal(ITrl trl)
		{			
			string tablespace = "";
			TablespacesTrl tsTrl = new TablespacesTrl(trl.Connection.SchemaTrl.Location + "/TABLESPACES", trl.Connection);
			DataTableEditor editor = DataTableEditor.EditValue(tsTrl.FastTable);
			_dlgResult = editor.DialogResult;
			if (editor.DialogResult == DialogResult.OK)
			{
				tablespace = editor.GetSelectedValue("TABLESPACE_NAME").ToString();
			}
			return tablespace;
		}

		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
		{ 
			return this.EditorStyle; 
		}
 
		/// <summary>
		/// Editor style
		/// </summary>
		public UITypeEditorEditStyle EditorStyle
		{
			get { return UITypeEditorEditStyle.DropDown; }
		}

		private DialogResult _dlgResult = DialogResult.Cancel;
		/// <summary>
		/// Dialog result
		/// </summary>
		public DialogResult DialogResult
		{
			get { return _dlgResult; }
		}
	}

    /// <summary>
    /// Summary description for TypeSqlBodyEditor.
    /// </summary>
    public sealed class TypeSqlBodyEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// Edita el valor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Only EditorData values can be edited; any other value, including null, is handed
            // back as is.
            EditorData ed = value as EditorData;
            if (ed == null)
            {
                return value;
            }

            // ObjectValue carries the full multi-line SQL body shown in the form.
            String body = ed.ObjectValue.ToString();
            TypeBodyForm typeBodyForm = TypeBodyForm.StartEdit(body);
            // Any result other than OK leaves the property unchanged.
            if (typeBodyForm.DialogResult != DialogResult.OK)
            {
                return value;
            }

            // Builds a single-line display copy: CRs are removed and LFs become spaces, so
            // "A\r\nB" becomes "A B".
            string valueString = typeBodyForm.SqlText.Replace("\r", "").Replace('\n', ' ');
            EditorData _data = new EditorData(valueString);
            _data.ObjectValue = typeBodyForm.SqlText;
            // The new EditorData keeps the raw text in ObjectValue for the next edit and the
            // flattened text in ToStringValue.
            _data.ToStringValue = valueString;

            return _data;
        }

        /// <summary>
        /// Indica que editor hay que usar
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Modal makes the property grid show a button that opens TypeBodyForm instead of a
            // drop-down.
            return UITypeEditorEditStyle.Modal;
        }
    }
}
