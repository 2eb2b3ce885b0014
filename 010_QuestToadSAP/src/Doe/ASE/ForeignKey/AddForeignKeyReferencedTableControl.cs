/*
 * Lets the user choose the referenced side of a foreign key through cascading combo boxes for
 * database, table owner and table, plus a column picker. Setting Trl loads the database list and
 * removes databases whose probe reports that the login is not a valid user there. It then selects
 * the connection's schema, the owner "dbo" or else the current user, and that owner's table.
 * Afterwards, changing the database rebuilds the owner list, changing the owner rebuilds the table
 * list, and changing the table reloads the picker. The form reads CurrentTableTrl and
 * SelectedColumnName when it builds the script.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.SAP.Doe.ASE.ForeignKey
{
    public class AddForeignKeyReferencedTableControl : BaseUserControlWithTrl
    {
        #region Controls

        private System.ComponentModel.IContainer components;
        private TrlListComboBox comboReferencedTable;
        private System.Windows.Forms.Label label4;
        private TrlListComboBox comboReferencedTableOwner;
        private System.Windows.Forms.Label label5;
        private TrlListComboBox comboReferencedDatabase;
        private System.Windows.Forms.Label label6;
        private TableColumnTreeListPickerControl tableColumnTreeListPickerControl;
        #endregion

        public static readonly Sql LoginDBList = new Sql(typeof(AddForeignKeyReferencedTableControl), "ListDBList", "List DataBase for Login");
        public AddForeignKeyReferencedTableControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts the picker's table to the ASE TableTrl; this is null when the picker holds no
        /// table, and the cast throws if it holds another Trl type.
        /// </summary>
        public SAP.Trl.ASE.Table.TableTrl CurrentTableTrl
        {
            get
            {
                return (SAP.Trl.ASE.Table.TableTrl)tableColumnTreeListPickerControl.TableTrl;
            }
        }

        /// <summary>
        /// Joins the selected names with commas and no spaces: {"id","code"} gives "id,code", one
        /// name is returned unchanged, and none gives an empty string.
        /// </summary>
        public string SelectedColumnName
        {
            get
            {
                var names = tableColumnTreeListPickerControl.SelectedColumnNames;
                var column = string.Empty;
                for(var i=0; i< names.Length;i++)
                {
                    column += names[i];
                    if (i < names.Length - 1)
                    {
                        column += ",";
                    }
                }
                return column;
            }
        }


        /// <summary>
        /// Replaces the owner list with the users of the selected database; with no database
        /// selected it does nothing and the previous owner list stays.
        /// </summary>
        void PopulateOwnerComboBox()
        {
            DatabaseTrl databaseTrl = (DatabaseTrl)comboReferencedDatabase.EditValue;      
            if (databaseTrl != null)
            {
                UserListTrl userTrl = new UserListTrl(databaseTrl.Name, databaseTrl.Connection);
                comboReferencedTableOwner.Trl = userTrl;
            }
        }
        /// <summary>
        /// The database handler is detached first so that loading and selecting in the database
        /// combo does not rebuild the owner list mid-setup; it is reattached at the end, and on
        /// either early return it stays detached.
        /// </summary>
        public override ITrl Trl
        {
            set
            {
                comboReferencedDatabase.SelectedValueChanged -= new EventHandler(comboReferencedDatabase_SelectedValueChanged);

                base.Trl = value;

                if (value == null)
                {
                    return;
                }

                IConnection pConn = value.Connection;
                if (pConn == null)
                {
                    return;
                }

                DatabaseListTrl databaseTrl = new DatabaseListTrl(pConn);
                UserListTrl userTrl = new UserListTrl(base.Trl.Parser.Schema, pConn);
                // The first table list is for owner "dbo" in the connection's schema, or for the
                // current user when one is found. Later owner changes rebuild it.
                TableListTrl tableTrl = new TableListTrl(base.Trl.Parser.Schema, TableListTrl.SqlListWithoutPK, new object[] { "dbo" }, pConn);

                comboReferencedDatabase.Trl = databaseTrl;
                // Probes each listed database by querying its sysusers joined to master's
                // syslogins for the login name; the rows are discarded, and only a failure
                // matters.
                for (var i = 0; i < comboReferencedDatabase.Properties.Items.Count; i++)
                {
                    try {
            
                        FastTable database = new FastTable();
                        string dbName = comboReferencedDatabase.Properties.Items[i].ToString();
                        // Doubling single quotes lets the login name sit inside the quoted
                        // literal, so a'b becomes a''b.
                        string userName = (value.Connection.ConnectOptions.UserName ?? string.Empty).Replace("'", "''");
                        Trl.Connection.Adapter(string.Format("SELECT u.name FROM {0}.dbo.sysusers u, master.dbo.syslogins l WHERE l.suid = u.suid and l.name ='{1}'", 
                            dbName, userName)).Fill(database);
                    }
                    catch (Exception e) {
                        // Only a failure whose message contains "is not a valid user" removes the
                        // database, and any other failure keeps it. The i-- makes the loop revisit
                        // index i, which now holds the next item: removing item 2 of 5 moves the
                        // old item 3 into slot 2.
                        if (e.Message.IndexOf("is not a valid user") > 0)
                        {
                            comboReferencedDatabase.Properties.Items.BeginUpdate();
                            comboReferencedDatabase.Properties.Items.Remove(comboReferencedDatabase.Properties.Items[i]);
                            comboReferencedDatabase.Properties.Items.EndUpdate();
                            i--;
                        }
                    }
                }
                comboReferencedDatabase.SelectItemByName(base.Trl.Parser.Schema);
                
                comboReferencedTableOwner.Trl = userTrl;
                comboReferencedTableOwner.SelectItemByName("dbo");
                // If the current-user lookup returns any row, the first user replaces "dbo" both
                // as the selected owner and in the table list query.
                var users = new CurrentUserTrl(Trl.Parser.Schema, Trl.Connection);

                if (users.GetTrlCount() > 0)
                {
                    var user = (UserTrl)users.GetTrls()[0];
                    comboReferencedTableOwner.SelectItemByName(user.Name);
                    tableTrl = new TableListTrl(base.Trl.Parser.Schema, TableListTrl.SqlListWithoutPK, new object[] { user.Name }, pConn);
                }                
                // The picker takes whatever table the combo selects after loading and is passed it
                // even when that is null, unlike the table handler, which skips null.
                comboReferencedTable.TrlWithOwner = tableTrl;
                tableColumnTreeListPickerControl.TableTrl = (TableTrl)comboReferencedTable.EditValue;

                comboReferencedDatabase.SelectedValueChanged += new EventHandler(comboReferencedDatabase_SelectedValueChanged);

            }
        }

        private void comboReferencedDatabase_SelectedValueChanged(object sender, EventArgs e)
        {
            PopulateOwnerComboBox();
        }

        /// <summary>
        /// Runs only when both a database and an owner are selected; the new table list uses the
        /// database name as its schema and the owner name as the query parameter.
        /// </summary>
        private void comboReferencedTableOwner_SelectedValueChanged(object sender, EventArgs e)
        {
            DatabaseTrl databaseTrl = (DatabaseTrl)comboReferencedDatabase.EditValue;
            UserTrl userTrl = (UserTrl)comboReferencedTableOwner.EditValue;
            if (databaseTrl != null && userTrl != null)
            {
                string databasename = databaseTrl.Name;
                string ownername = userTrl.Name;
                TableListTrl tableTrl = new TableListTrl(databasename, TableListTrl.SqlListWithoutPK, new object[] { ownername }, Trl.Connection);
                comboReferencedTable.TrlWithOwner = tableTrl;
            }
        }

        /// <summary>
        /// A null selection is ignored, so the picker keeps showing the previous table's columns.
        /// </summary>
        private void comboReferencedTable_SelectedValueChanged(object sender, EventArgs e)
        {
            TableTrl tableTrl= (TableTrl)comboReferencedTable.EditValue;  
            if (tableTrl != null)
            {
                tableColumnTreeListPickerControl.TableTrl = tableTrl;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The three SelectedValueChanged handlers are attached here at construction, so the Trl
        /// setter's first removal of the database handler detaches this subscription.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            comboReferencedTable = new TrlListComboBox();
            label4 = new System.Windows.Forms.Label();
            comboReferencedTableOwner = new TrlListComboBox();
            label5 = new System.Windows.Forms.Label();
            comboReferencedDatabase = new TrlListComboBox();
            label6 = new System.Windows.Forms.Label();
            tableColumnTreeListPickerControl = new TableColumnTreeListPickerControl();
            ((System.ComponentModel.ISupportInitialize)(comboReferencedTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(comboReferencedTableOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(comboReferencedDatabase.Properties)).BeginInit();
            SuspendLayout();
            // 
            // comboReferencedTable
            // 
            comboReferencedTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            helpTopicProvider.SetHelpFile(comboReferencedTable, "");
            helpTopicProvider.SetHelpTopic(comboReferencedTable, "");
            comboReferencedTable.Location = new Point(138, 69);
            comboReferencedTable.Name = "comboReferencedTable";
            comboReferencedTable.Size = new Size(408, 20);
            comboReferencedTable.TabIndex = 17;
            comboReferencedTable.Trl = null;
            comboReferencedTable.SelectedValueChanged += new EventHandler(comboReferencedTable_SelectedValueChanged);
            // 
            // label4
            // 
            label4.AutoSize = true;
            helpTopicProvider.SetHelpFile(label4, "");
            helpTopicProvider.SetHelpTopic(label4, "");
            label4.Location = new Point(34, 72);
            label4.Name = "label4";
            label4.Size = new Size(96, 13);
            label4.TabIndex = 16;
            label4.Text = "Referenced Table:";
            // 
            // comboReferencedTableOwner
            // 
            comboReferencedTableOwner.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            helpTopicProvider.SetHelpFile(comboReferencedTableOwner, "");
            helpTopicProvider.SetHelpTopic(comboReferencedTableOwner, "");
            comboReferencedTableOwner.Location = new Point(138, 42);
            comboReferencedTableOwner.Name = "comboReferencedTableOwner";
            comboReferencedTableOwner.Size = new Size(408, 20);
            comboReferencedTableOwner.TabIndex = 15;
            comboReferencedTableOwner.Trl = null;
            comboReferencedTableOwner.SelectedValueChanged += new EventHandler(comboReferencedTableOwner_SelectedValueChanged);
            // 
            // label5
            // 
            label5.AutoSize = true;
            helpTopicProvider.SetHelpFile(label5, "");
            helpTopicProvider.SetHelpTopic(label5, "");
            label5.Location = new Point(60, 45);
            label5.Name = "label5";
            label5.Size = new Size(72, 13);
            label5.TabIndex = 14;
            label5.Text = "Table Owner:";
            // 
            // comboReferencedDatabase
            // 
            comboReferencedDatabase.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            helpTopicProvider.SetHelpFile(comboReferencedDatabase, "");
            helpTopicProvider.SetHelpTopic(comboReferencedDatabase, "");
            comboReferencedDatabase.Location = new Point(138, 15);
            comboReferencedDatabase.Name = "comboReferencedDatabase";
            comboReferencedDatabase.Size = new Size(408, 20);
            comboReferencedDatabase.TabIndex = 13;
            comboReferencedDatabase.Trl = null;
            comboReferencedDatabase.SelectedValueChanged += new EventHandler(comboReferencedDatabase_SelectedValueChanged);
            // 
            // label6
            // 
            label6.AutoSize = true;
            helpTopicProvider.SetHelpFile(label6, "");
            helpTopicProvider.SetHelpTopic(label6, "");
            label6.Location = new Point(14, 18);
            label6.Name = "label6";
            label6.Size = new Size(116, 13);
            label6.TabIndex = 12;
            label6.Text = "Referenced Database:";
            // 
            // tableColumnTreeListPickerControl
            // 
            tableColumnTreeListPickerControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            helpTopicProvider.SetHelpFile(tableColumnTreeListPickerControl, "");
            helpTopicProvider.SetHelpTopic(tableColumnTreeListPickerControl, "");
            tableColumnTreeListPickerControl.Location = new Point(3, 101);
            tableColumnTreeListPickerControl.Name = "tableColumnTreeListPickerControl";
            tableColumnTreeListPickerControl.RightLimitNum = -1;
            tableColumnTreeListPickerControl.Size = new Size(543, 256);
            tableColumnTreeListPickerControl.SpecialForCatalogStoreTable = false;
            tableColumnTreeListPickerControl.TabIndex = 18;
            tableColumnTreeListPickerControl.TableTrl = null;
            // 
            // AddForeignKeyReferencedTableControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableColumnTreeListPickerControl);
            Controls.Add(comboReferencedTable);
            Controls.Add(label4);
            Controls.Add(comboReferencedTableOwner);
            Controls.Add(label5);
            Controls.Add(comboReferencedDatabase);
            Controls.Add(label6);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "AddForeignKeyReferencedTableControl";
            Size = new Size(549, 360);
            ((System.ComponentModel.ISupportInitialize)(comboReferencedTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(comboReferencedTableOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(comboReferencedDatabase.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
