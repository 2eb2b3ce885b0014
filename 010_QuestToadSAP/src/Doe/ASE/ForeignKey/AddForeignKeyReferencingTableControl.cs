/*
 * Lets the user pick the referencing database, owner and table for a new foreign key, and then its
 * columns, through three chained combos that feed a column picker. Setting Trl fills the database
 * list and drops databases where looking up the current login's user fails. It then preselects the
 * Trl's schema, the dbo owner, the current user and, when the Trl is a table, that table.
 * Afterwards, changing the database refills the owners, changing the owner refills the tables, and
 * changing the table hands it to the picker. SelectedColumnName and CurrentTableTrl return the
 * picker's result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.Base;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.ForeignKey
{
    public class AddForeignKeyReferencingTableControl : Quest.Toad.SAP.Doe.Base.Controls.BaseUserControlWithTrl
    {
        Label label1;
        Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox comboReferencingDatabase;
        Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox comboReferencingTableOwner;
        Label label2;
        Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox comboReferencingTable;
        Label label3;
        Quest.Toad.SAP.Doe.Base.Controls.TableColumnTreeListPickerControl tableColumnTreeListPickerControl;

        public static readonly Sql LoginDBList = new Sql(typeof(AddForeignKeyReferencingTableControl), "ListDBList", "List DataBase for Login");

        public AddForeignKeyReferencingTableControl()
        {
            InitializeComponent();
        }

        public TableTrl CurrentTableTrl
        {
            get
            {
                // The picker's TableTrl is cast through object to this namespace's TableTrl, so a
                // picker holding another type makes the cast throw.
                return (TableTrl)(object)tableColumnTreeListPickerControl.TableTrl;
            }
        }

        public string SelectedColumnName
        {
            get
            {
                // Joins the picked column names with commas and no spaces: {"id","code"} gives
                // "id,code", and an empty selection gives an empty string.
                string[] columnNames = this.tableColumnTreeListPickerControl.SelectedColumnNames;
                string columns = String.Empty;
                for (int i = 0; i < columnNames.Length; i++)
                {
                    columns += columnNames[i];
                    if (i < columnNames.Length - 1)
                    {
                        columns += ",";
                    }
                }
                return columns;
            }
        }

        void PopulateOwnerComboBox()
        {
            // When no database is selected, nothing happens and the old owner list stays.
            DatabaseTrl database = (DatabaseTrl)this.comboReferencingDatabase.EditValue;
            if (database != null)
            {
                UserListTrl users = new UserListTrl(database.Name, database.Connection);
                this.comboReferencingTableOwner.Trl = users;
            }
        }
        public override Quest.Toad.Trl.ITrl  Trl
        {
            set
            {
                // The database handler is detached during setup so the selections made below do
                // not rebuild the owner list midway. It is reattached at the end, which also
                // leaves a single subscription however often Trl is set.
                this.comboReferencingDatabase.SelectedValueChanged -= new EventHandler(comboReferencingDatabase_SelectedValueChanged);

                base.Trl = value;
                // base.Trl is set even for null, but nothing below runs without both a value and a
                // connection.
                if (value == null)
                {
                    return;
                }
                Quest.Toad.Db.IConnection   connection = value.Connection;
                if (connection == null)
                {
                    return ;
                }

                DatabaseListTrl databases = new DatabaseListTrl(connection);
                UserListTrl    referencingUsers = new UserListTrl(this.Trl.Parser.Schema, connection);
                // The table list starts with the Trl's schema and the dbo owner, matching the
                // default owner selected below; its cache is invalidated before the combo uses it.
                TableListTrl   referencingTables = new TableListTrl(this.Trl.Parser.Schema, "dbo", connection);
                referencingTables.InvalidateCache();

                this.comboReferencingDatabase.Trl = databases;

                // Each database is probed by looking up the current login's user in its sysusers
                // table; errors other than the invalid-user one are swallowed and the database is
                // kept.
                for (int i = 0; i < this.comboReferencingDatabase.Properties.Items.Count; i++)
                {
                    try
                    {
                        IFastTable table = new FastTable();

                        string dbName = this.comboReferencingDatabase.Properties.Items[i].ToString();
                        // Single quotes in the login name are doubled so the name stays inside the
                        // SQL string literal.
                        string userName = Convert.ToString(value.Connection.ConnectOptions.UserName).Replace("'", "''");

                        this.Trl.Connection.Adapter(
                            string.Format("SELECT u.name FROM {0}.dbo.sysusers u, master.dbo.syslogins l WHERE l.suid = u.suid and l.name ='{1}'", dbName,
                                          userName)).Fill(table);
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.IndexOf("is not a valid user") > 0)
                        {
                            this.comboReferencingDatabase.Properties.Items.BeginUpdate();
                            this.comboReferencingDatabase.Properties.Items.Remove(this.comboReferencingDatabase.Properties.Items[i]);
                            this.comboReferencingDatabase.Properties.Items.EndUpdate();
                            // Removing an item shifts the later items down, so the index steps
                            // back to test the item now at i: with a, b, c and b removed at 1, the
                            // loop next checks c at 1.
                            i = i - 1;
                        }
                    }
                }

                // Selects the Trl's own schema as the default database.
                this.comboReferencingDatabase.SelectItemByName(this.Trl.Parser.Schema);
                this.comboReferencingTableOwner.Trl = referencingUsers;
                this.comboReferencingTableOwner.SelectItemByName("dbo");  // by default, we use dbo as owner
                this.comboReferencingTable.TrlWithOwner = referencingTables;
                // The picker gets whatever table the combo holds at this point; the selections
                // below may replace it through the table handler.
                this.tableColumnTreeListPickerControl.TableTrl = (TableTrl)this.comboReferencingTable.EditValue;
                // For a table Trl, Extra[0] is taken as its owner and the table item is selected
                // by its owner-qualified name, e.g. dbo.orders.
                if (this.Trl is TableTrl || this.Trl is Quest.Toad.SAP.Trl.SA.Table.TableTrl)
                {
                    string dbName     = this.Trl.Parser.Schema;
                    string ownerName  = this.Trl.Parser.Extra[0].ToString();
                    string tableName  = this.Trl.Name;
                    this.comboReferencingDatabase.SelectItemByName(dbName);
                    this.comboReferencingTableOwner.SelectItemByName(ownerName);
                    this.comboReferencingTable.SelectItemByName(this.Trl.Parser.Extra[0] +"." + tableName);
                }                
                // Runs last, so when a current user is found, its name overrides both the dbo
                // default and the table's owner in the owner combo.
                CurrentUserTrl currentUser = new CurrentUserTrl(this.Trl.Parser.Schema, this.Trl.Connection);
                if (currentUser.GetTrlCount() > 0)
                {
                    UserTrl currentCurrentUser = (UserTrl)currentUser.GetTrls()[0];
                    this.comboReferencingTableOwner.SelectItemByName(currentCurrentUser.Name);
                }
                this.comboReferencingDatabase.SelectedValueChanged += new EventHandler(comboReferencingDatabase_SelectedValueChanged);
            }
        }

        void comboReferencingDatabase_SelectedValueChanged(object sender, EventArgs e)
        {
            this.PopulateOwnerComboBox();
        }

        /// <summary>
        /// Both a database and an owner must be selected; the table list is then rebuilt for that
        /// pair.
        /// </summary>
        private void comboReferencingTableOwner_SelectedValueChanged(object sender, System.EventArgs e)
        {
            DatabaseTrl database = (DatabaseTrl)this.comboReferencingDatabase.EditValue;
            UserTrl owner = (UserTrl)this.comboReferencingTableOwner.EditValue;
            if (database != null && owner != null)
            {
                string databaseName = database.Name;
                string ownerName = owner.Name;
                TableListTrl tables = new TableListTrl(databaseName, ownerName, this.Trl.Connection);
                this.comboReferencingTable.TrlWithOwner = tables;
            }
        }

        /// <summary>
        /// Passes the chosen table, possibly null, to the column picker.
        /// </summary>
        private void comboReferencingTable_SelectedValueChanged(object sender, System.EventArgs e)
        {
            TableTrl table = (TableTrl)this.comboReferencingTable.EditValue;
            this.tableColumnTreeListPickerControl.TableTrl = table;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.comboReferencingDatabase = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.comboReferencingTableOwner = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboReferencingTable = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tableColumnTreeListPickerControl = new Quest.Toad.SAP.Doe.Base.Controls.TableColumnTreeListPickerControl();
            ((System.ComponentModel.ISupportInitialize)(this.comboReferencingDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboReferencingTableOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboReferencingTable.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            helpTopicProvider.SetHelpFile(label1, "");
            helpTopicProvider.SetHelpTopic(label1, "");
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Referencing Database:";
            // 
            // comboReferencingDatabase
            // 
            this.comboReferencingDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            helpTopicProvider.SetHelpFile(this.comboReferencingDatabase, "");
            helpTopicProvider.SetHelpTopic(this.comboReferencingDatabase, "");
            this.comboReferencingDatabase.Location = new System.Drawing.Point(137, 14);
            this.comboReferencingDatabase.Name = "comboReferencingDatabase";
            this.comboReferencingDatabase.Size = new System.Drawing.Size(376, 20);
            this.comboReferencingDatabase.TabIndex = 1;
            this.comboReferencingDatabase.Trl = null;
            this.comboReferencingDatabase.SelectedValueChanged += new System.EventHandler(this.comboReferencingDatabase_SelectedValueChanged);
            // 
            // comboReferencingTableOwner
            // 
            this.comboReferencingTableOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            helpTopicProvider.SetHelpFile(this.comboReferencingTableOwner, "");
            helpTopicProvider.SetHelpTopic(this.comboReferencingTableOwner, "");
            this.comboReferencingTableOwner.Location = new System.Drawing.Point(137, 41);
            this.comboReferencingTableOwner.Name = "comboReferencingTableOwner";
            this.comboReferencingTableOwner.Size = new System.Drawing.Size(376, 20);
            this.comboReferencingTableOwner.TabIndex = 3;
            this.comboReferencingTableOwner.Trl = null;
            this.comboReferencingTableOwner.SelectedValueChanged += new System.EventHandler(this.comboReferencingTableOwner_SelectedValueChanged);
            // 
            // label2
            // 
            helpTopicProvider.SetHelpFile(label2, "");
            helpTopicProvider.SetHelpTopic(label2, "");
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(59, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Table Owner:";
            // 
            // comboReferencingTable
            // 
            this.comboReferencingTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            helpTopicProvider.SetHelpFile(this.comboReferencingTable, "");
            helpTopicProvider.SetHelpTopic(this.comboReferencingTable, "");
            this.comboReferencingTable.Location = new System.Drawing.Point(137, 68);
            this.comboReferencingTable.Name = "comboReferencingTable";
            this.comboReferencingTable.Size = new System.Drawing.Size(376, 20);
            this.comboReferencingTable.TabIndex = 5;
            this.comboReferencingTable.Trl = null;
            this.comboReferencingTable.SelectedValueChanged += new System.EventHandler(this.comboReferencingTable_SelectedValueChanged);
            // 
            // label3
            // 
            helpTopicProvider.SetHelpFile(label3, "");
            helpTopicProvider.SetHelpTopic(label3, "");
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Referencing Table:";
            // 
            // tableColumnTreeListPickerControl
            // 
            this.tableColumnTreeListPickerControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            helpTopicProvider.SetHelpFile(this.tableColumnTreeListPickerControl, "");
            helpTopicProvider.SetHelpTopic(this.tableColumnTreeListPickerControl, "");
            this.tableColumnTreeListPickerControl.Location = new System.Drawing.Point(3, 94);
            this.tableColumnTreeListPickerControl.Name = "tableColumnTreeListPickerControl";
            this.tableColumnTreeListPickerControl.RightLimitNum = -1;
            this.tableColumnTreeListPickerControl.Size = new System.Drawing.Size(510, 263);
            this.tableColumnTreeListPickerControl.SpecialForCatalogStoreTable = false;
            this.tableColumnTreeListPickerControl.TabIndex = 12;
            this.tableColumnTreeListPickerControl.TableTrl = null;
            // 
            // AddForeignKeyReferencingTableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableColumnTreeListPickerControl);
            this.Controls.Add(this.comboReferencingTable);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboReferencingTableOwner);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboReferencingDatabase);
            this.Controls.Add(this.label1);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "AddForeignKeyReferencingTableControl";
            this.Size = new System.Drawing.Size(516, 360);
            ((System.ComponentModel.ISupportInitialize)(this.comboReferencingDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboReferencingTableOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboReferencingTable.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
