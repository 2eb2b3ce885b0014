/*
 * Property-grid editor for picking a tablespace name. EditValue calls prepareData to build a
 * one-column table of the tablespace nodes under the static ITrl location, then shows that table
 * either in a drop-down or, for other edit styles, in a table dialog. The chosen name is returned
 * only when the dialog ends with OK. The static ITrl must be assigned before editing; otherwise
 * the value passes through unchanged.
 */
using Quest.Toad.Localization;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using Quest.Toad.Enums;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.ComponentModel.Design;
using Quest.Toad.Notification;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Editors
{
    internal sealed class MaterializedViewTableSpaceEditor : UITypeEditor
    {
        #region Fields (2)

        /// <summary>
        /// Static, so every instance of the editor lists tablespaces from whichever node was
        /// assigned last.
        /// </summary>
        private static ITrl _itrl;
        /// <summary>
        /// Starts as Cancel and is overwritten by each dialog; the value left here decides whether
        /// EditValue returns the picked name or the original value.
        /// </summary>
        private DialogResult _dlgResult = DialogResult.Cancel;

        #endregion Fields

        #region Constructors (1)

        public MaterializedViewTableSpaceEditor()
        {
        }

        #endregion Constructors

        #region Properties (2)

        public static ITrl ITrl
        {
            get { return _itrl; }
            set { _itrl = value; }
        }

        public UITypeEditorEditStyle EditorStyle
        {
            get { return UITypeEditorEditStyle.DropDown; }
        }

        #endregion Properties

        #region Methods (3)

        // Public Methods (2) 

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a node location there is nothing to list, so the original value is returned
            // untouched.
            if (ITrl == null)
            {
                return value;
            }
            string editVal = "";
            // A null value is treated as an empty name.
            if(value != null)
            {
                editVal = value.ToString();
            }

            string objName = editVal;
            try
            {
                EditorData ed = prepareData();
                if (EditorStyle == UITypeEditorEditStyle.DropDown)
                {
                    DropDownEditor dde = new DropDownEditor();
                    EditorData rt = (EditorData)dde.EditValue(context, provider, ed);
                    _dlgResult = dde.DialogResult;
                    if (dde.DialogResult == DialogResult.OK)
                    {
                        // The picked name is taken from the string form of the EditorData the
                        // drop-down returns.
                        objName = rt.ToString();
                    }
                }
                else
                {
                    DataTableEditor dte = DataTableEditor.EditValue(ed.DataSource);
                    _dlgResult = dte.DialogResult;
                    if (dte.DialogResult == DialogResult.OK)
                    {
                        // Reads the selected row's TABLESPACE_NAME, the only column prepareData
                        // creates.
                        objName = dte.GetSelectedValue("TABLESPACE_NAME").ToString();
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are reported through the notification manager rather than thrown back to
                // the property grid.
                NotificationManager.Exception(this, exc, true);
            }

            // On anything but OK, the original object is returned as it was passed in, not its
            // string form.
            if (_dlgResult == DialogResult.OK)
            {
                return objName;
            }
            else
            {
                return value;
            }
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return EditorStyle;
        }

        // Private Methods (1) 

        private EditorData prepareData()
        {
            // The tablespaces node below the current location in the ui tree.
            TablespacesTrl trl = new TablespacesTrl(_itrl.Location + "/TABLESPACES", _itrl.Connection);

            // This is our data source
            DataTable dtTypeList = new DataTable();
            // We create a column into this table
            DataColumn dcTypeName = new DataColumn("TABLESPACE_NAME", typeof(string));
            dtTypeList.Columns.Add(dcTypeName);

            // Now fill in the datatable

            foreach (ITrl trl2 in trl.GetTrls())
            {
                DataRow dr = dtTypeList.NewRow();
                // Each child node's Name becomes one row, in the order GetTrls yields them.
                dr[0] = trl2.Name;
                dtTypeList.Rows.Add(dr);
            }

            // Create data transfer object to pass data to dialog
            EditorData ed = new EditorData();

            // Assign a data source to that data
            ed.DataSource = dtTypeList;

            // ValuesList holds the same names in the same row order, as a plain list alongside the
            // table.
            ed.ValuesList = new ArrayList();
            foreach (DataRow dr in ed.DataSource.Rows)
            {
                ed.ValuesList.Add(dr["TABLESPACE_NAME"]);
            }
            return ed;
        }

        #endregion Methods
    }
}
