/*
 * Lets a user pick an Oracle tablespace name, either from a property-grid drop-down or from a
 * modal table dialog. The drop-down path fills its list from a TablespacesTrl built on the static
 * Trl, which must be assigned beforehand. The modal path uses the trl passed in. Both paths store
 * the last dialog result in a field that DialogResult exposes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.FastData;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Common.Editors
{
    #region Class TableSpaceEditor

    /// <summary>
    /// Summary description for TableSpaceEditor.
    /// </summary>
    public sealed class TableSpaceEditor : UITypeEditor
    {
        #region Fields (2) 

        /// <summary>
        /// Starts as Cancel so DialogResult reports Cancel until an edit finishes. Each EditValue
        /// or EditValueModal call overwrites it.
        /// </summary>
        private DialogResult _dlgResult = DialogResult.Cancel;
        /// <summary>
        /// Static, so one connection source is shared by every editor instance. If it is never set,
        /// the drop-down list comes out empty.
        /// </summary>
        private static ITrl _itrl = null;

        #endregion Fields 
        #region Constructor (1) 

        //constructor
        /// <summary>
        /// Create a new instance of this editor
        /// </summary>
        public TableSpaceEditor()
        {
        }

        #endregion Constructor 
        #region Properties (4) 

        /// <summary>
        /// Gets or sets the trl.
        /// </summary>
        /// <value>The trl.</value>
        public static ITrl Trl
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

        /// <summary>
        /// Gets the table space list.
        /// </summary>
        /// <value>The table space list.</value>
        private ArrayList TableSpaceList
        {
            get
            {
                // Stays empty when no Trl is set or no rows come back, so the drop-down shows
                // nothing instead of throwing.
                ArrayList tableSpaceNames = new ArrayList();
                if (_itrl != null)
                {
                    // A new TablespacesTrl is built on every read. Its location is the schema
                    // location plus "/TABLESPACES", e.g. "S" becomes "S/TABLESPACES".
                    TablespacesTrl itrl = new TablespacesTrl(_itrl.Connection.SchemaTrl.Location + "/TABLESPACES", _itrl.Connection);
                    if (itrl.FastTable != null && itrl.FastTable.Rows.Count > 0)
                    {
                        // Only the first column of each row is taken as the tablespace name.
                        foreach (FastRow column in itrl.FastTable.Rows)
                            tableSpaceNames.Add(column[0]);
                    }
                }
                return tableSpaceNames;
            }
        }
        /// <summary>
        /// Get a Table Space editor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context,
                                         IServiceProvider provider,
                                         object value)
        {
            string defaultValue = "";
            if (value != null)
            {
                defaultValue = value.ToString();
            }
            // Holds the incoming text, replaced only when the drop-down closes with OK.
            string sValue = defaultValue;

            try
            {
                EditorData editorData = new EditorData(defaultValue);
                editorData.ValuesList = TableSpaceList;
                editorData.ObjectValue = defaultValue;
                DropDownEditor editor = new DropDownEditor();
                // The DropDownEditor gets the current text and the name list wrapped in
                // EditorData, and returns an EditorData whose text becomes the new value.
                EditorData eValue = (EditorData)editor.EditValue(context, provider, editorData);
                _dlgResult = editor.DialogResult;
                if (editor.DialogResult == DialogResult.OK)
                {
                    sValue = eValue.ToString();
                }
            }
            catch (Exception exc)
            {
                // After a reported exception, the return below still depends on _dlgResult, which
                // keeps whatever it held before this call.
                NotificationManager.Exception(this, exc, true);
            }
            // On OK the string is returned; otherwise the original object comes back unchanged, so
            // a null value stays null.
            if (_dlgResult == DialogResult.OK)
                return sValue;
            else
                return value;
        }

        /// <summary>
        /// Edit the tablespace as a popup dialog if drop-down is not what the caller wants.
        /// </summary>
        public string EditValueModal(ITrl trl)
        {
            // Returned as an empty string on cancel, unlike EditValue, which hands back the
            // original value.
            string ret = "";
            // Uses the trl argument rather than the static Trl, so this path works without
            // assigning Trl first.
            TablespacesTrl itrl = new TablespacesTrl(trl.Connection.SchemaTrl.Location + "/TABLESPACES", trl.Connection);

            DataTableEditor dlg = DataTableEditor.EditValue(itrl.FastTable);
            _dlgResult = dlg.DialogResult;
            if (dlg.DialogResult == DialogResult.OK)
            {
                // Takes the TABLESPACE_NAME column of the row the user selected.
                ret = dlg.GetSelectedValue("TABLESPACE_NAME").ToString();
            }
            return ret;
        }

        /// <summary>
        /// Return the editor style type
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // DropDown tells the property grid to show an arrow button that calls EditValue.
            return EditorStyle;
        }

        /// <summary>
        /// Get the editor style
        /// </summary>
        public UITypeEditorEditStyle EditorStyle
        {
            get { return UITypeEditorEditStyle.DropDown; }
        }

        /// <summary>
        /// Last dialog result
        /// </summary>
        public DialogResult DialogResult
        {
            get { return _dlgResult; }
        }

        #endregion Properties 
    }

    #endregion Class TableSpaceEditor
}
