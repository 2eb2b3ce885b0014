/*
 * Lets the user write the SQL behind one DataTable of a report's DataSet, run it, and swap the
 * result into that DataSet. LoadTable shows a table's stored SQL and data in the embedded editor
 * and grid. Execute, or answering Yes in CheckApply, runs the SQL and then calls UpdateData.
 * UpdateData builds a new table from the grid result and puts it in place of the old one, carrying
 * over the name, the relations whose columns still exist, the report's DataMember and the detail
 * band bindings. The table field is the page's current table, and Form must be set before any
 * action that reaches the report.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Quest.Toad.MasterDetail;
using Quest.Toad.Gui.Confirmations;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using System.ComponentModel.Design;
using DevExpress.XtraEditors;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;
using Quest.Toad.Exceptions;
using Quest.Toad.Grid;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Conn;
using Quest.Toad.Controls;

namespace Quest.Toad.DataReport
{
    public sealed partial class DataDesignerPage : BaseUserControl
    {
        /// <summary>
        /// Embedded SQL editor with its result grid; every editing, execution and data step of this
        /// page goes through it.
        /// </summary>
        AddSQLForTableControl sqlControl;
        /// <summary>
        /// Owning designer form, which gives access to the report, its designer host and its field
        /// list; UpdateData and the delete and relation buttons read it without a null check.
        /// </summary>
        ReportDesignerForm form;
        /// <summary>
        /// Table in the report's DataSet that this page edits; null means a blank page whose SQL
        /// has not been applied yet.
        /// </summary>
        DataTable table = null;
        public DataDesignerPage()
        {
            InitializeComponent();
            this.sqlControl = new AddSQLForTableControl();
            sqlControl.Dock = DockStyle.Fill;
            Controls.Add(sqlControl);
            // Bringing the Fill-docked control to the front makes it dock last, so it takes the
            // space left beside the toolbar instead of lying under it.
            sqlControl.BringToFront();
            // Images come from the shared image list by icon enum index, replacing any image set
            // by the resource file.
            btAddPage.Image = Global.ImageList.Images[(int)Statics.Icons.Add];
            btDelete.Image = Global.ImageList.Images[(int)Quest.Toad.Plugin.Icons.CoreReport.Delete];
            btDefineRelation.Image = Global.ImageList.Images[(int)Statics.Icons.TreeRelations];
            ToadGridControl grd = sqlControl.GridControl;
            grd.BringToFront();
        }
        public ReportDesignerForm Form
        {
            get
            {
                return form;
            }
            set
            {
                form = value;
            }

        }

        /// <summary>
        /// Switches the page to another table, or to none. CheckApply(true) runs first, so pending
        /// edits to the current table are applied or dropped, or an IgnoredException aborts the
        /// switch and leaves this page unchanged.
        /// </summary>
        public void LoadTable(DataTable table, IConnection connection)
        {
            CheckApply(true);
            sqlControl.Connection = connection;
            // Cleared first, so a table with no stored SQL shows an empty editor rather than the
            // previous table's text.
            sqlControl.EditorControl.LoadString("");

            this.table = table;

            if (table != null)
            {
                btDelete.Enabled = true;

                // AdapterSQL takes precedence over SQL; UpdateData writes AdapterSQL onto every
                // table it builds, so a rebuilt table shows the editor text it was built from.
                if (table.ExtendedProperties.ContainsKey("AdapterSQL"))
                    sqlControl.EditorControl.LoadString((string)table.ExtendedProperties["AdapterSQL"]);
                else if (table.ExtendedProperties.ContainsKey("SQL"))
                    sqlControl.EditorControl.LoadString((string)table.ExtendedProperties["SQL"]);

                sqlControl.GridControl.DataSource = table;
                sqlControl.Editor.Focus();

            }
            else
            {
                btDelete.Enabled = false;
                sqlControl.GridControl.DataSource = null;
            }

            // Reset last so the text just loaded is not seen as an unapplied edit by CheckApply or
            // Execute.
            sqlControl.EditorControl.IsModified = false;
        }

        /// <summary>
        /// Yes applies the edits; if applying fails and cancel is true, IgnoredException aborts the
        /// caller so the edits stay. No clears the modified flag but keeps the text. Cancel is
        /// offered only when cancel is true and throws IgnoredException to abort the caller.
        /// </summary>
        public void CheckApply(bool cancel)
        {
            // No dialog is shown when the editor holds no unapplied change.
            if (sqlControl.EditorControl.IsModified)
            {
                switch (ConfirmationForm.Show(cancel ? ConfirmationButtons.YesNoCancel : ConfirmationButtons.YesNo,
                    Global.ApplicationTitle, Global.GetString("You have changes in your SQL that have not been applied. Would you like to apply them now and update the data?")))
                {
                    case DialogResult.Yes:
                        try
                        {
                            // Same two steps as Execute: run the SQL into the grid, then rebuild
                            // the DataSet table from the grid result.
                            sqlControl.Execute();
                            UpdateData();
                        }
                        catch (InformationException)
                        {
                            // With cancel false the failure is swallowed and the caller goes on,
                            // with the modified flag still set.
                            if (cancel)
                                throw new IgnoredException();
                        }
                        break;
                    case DialogResult.No:
                        sqlControl.EditorControl.IsModified = false;
                        break;
                    case DialogResult.Cancel:
                        throw new IgnoredException();
                }
            }
        }


        /// <summary>
        /// Loads an .sql file into the editor and marks it modified, so the text still has to be
        /// executed, or confirmed in CheckApply, before the table changes.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "SQL files (*.sql)|*.sql";
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    sqlControl.EditorControl.DoFileOpen(dlg.FileName);
                    sqlControl.EditorControl.IsModified = true;
                }
            }
        }

        private void btExecute_Click(object sender, EventArgs e)
        {
            Execute();
        }


        /// <summary>
        /// Runs nothing when the editor is unmodified. An InformationException is swallowed, and
        /// because UpdateData clears the flag only at its end, a failure leaves the edits pending.
        /// </summary>
        public void Execute()
        {
            try
            {
                if (sqlControl.EditorControl.IsModified)
                {
                    sqlControl.Execute();
                    UpdateData();
                }
            }
            catch (InformationException)
            {
            }
        }

        /// <summary>
        /// Order matters: the DataSet leaves the designer container while it is changed and goes
        /// back afterwards, and the master and detail band DataMembers are captured first and
        /// reassigned after DataSource is set again.
        /// </summary>
        private void UpdateData()
        {
            IDesignerHost host = (IDesignerHost)form.Panel.Report.Site.GetService(typeof(IDesignerHost));
            // True only when the report's master is this page's table. Example: DataMember
            // "Orders" and table "Orders" give true, and the master becomes the new table, which
            // is also named "Orders" because the name is copied.
            bool update = table != null && table.TableName == form.Panel.Report.DataMember;
            string master = form.Panel.Report.DataMember;

            Dictionary<string, string> details = new Dictionary<string, string>();

            //remember detailbands
            foreach (object item in host.Container.Components)
            {
                DetailReportBand detail = item as DetailReportBand;
                if (detail != null && !String.IsNullOrEmpty(detail.DataMember))
                {
                    // Keyed by band Name so each band can be looked up in the container again once
                    // the swap is done.
                    details[detail.Name] = detail.DataMember;
                }
            }



            DataSet ds = (DataSet)form.Panel.Report.DataSource;
            host.Container.Remove(ds);

            string name = null;
            List<TemporaryRelation> pr = new List<TemporaryRelation>();
            List<TemporaryRelation> cr = new List<TemporaryRelation>();
            

            // The grid's data source is read as a FastTable and converted into a plain DataTable
            // that can sit in the DataSet.
            DataTable newTable = ToadGridControl.ConvertToDataTable(sqlControl.GridControl.DataSource as FastTable, new SystemDatatypeConversion());

            newTable.ExtendedProperties["AdapterSQL"] = sqlControl.Editor.Text;
            
            if (table != null)
            {
                name = table.TableName;

                //remember parent relations
                foreach (DataRelation rel in table.ParentRelations)
                {
                    // A relation is kept only if each of its child column names exists in the new
                    // table. The break stops at the first missing column, so the count check below
                    // fails. Example: the query no longer selects DEPT_ID, a warning is shown and
                    // the relation is dropped.
                    List<DataColumn> childs = new List<DataColumn>();
                    foreach (DataColumn col in rel.ChildColumns)
                    {
                        if (newTable.Columns.Contains(col.ColumnName))
                        {
                            childs.Add(newTable.Columns[col.ColumnName]);
                        }
                        else
                        {
                            //cannot create relation anymore
                            ConfirmationForm.Show(Global.GetString("Unable to enable relation {0}", rel.RelationName), new ConfExtra(Global.GetString("Column {0} no longer exists", col.ColumnName)));
                            break;
                        }
                    }
                    if (childs.Count == rel.ChildColumns.Length)
                        pr.Add(new TemporaryRelation(rel.RelationName, rel.ParentColumns, childs.ToArray()));
                }
                // The relations are cleared so the old table can leave the DataSet; the saved
                // TemporaryRelation objects hold the columns needed to rebuild them.
                table.ParentRelations.Clear();
                //remember child relations
                foreach (DataRelation rel in new IterIsolate(table.ChildRelations))
                {
                    List<DataColumn> parents = new List<DataColumn>();
                    foreach (DataColumn col in rel.ParentColumns)
                    {
                        if (newTable.Columns.Contains(col.ColumnName))
                        {
                            parents.Add(newTable.Columns[col.ColumnName]);
                        }
                        else
                        {
                            //cannot create relation anymore
                            ConfirmationForm.Show(Global.GetString("Unable to enable relation {0}", rel.RelationName), new ConfExtra(Global.GetString("Column {0} no longer exists", col.ColumnName)));
                            break;
                        }

                    }

                    // The child table is read before the relation is removed. Foreign keys in it
                    // that point at the old table are dropped as well, because
                    // DataSet.Tables.Remove refuses a table that constraints still reference.
                    DataTable childTable = rel.ChildTable;
                    table.ChildRelations.Remove(rel);
                    foreach (Constraint cons in new IterIsolate(childTable.Constraints))
                    {
                        ForeignKeyConstraint c = cons as ForeignKeyConstraint;
                        if (c == null || c.RelatedTable != table)
                            continue;
                        childTable.Constraints.Remove(cons);

                    }

                    if (parents.Count == rel.ParentColumns.Length)
                        cr.Add(new TemporaryRelation(rel.RelationName, parents.ToArray(), rel.ChildColumns));
                }
                //remove constraints in other tables
                foreach (Constraint cons in new IterIsolate(table.Constraints))
                {
                    // Only foreign keys are removed; unique and primary key constraints stay with
                    // the discarded table.
                    if (!(cons is ForeignKeyConstraint))
                        continue;
                    table.Constraints.Remove(cons);
                }
                ds.Tables.Remove(table);

            }

            // The old name is reused so that relations, DataMember and band bindings that refer to
            // it by name still match; on a blank page the converted table keeps its own name.
            if (name != null)
                newTable.TableName = name;
            
            ds.Tables.Add(newTable);
            // From here on the page tracks the new table, so the next run replaces it instead of
            // adding another table.
            table = newTable;
            
            //add relations if possible

            foreach (TemporaryRelation rel in pr)
            {

                // Each relation is rebuilt on its own; a failure, such as a column type mismatch,
                // is reported and the remaining relations are still tried.
                try
                {
                    newTable.ParentRelations.Add(rel.CreateRelation());
                }
                catch (Exception ex)
                {
                    ConfirmationForm.Show(Global.GetString("Unable to enable relation {0}", rel.Name), new ConfExtra(ex.Message));
                }
            }
            foreach (TemporaryRelation rel in cr) 
            {
                try
                {
                    newTable.ChildRelations.Add(rel.CreateRelation());
                }
                catch (Exception ex)
                {
                    ConfirmationForm.Show(Global.GetString("Unable to enable relation {0}", rel.Name), new ConfExtra(ex.Message));
                }
            }

            host.Container.Add(ds);
            form.Panel.Report.DataSource = ds;
            if (update)
                form.Panel.Report.DataMember = newTable.TableName;
            else
                form.Panel.Report.DataMember = master;

            //set detailbands
            foreach (KeyValuePair<string, string> kv  in details)
            {
                // The cast expects each saved band name to still be present in the container.
                DetailReportBand detail = (DetailReportBand)host.Container.Components[kv.Key];
                detail.DataMember = kv.Value;
            }


            // Cleared only after the swap completes, so an exception thrown earlier leaves the
            // edits pending.
            sqlControl.EditorControl.IsModified = false;
            

            form.FieldList.ExpandAll();

        }

        /// <summary>
        /// Snapshot of a relation's name and columns that lets it be rebuilt after the old relation
        /// and table are gone; one column array belongs to the new table and the other to a table
        /// still in the DataSet.
        /// </summary>
        private class TemporaryRelation
        {
            public string Name;
            public DataColumn[] ParentColumns;
            public DataColumn[] ChildColumns;

            public TemporaryRelation(string name, DataColumn[] parentColumns,
                DataColumn[] childColumns)
            {
                Name = name;
                ParentColumns = parentColumns;
                ChildColumns = childColumns;
            }


            public DataRelation CreateRelation()
            {
                return new DataRelation(Name, ParentColumns, ChildColumns);
            }
        }

        /// <summary>
        /// True for a blank page, or after the current table has been deleted.
        /// </summary>
        public bool Empty
        {
            get
            {
                return table == null;
            }
        }

        /// <summary>
        /// Starts a blank page after CheckApply has dealt with pending edits. The previous table
        /// stays in the DataSet; the page only stops tracking it.
        /// </summary>
        private void btAddPage_Click(object sender, EventArgs e)
        {
            CheckApply(true);
            btDelete.Enabled = false;
            table = null;
            sqlControl.EditorControl.LoadString("");
            sqlControl.EditorControl.IsModified = false;
            sqlControl.GridControl.DataSource = null;
        }

        /// <summary>
        /// Removes the current table from the report's DataSet and does nothing on a blank page.
        /// Relations go first, then any foreign key in any table that involves the table, since the
        /// DataSet refuses to remove a table that is still referenced.
        /// </summary>
        private void btDelete_Click(object sender, EventArgs e)
        {
            IDesignerHost host = (IDesignerHost)form.Panel.Report.Site.GetService(typeof(IDesignerHost));

            DataSet ds = (DataSet)form.Panel.Report.DataSource;

            if (table != null)
            {

                foreach (DataRelation rel in new IterIsolate(table.ChildRelations))
                {
                    ds.Relations.Remove(rel);
                }


                foreach (DataRelation rel in new IterIsolate(table.ParentRelations))
                {
                    ds.Relations.Remove(rel);
                }

                foreach (DataTable tab in ds.Tables)
                {

                    foreach (Constraint cons in new IterIsolate(tab.Constraints))
                    {
                        ForeignKeyConstraint c = cons as ForeignKeyConstraint;

                        if (c != null)
                        {
                            if (c.Table == table || c.RelatedTable == table)
                            {
                                tab.Constraints.Remove(cons);
                            }
                        }

                    }
                }


                ds.Tables.Remove(table);
                table = null;

                sqlControl.EditorControl.LoadString("");
                sqlControl.EditorControl.IsModified = false;

                // The field list is rebuilt from the changed DataSet so the removed table no
                // longer appears in it.
                form.FieldList.UpdateDataSource(host, ds);
            }
        }

        /// <summary>
        /// Opens the relation editor on the whole DataSet, then refreshes the field list and calls
        /// EnsureDetailBands when the report is a BaseReport.
        /// </summary>
        private void btDefineRelation_Click(object sender, EventArgs e)
        {
            IDesignerHost host = (IDesignerHost)form.Panel.Report.Site.GetService(typeof(IDesignerHost));

            DataSet ds = (DataSet)form.Panel.Report.DataSource;

            using (RelationDefinitionForm def = new RelationDefinitionForm(ds))
            {
                def.ShowDialog(this);
                form.FieldList.UpdateDataSource(host, ds);

                BaseReport report = form.Panel.Report as BaseReport;
                if (report != null)
                {
                    report.EnsureDetailBands();
                }
            }
        }

    }
}
