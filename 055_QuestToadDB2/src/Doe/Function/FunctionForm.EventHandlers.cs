/*
 * Handles the events of a function-editing form and keeps its grids, pages and property grids in
 * step with the shared `properties` object. The state-variable and return-column lists are ordered
 * by ordinals kept contiguous from 1. Move handlers swap ordinals with a neighbour, then sort the
 * list, refresh the grid and reselect the moved rows; remove handlers renumber the ordinals.
 * Choosing a function type shows the pages that type needs, stores the type, and asks the matching
 * property grid to re-announce its object. Entering the body page builds a full create script with
 * a placeholder body and splits it into the editor's header and footer, after the scripter factory
 * has been pointed at the current connection. Name and schema edits are converted with
 * `NameToModel` and written into the properties as they happen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Parse;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Plugin;
using Quest.Toad.Shortcuts;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DB2Scripter = DorleRia.Schema.DB2.Scripter.DB2Scripter;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Quest.Toad.DB2.ParseWrapper;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Db;
using System.Drawing.Printing;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.DB2.ScriptGeneration;

namespace Quest.Toad.DB2.Doe.Function
{
    public sealed partial class FunctionForm : DB2BaseDoeForm
    {
        /// <summary>
        /// Removes each selected state variable, then renumbers the survivors from 1 in list order
        /// so the ordinals stay contiguous. The up and down handlers depend on this because they
        /// find neighbours by ordinal ±1. Example: removing ordinal 2 from ordinals {1,2,3} leaves
        /// {1,3}, which become {1,2}.
        /// </summary>
        private void removeStateVarButton_Click(object sender, EventArgs e)
        {
            int[] selectedRows = this.gridViewStateVar.GetSelectedRows();

            // Only null is rejected here; an empty selection removes nothing but still renumbers,
            // sorts and refreshes.
            if (selectedRows == null)
            {
                return;
            }

            // Rows are handled in descending order so the remaining handles still point at their
            // objects as rows are removed; each is unhooked and unregistered before removal so it
            // stops raising updates to this form.
            List<int> rowsList = new List<int>(selectedRows);
            rowsList.Sort();
            rowsList.Reverse();

            foreach (int row in rowsList)
            {
                StateVariableProperties p = (StateVariableProperties)this.gridViewStateVar.GetRow(row);
                p.CommonUpdated -= new EventHandler(this.StateVariablePropertiesUpdated);
                this.UnregisterObject(p);
                this.properties.StateVariables.Remove(p);
            }

            int i = 0;
            foreach (StateVariableProperties var in this.properties.StateVariables)
            {
                var.StateVarOrdinal = ++i;
            }

            // List.Sort() uses the element type's own comparison; it runs after the ordinal
            // changes so the grid, refreshed next, shows the list in that order.
            this.properties.StateVariables.Sort();

            this.gridViewStateVar.RefreshData();
        }

        /// <summary>
        /// Moves each selected state variable up one place by swapping ordinals with the variable
        /// one ordinal lower, then sorts, refreshes and reselects the same items at their new
        /// handles. Example with A,B,C (ordinals 1,2,3) and rows 1 and 2 selected: B swaps with A
        /// (B=1, A=2), then C finds ordinal 2, which is now A (C=2, A=3), giving B,C,A.
        /// </summary>
        private void upStateVarButton_Click(object sender, System.EventArgs e)
        {
            int[] selectedRows = this.gridViewStateVar.GetSelectedRows();

            if (selectedRows == null)
            {
                return;
            }

            List<int> rowsList = new List<int>(selectedRows);
            // Rows are handled top-down so a block of adjacent selected rows moves up as one: each
            // row swaps ordinals with the state variable currently above it.
            rowsList.Sort();

            foreach (int row in rowsList)
            {
                StateVariableProperties p = (StateVariableProperties)this.gridViewStateVar.GetRow(row);
                // Rows are visited in ascending order, so a selection that includes row 0 reaches
                // this return first and nothing is moved, sorted or refreshed.
                if (row == 0)
                {
                    return;
                }

                // The neighbour is found by ordinal, not by row handle, so this step depends on
                // ordinals matching row order without gaps.
                StateVariableProperties p_above = this.properties.StateVariables.Find(v => v.StateVarOrdinal == p.StateVarOrdinal - 1);
                p_above.StateVarOrdinal++;
                p.StateVarOrdinal--;
            }
            this.properties.StateVariables.Sort();
            this.gridViewStateVar.RefreshData();
            this.gridViewStateVar.ClearSelection();
            // Each moved item now sits one handle higher, so the old handles minus one reselect
            // the same items.
            foreach (int row in rowsList)
            {
                this.gridViewStateVar.SelectRow(row - 1);
            }
            this.gridViewStateVar.FocusedRowHandle = selectedRows[0] - 1;
        }

        /// <summary>
        /// Mirror of the up handler: each selected state variable swaps ordinals with the variable
        /// one ordinal higher. Example with A,B,C and rows 0 and 1 selected: row 1 goes first, so B
        /// swaps with C (C=2, B=3); then A finds ordinal 2, now C (A=2, C=1), giving C,A,B.
        /// </summary>
        private void downStateVarButton_Click(object sender, System.EventArgs e)
        {
            int[] selectedRows = this.gridViewStateVar.GetSelectedRows();

            if (selectedRows == null)
            {
                return;
            }

            List<int> rowsList = new List<int>(selectedRows);
            // Rows are handled bottom-up, and each swaps ordinals with the state variable
            // currently below it.
            rowsList.Sort();
            rowsList.Reverse();

            foreach (int row in rowsList)
            {
                StateVariableProperties p = (StateVariableProperties)this.gridViewStateVar.GetRow(row);
                // In descending order the last row is visited first, so a selection that includes
                // it returns here before any ordinal changes.
                if (row >= this.gridViewStateVar.RowCount - 1)
                {
                    return;
                }

                StateVariableProperties p_below = this.properties.StateVariables.Find(v => v.StateVarOrdinal == p.StateVarOrdinal + 1);
                p_below.StateVarOrdinal--;
                p.StateVarOrdinal++;
            }
            this.properties.StateVariables.Sort();
            this.gridViewStateVar.RefreshData();
            this.gridViewStateVar.ClearSelection();
            foreach (int row in rowsList)
            {
                this.gridViewStateVar.SelectRow(row + 1);
            }
            this.gridViewStateVar.FocusedRowHandle = selectedRows[0] + 1;
        }

        /// <summary>
        /// On focus, the selected state variable raises its update notification with itself as
        /// sender, and the grid repaints so the values it shows are read again.
        /// </summary>
        private void propertyGridStateVar_Enter(object sender, EventArgs e)
        {
            StateVariableProperties selected = (StateVariableProperties)propertyGridStateVar.SelectedObject;
            if (selected != null)
            {
                selected.OnPropertiesUpdated(selected, null);
            }
            propertyGridStateVar.Refresh();
            return;
        }

        /// <summary>
        /// Writes the converted name into the properties on every text change; the null check skips
        /// changes that happen while no properties object is assigned.
        /// </summary>
        private void textName_TextChanged(object sender, EventArgs e)
        {
            if (this.properties != null)
            {
                this.properties.Name = NameToModel(textName.Text);
            }
        }

        /// <summary>
        /// Keeps the properties' schema in step with the schema picker, using the same name
        /// conversion as the function name.
        /// </summary>
        private void schemaListControl_SchemaChanged(object sender, EventArgs e)
        {
            if (this.properties != null)
            {
                this.properties.Schema = NameToModel(this.schemaListControl.SchemaName);
            }
        }

        /// <summary>
        /// Same re-announce-and-repaint step as for state variables, applied to the selected
        /// parameter.
        /// </summary>
        private void propertyGridParam_Enter(object sender, EventArgs e)
        {
            ParameterProperties selected = (ParameterProperties)propertyGridParam.SelectedObject;
            if (selected != null)
            {
                selected.OnPropertiesUpdated(selected, null);
            }
            propertyGridParam.Refresh();
            return;
        }

        /// <summary>
        /// Maps the stored function type to the display text of the type combo. A type not covered
        /// by a case leaves the combo text unchanged.
        /// </summary>
        private void SetSpecificType()
        {
            switch (properties.FunctionType)
            {
                case FunctionProperties.FunctionTypeEnum.External_Scalar:
                    {
                        cbxSpecificType.Text = TypeExternalScalar;
                        break;
                    }
                case FunctionProperties.FunctionTypeEnum.External_Table:
                    {
                        cbxSpecificType.Text = TypeExternalTable;
                        break;
                    }
                case FunctionProperties.FunctionTypeEnum.Sourced:
                    {
                        cbxSpecificType.Text = TypeSourced;
                        break;
                    }
                case FunctionProperties.FunctionTypeEnum.SQL_Row:
                    {
                        cbxSpecificType.Text = TypeSQLRow;
                        break;
                    }
                case FunctionProperties.FunctionTypeEnum.SQL_Scalar:
                    {
                        cbxSpecificType.Text = TypeSQLScalar;
                        break;
                    }
                case FunctionProperties.FunctionTypeEnum.SQL_Table:
                    {
                        cbxSpecificType.Text = TypeSQLTable;
                        break;
                    }
                case FunctionProperties.FunctionTypeEnum.PLSQL:
                    {
                        cbxSpecificType.Text = TypePLSQL;
                        break;
                    }
                case FunctionProperties.FunctionTypeEnum.Template:
                    {
                        cbxSpecificType.Text = TypeTemplate;
                        break;
                    }
                case FunctionProperties.FunctionTypeEnum.AggregateInterface:
                    {
                        cbxSpecificType.Text = TypeAggregateInterface;
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs SetPages first so page visibility follows the chosen text, and titles the
        /// returned-table page "Returned Row" only for SQL Row. Once properties exist, it stores
        /// the matching function type and asks the property grid relevant to that type to
        /// re-announce and repaint its object. CheckShowDirection and a properties-wide update
        /// notification follow on every path past the null check.
        /// </summary>
        private void cbxSpecificType_SelectedValueChanged(object sender, EventArgs e)
        {
            SetPages();
            if (this.pgctlReturnedTable.ShowPage)
            {
                if (cbxSpecificType.Text == TypeSQLRow)
                {
                    pgctlReturnedTable.Text = Global.GetString("Returned Row");
                }
                else
                {
                    pgctlReturnedTable.Text = Global.GetString("Returned Table");
                }
            }

            // Page visibility and the page title are applied even while properties is null; only
            // the model updates are skipped.
            if (properties == null)
            {
                return;
            }
            ScalarProperties selectedscalar = (ScalarProperties)propertyGridScalar.SelectedObject;
            ColumnProperties selectedreturn = (ColumnProperties)propertyGridReturn.SelectedObject;
            AuthorizationProperties selectedauthauth = (AuthorizationProperties)propertyGridAuthorization.SelectedObject;

            // These literal cases match only if the display-text fields written by SetSpecificType
            // hold these exact strings. Unmatched text leaves FunctionType as it was, but the
            // calls after the switch still run.
            switch (cbxSpecificType.Text)
            {
                case "External Scalar":
                    this.properties.FunctionType = FunctionProperties.FunctionTypeEnum.External_Scalar;
                    // The scalar grid's object is dereferenced without a check here, so it must
                    // already be set when a scalar-returning type is chosen.
                    selectedscalar.OnPropertiesUpdated(this, null);
                    propertyGridScalar.Refresh();
                    break;
                case "External Table":
                    this.properties.FunctionType = FunctionProperties.FunctionTypeEnum.External_Table;
                    if (selectedreturn != null)
                    {
                        selectedreturn.OnPropertiesUpdated(this, null);
                        propertyGridReturn.Refresh();
                    }
                    break;
                case "Sourced":
                    this.properties.FunctionType = FunctionProperties.FunctionTypeEnum.Sourced;
                    // If the source schema is missing or is not a SchemaTrl, it defaults to the
                    // connection's default schema. Its location is built as the connection's
                    // schema location, then "/", then the encoded schema name.
                    if (this.properties.SourceSchema == null || !(this.properties.SourceSchema is SchemaTrl))
                    {
                        string location = this.Connection.SchemaTrl.Location + "/" + TrlParser.Encode(this.Connection.DefaultSchema);
                        this.properties.SourceSchema = new SchemaTrl(location, this.Connection);
                    }

                    // Sourced functions always start with CastFrom cleared.
                    selectedscalar.CastFrom = false;
                    selectedscalar.OnPropertiesUpdated(this, null);
                    propertyGridScalar.Refresh();
                    break;
                case "SQL Scalar":
                    this.properties.FunctionType = FunctionProperties.FunctionTypeEnum.SQL_Scalar;
                    selectedscalar.OnPropertiesUpdated(this, null);
                    propertyGridScalar.Refresh();
                    break;
                case "SQL Table":
                    this.properties.FunctionType = FunctionProperties.FunctionTypeEnum.SQL_Table;
                    if (selectedreturn != null)
                    {
                        selectedreturn.OnPropertiesUpdated(this, null);
                        propertyGridReturn.Refresh();
                    }
                    break;
                case "PL/SQL":
                    // The body text is replaced only while it still equals the default SQL body,
                    // so an edited body survives the switch to PL/SQL.
                    if (memoEdit1.Editor.Text == DefaultSQLBody)
                    {
                        memoEdit1.Editor.Text = DefaultPLSQLBody;
                    }
                    this.properties.FunctionType = FunctionProperties.FunctionTypeEnum.PLSQL;
                    selectedscalar.OnPropertiesUpdated(this, null);
                    propertyGridScalar.Refresh();
                    break;
                case "SQL Row":
                    this.properties.FunctionType = FunctionProperties.FunctionTypeEnum.SQL_Row;
                    if (selectedreturn != null)
                    {
                        selectedreturn.OnPropertiesUpdated(this, null);
                        propertyGridReturn.Refresh();
                    }
                    break;
                case "Template":
                    this.properties.FunctionType = FunctionProperties.FunctionTypeEnum.Template;
                    selectedscalar.OnPropertiesUpdated(this, null);
                    propertyGridScalar.Refresh();
                    break;
                case "Aggregate Interface":
                    this.properties.FunctionType = FunctionProperties.FunctionTypeEnum.AggregateInterface;
                    // Aggregate Interface refreshes the authorization grid instead of the scalar
                    // grid, and that grid's object must be set.
                    selectedauthauth.OnPropertiesUpdated(this, null);
                    propertyGridAuthorization.Refresh();
                    break;
            }
            CheckShowDirection();
            properties.OnPropertiesUpdated(this, null);
        }

        /// <summary>
        /// Hides all five optional pages, then shows only the set the chosen type needs. Returns is
        /// shown for External Scalar, Sourced, Template, SQL Scalar, PL/SQL and Aggregate
        /// Interface. Body is added for the SQL Scalar, PL/SQL, SQL Row and SQL Table types.
        /// Unrecognised text leaves every optional page hidden.
        /// </summary>
        private void SetPages()
        {
            this.pgctlReturns.ShowPage = false;
            this.pgctlAuthorization.ShowPage = false;
            this.pgctlStateVariables.ShowPage = false;
            this.pgctlReturnedTable.ShowPage = false;
            this.pgctlBody.ShowPage = false;
            switch (this.cbxSpecificType.Text)
            {
                case "External Scalar":
                case "Sourced":
                case "Template":
                    this.pgctlReturns.ShowPage = true;
                    break;
                case "SQL Scalar":
                case "PL/SQL":
                    this.pgctlReturns.ShowPage = true;
                    this.pgctlBody.ShowPage = true;
                    break;
                case "External Table":
                    this.pgctlReturnedTable.ShowPage = true;
                    break;
                case "SQL Row":
                case "SQL Table":
                    this.pgctlReturnedTable.ShowPage = true;
                    this.pgctlBody.ShowPage = true;
                    break;
                case "Aggregate Interface":
                    this.pgctlReturns.ShowPage = true;
                    this.pgctlAuthorization.ShowPage = true;
                    this.pgctlStateVariables.ShowPage = true;
                    break;
            }
        }

        /// <summary>
        /// Repaints the property grid so edits made directly in return-grid cells show there too.
        /// </summary>
        private void gridViewReturn_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            this.propertyGridReturn.Refresh();
        }

        /// <summary>
        /// Enables Up only when the first selected column's ordinal is above 1, and Down only when
        /// the last one's is below the column count. Example: with 3 columns and ordinals 2 and 3
        /// selected, Up is enabled and Down is not. The property grid shows the first selected
        /// column. btnAddReturn_Click also calls this directly with null args, so it must not read
        /// e.
        /// </summary>
        private void gridViewReturn_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int[] selectedRows = this.gridViewReturn.GetSelectedRows();

            // Unlike the move handlers, this treats an empty selection like none, disabling every
            // action and the property grid.
            if (selectedRows == null || selectedRows.Length == 0)
            {
                btnReturnDown.Enabled = false;
                btnReturnUp.Enabled = false;
                this.btnRemoveReturn.Enabled = false;
                this.propertyGridReturn.SelectedObject = null;
                this.propertyGridReturn.Enabled = false;
                return;
            }

            this.btnRemoveReturn.Enabled = true;
            List<int> rowsList = new List<int>(selectedRows);
            rowsList.Sort();

            ColumnProperties _firstProperty = (ColumnProperties)this.gridViewReturn.GetRow(rowsList[0]);
            ColumnProperties _lastProperty = (ColumnProperties)this.gridViewReturn.GetRow(rowsList[rowsList.Count - 1]);

            btnReturnUp.Enabled = _firstProperty.columnOrdinal > 1;
            btnReturnDown.Enabled = _lastProperty.columnOrdinal < this.properties.Columns.Count;

            this.propertyGridReturn.SelectedObject = _firstProperty;
            this.propertyGridReturn.Enabled = true;
            this.propertyGridReturn.Refresh();
        }

        /// <summary>
        /// Same swap-with-neighbour algorithm as the state-variable up handler, applied to
        /// columnOrdinal. A selection that includes row 0 returns before any change.
        /// </summary>
        private void btnReturnUp_Click(object sender, EventArgs e)
        {
            int[] selectedRows = this.gridViewReturn.GetSelectedRows();

            if (selectedRows == null)
            {
                return;
            }

            List<int> rowsList = new List<int>(selectedRows);
            rowsList.Sort();

            foreach (int row in rowsList)
            {
                ColumnProperties p = (ColumnProperties)this.gridViewReturn.GetRow(row);
                if (row == 0)
                {
                    return;
                }

                // The neighbour is found by ordinal, so return-column ordinals must stay
                // contiguous and match row order.
                ColumnProperties p_above = this.properties.Columns.Find(c => c.columnOrdinal == p.columnOrdinal - 1);
                p_above.columnOrdinal++;
                p.columnOrdinal--;
            }
            this.properties.Columns.Sort();
            this.gridViewReturn.RefreshData();
            this.gridViewReturn.ClearSelection();
            foreach (int row in rowsList)
            {
                this.gridViewReturn.SelectRow(row - 1);
            }
            this.gridViewReturn.FocusedRowHandle = selectedRows[0] - 1;
        }

        /// <summary>
        /// Bottom-up counterpart of btnReturnUp_Click. A selection that includes the last row
        /// returns before any change, because that row is visited first.
        /// </summary>
        private void btnReturnDown_Click(object sender, EventArgs e)
        {
            int[] selectedRows = gridViewReturn.GetSelectedRows();

            if (selectedRows == null)
            {
                return;
            }

            List<int> rowsList = new List<int>(selectedRows);
            rowsList.Sort();
            rowsList.Reverse();

            foreach (int row in rowsList)
            {
                ColumnProperties p = (ColumnProperties)this.gridViewReturn.GetRow(row);
                if (row >= this.gridViewReturn.RowCount - 1)
                {
                    return;
                }

                ColumnProperties p_below = this.properties.Columns.Find(c => c.columnOrdinal == p.columnOrdinal + 1);
                p_below.columnOrdinal--;
                p.columnOrdinal++;
            }

            this.properties.Columns.Sort();
            this.gridViewReturn.RefreshData();
            this.gridViewReturn.ClearSelection();
            foreach (int row in rowsList)
            {
                this.gridViewReturn.SelectRow(row + 1);
            }
            this.gridViewReturn.FocusedRowHandle = selectedRows[0] + 1;
        }

        /// <summary>
        /// Removes selected return columns from the highest handle down, so the remaining handles
        /// still point at their rows. Each column is unregistered before removal, then the ordinals
        /// are renumbered from 1 to keep the move handlers' neighbour lookup valid.
        /// </summary>
        private void btnRemoveReturn_Click(object sender, EventArgs e)
        {
            int[] selectedRows = this.gridViewReturn.GetSelectedRows();

            if (selectedRows == null)
            {
                return;
            }

            List<int> rowsList = new List<int>(selectedRows);
            rowsList.Sort();
            rowsList.Reverse();

            foreach (int row in rowsList)
            {
                ColumnProperties p = (ColumnProperties)this.gridViewReturn.GetRow(row);
                this.UnregisterObject(p);
                this.properties.Columns.Remove(p);
            }

            int i = 0;
            foreach (ColumnProperties p in this.properties.Columns)
            {
                p.columnOrdinal = ++i;
            }

            this.properties.Columns.Sort();

            this.gridViewReturn.RefreshData();
        }

        /// <summary>
        /// Creates a column tied to this form and the properties, and registers it and its update
        /// event. It appends the column with ordinal Count+1, binds the list to the grid on first
        /// use, then selects and focuses the new last row.
        /// </summary>
        private void btnAddReturn_Click(object sender, EventArgs e)
        {
            ColumnProperties newProperty = new ColumnProperties(this, true);
            newProperty.FunctionProperties = this.properties;
            newProperty.CommonUpdated += new EventHandler(this.ReturnColumnPropertiesUpdated);
            this.RegisterObject(newProperty);


            // The focus handler is detached while the column is added and the list bound, so any
            // focus change raised in between does not reach it.
            gridViewReturn.FocusedRowChanged -= gridViewReturn_FocusedRowChanged;
            newProperty.columnOrdinal = this.properties.Columns.Count + 1;

            this.properties.Columns.Add(newProperty);

            // Zero-based handle of the last row, which holds the new column while grid order
            // matches list order.
            int rowToSelect = this.properties.Columns.Count - 1;

            if (gridReturn.DataSource == null)
            {
                gridReturn.DataSource = this.properties.Columns;
            }
            gridViewReturn.FocusedRowChanged += gridViewReturn_FocusedRowChanged;
            this.gridViewReturn.RefreshData();
            this.gridViewReturn.ClearSelection();
            this.gridViewReturn.SelectRow(rowToSelect);
            // If focus already sits on the new row, the handler is called directly so the buttons
            // and property grid update. Otherwise, assigning the handle changes focus, which
            // raises the reattached event.
            if (this.gridViewReturn.FocusedRowHandle == rowToSelect)
            {
                gridViewReturn_FocusedRowChanged(sender, null);
            }
            else
            {
                this.gridViewReturn.FocusedRowHandle = rowToSelect;
            }
        }

        private void propertyGridReturn_Enter(object sender, EventArgs e)
        {
            ColumnProperties selected = (ColumnProperties)propertyGridReturn.SelectedObject;
            if (selected != null)
            {
                selected.OnPropertiesUpdated(selected, null);
            }
            propertyGridReturn.Refresh();
            return;
        }

        /// <summary>
        /// Checks shortcuts in a fixed order: find, find next, then print; the first match handles
        /// the key. Print accepts either the general print shortcut or the function-body one. The
        /// function-body shortcut is used without a null check, so it must be set. Printing happens
        /// only if a document is available and the dialog returns OK.
        /// </summary>
        private void BodyEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (findShortcut != null && findShortcut.CheckKey(Scope.Global, e))
            {
                this.memoEdit1.DoFind();
                return;
            }
            if (findNextShortcut != null && findNextShortcut.CheckKey(Scope.Global, e))
            {
                this.memoEdit1.DoFindNext();
                return;
            }
            if ((printShortcut != null && printShortcut.CheckKey(Scope.Global, e)) || functionBodyPrintShortcut.CheckKey(Scope.Global, e))
            {
                PrintDocument doc = memoEdit1.GetPrintDocument();
                if (doc != null && PrintServices.InvokePrintDialog(doc) == DialogResult.OK)
                {
                    doc.Print();
                }
            }
        }

        /// <summary>
        /// The header and footer are rebuilt each time the body page is entered, so they follow the
        /// current name, schema and other settings.
        /// </summary>
        private void pgctlBody_Enter(object sender, EventArgs e)
        {
            SetBodyEditorHeaderText();
        }

        /// <summary>
        /// Generates the create script with the literal "{{BODY}}" as the body and splits it at
        /// that marker. Text before it becomes the editor header and text after it the footer,
        /// framing the editable body. Example: "A{{BODY}}B" gives header "A" and footer "B". An
        /// empty script leaves both empty.
        /// </summary>
        private void SetBodyEditorHeaderText()
        {
            var bodyLocation = "{{BODY}}";
            string fullDest = GetCreateScriptForBodyEditor(bodyLocation);
            string header = string.Empty;
            string footer = string.Empty;
            if (!string.IsNullOrEmpty(fullDest))
            {
                // The marker must appear in a non-empty script; otherwise the split yields one
                // element and reading index 1 throws.
                var destArray = fullDest.Split(new string[] { bodyLocation }, StringSplitOptions.None);
                header = destArray[0];
                footer = destArray[1];
            }
            this.memoEdit1.Editor.Document.HeaderText = header;
            this.memoEdit1.Editor.Document.FooterText = footer;
            this.memoEdit1.Editor.Document.Reparse();
        }

        /// <summary>
        /// Creates the scripter factory on first use and points it at the current connection. It
        /// builds a node id from schema, optional module and specific name, and applies create or
        /// alter settings. It then fills the node either from m_origcnsFunction or from the form's
        /// names, copies the form content through GenerateScript, and scripts a create with the
        /// given marker as the body.
        /// </summary>
        private string GetCreateScriptForBodyEditor(string bodyLocation)
        {
            string dest = string.Empty;
            if (factory == null)
            {
                factory = new DB2Scripter.Factory();
            }

            // Always rollback any existing transaction since we are about to change the factory's connection info.
            IDbConnection conn = this.Connection.DbWithoutTransaction();
            this.Connection.RollbackConnection(conn);

            try
            {
                ConnectionOptions co = CreateConnectionOption(this.Connection);
                this.factory.SetConnection(co, true);

                // When a module name is entered, the function node is nested under a routine node
                // for that module instead of directly under the schema.
                NodeId schemaid = NodeId.Create(NameToModel(this.schemaListControl.SchemaName), SQLObject.Schema);

                if (!string.IsNullOrWhiteSpace(moduleTextEdit.Text))
                {
                    schemaid = NodeId.Create(schemaid, moduleTextEdit.Text, SQLObject.Routine);
                }

                // Specific-name choice: a create with no specific name gets a generated name. An
                // alter uses m_origcnsFunction's specific name, or a generated one when that is
                // null. Every other case, including a create that already has a name, uses the
                // converted name from properties.
                string specname;
                if (IsCreate && string.IsNullOrEmpty(this.properties.SpecificName))
                {
                    specname = DorleRia.Schema.DB2.DBModel.CNS2Node.GenerateFakeName();
                }
                else
                {
                    if (IsAlter)
                    {
                        if (m_origcnsFunction == null)
                        {
                            specname = DorleRia.Schema.DB2.DBModel.CNS2Node.GenerateFakeName();
                        }
                        else
                        {
                            specname = m_origcnsFunction.SpecificName;
                        }
                    }
                    else
                    {
                        specname = NameToModel(this.properties.SpecificName); // SpecificName better be there at this time
                    }
                }

                var nodeId = NodeId.Create(schemaid, specname, SQLObject.Function);

                // Create and create-like modes use the create settings; every other mode uses the
                // alter settings.
                if (IsCreate || IsCreateLike)
                    DDLScriptAdapter.setFactorySettings(factory, Connection);
                else
                    DDLScriptAdapter.setFactorySettingsForAlter(factory, Connection);
                CNS2Function_UDB cnsFunction = (CNS2Function_UDB)this.factory.CreateAddNode(nodeId);
                // For an alter with a loaded function, its contents are copied onto the new node.
                // Otherwise only the true name and specific name are set before GenerateScript
                // fills in the rest.
                if (IsAlter && m_origcnsFunction != null)
                    m_origcnsFunction.CopyTo(cnsFunction);
                else
                {
                    cnsFunction.TrueName = NameToModel(this.textName.Text);
                    cnsFunction.SpecificName = NameToModel(this.properties.SpecificName);

                }
                // Now, make sure the CNS object has the same content as the properties.
                this.GenerateScript(cnsFunction);
                // The body is set after GenerateScript, so the marker ends up in the script
                // whatever body that call copied.
                cnsFunction.Body = bodyLocation;
                dest = factory.ScriptCreate(cnsFunction);
            }
            finally
            {
                // The connection taken above is released even when scripting throws.
                this.Connection.Release(conn);
            }
            return dest;
        }

        /// <summary>
        /// Copies database, decrypted password, user name and an optional DefaultSchema extra
        /// parameter into scripter options. Alias, data source and connection type are set only for
        /// a data-server-client installation or free-form connections. The custom connection string
        /// is always copied, but the flag to use it is set only for the custom-defined method. A
        /// NullReferenceException, including one from a failed `as` cast, is logged, and the partly
        /// filled options are returned.
        /// </summary>
        private ConnectionOptions CreateConnectionOption(Db.IConnection connection)
        {
            ConnectionOptions result = new ConnectionOptions();
            try
            {
                result.CurrentDB = connection.ConnectOptions.Database;
                result.Password = Plugin.Plugin.Decrypt(connection.ConnectOptions.Password);
                // The user name is read from the form's own connection, not from the connection
                // parameter.
                result.Login = this.Connection.ConnectOptions.UserName;
                if (connection.ConnectOptions.ExtraParameters.ContainsKey("DefaultSchema"))
                {
                    result.DefaultSchemaAuth = connection.ConnectOptions.ExtraParameters["DefaultSchema"];
                }
                if (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerClient
                    || (this.Connection.ConnectOptions as DB2ConnectMediator).DB2ConnectionMethod == DB2ConnectionMethod.FreeForm)
                {
                    result.DBAlias = connection.ConnectOptions.Database;
                    result.DataSource = connection.ConnectOptions.HostName;
                    result.ConnectionType = ConnectionTypeInd.DB2;
                }
                result.CustomConnectionString = (connection.ConnectOptions as DB2ConnectMediator).CustomConnectionString;
                result.UseCustomConnString = (connection.ConnectOptions as DB2ConnectMediator).DB2ConnectionMethod == DB2ConnectionMethod.CustomDefinedConnString;
            }
            catch (NullReferenceException e)
            {
                Logger.WriteError("DB2Scripter", e);
            }
            return result;
        }


        /// <summary>
        /// Exposes the properties object that these handlers read and write.
        /// </summary>
        public FunctionProperties Properties
        {
            get { return this.properties; }
        }

        /// <summary>
        /// Reports whether the form is in create mode.
        /// </summary>
        public bool CreateFunction
        {
            get { return this.IsCreate; }
        }

        /// <summary>
        /// Treats column 0 of the parameter grid as the direction column; reading or writing this
        /// property toggles only that column's visibility.
        /// </summary>
        public bool ShowDirection {
            get { return this.gridViewParam.Columns[0].Visible; }
            set { this.gridViewParam.Columns[0].Visible = value; }
        }

    }
}
