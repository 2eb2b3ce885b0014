/*
 * Hosts a panel for a DDL-file "connection": a read-only provider type, a masked version field and
 * a list of script files. The add and remove buttons and the edit events all re-check the file
 * list and raise ConnectionChanged. When Connection is read, the current inputs are copied into
 * the mediator's ExtraParameters. The mediator must be assigned before that read. IsValid combines
 * the version's not-blank rule with a check that at least one file is listed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using Quest.Toad.Properties;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Controls;

namespace Quest.Toad {
    public partial class SingleDDLConnectionControl : BaseUserControl {
        private IConnectMediator connection;        

        /// <summary>
        /// Outside design mode, every read pushes the current UI state into the mediator first, so
        /// callers always get up-to-date parameters.
        /// </summary>
        public IConnectMediator Connection {
            get {
                if (!Global.InDesignMode) {
                    UpdateConnectionInfo();
                }
                return connection;
            }
            set {
                connection=value;                
            }
        }

        public string Version
        {
            get
            {
                return this.teVersion.Text;
            }
            set
            {
                // teVersion is null until InitializeComponent has run, so a set that early is
                // ignored.
                if (this.teVersion != null )
                {
                    this.teVersion.Text = value;
                }
            }
        }


        /// <summary>
        /// The connection field must be non-null here, or this throws a NullReferenceException.
        /// </summary>
        private void UpdateConnectionInfo() {
            connection.ExtraParameters["isDDL"] = "Yes";
            connection.ExtraParameters["DDLVersion"] = teVersion.Text;
            connection.ExtraParameters["DDLProvider"] = cbProviderType.SelectedItem.ToString();
            connection.ExtraParameters["DDLFiles"] = ExtractFileList();
        }

        /// <summary>
        /// Every entry gets a trailing semicolon: files a.sql and b.ddl give "a.sql;b.ddl;", and an
        /// empty list gives "".
        /// </summary>
        private string ExtractFileList() {
            StringBuilder files = new StringBuilder();
            foreach (string s in lbDDLFiles.Items){
                files.Append(s + ";");
            }
            return files.ToString();
        }


        public SingleDDLConnectionControl() {
            InitializeComponent();
            // Runs after InitializeComponent so its tooltip image settings replace the designer's
            // ImageIndex of 1.
            MyInitializeComponents();
            this.Load += SingleDDLConnectionControl_Load;
        }

        void SingleDDLConnectionControl_Load(object sender, EventArgs e)
        {
            // Validating on load shows the red border right away when the list starts empty.
            ValidateDDLFilesLisbox();
        }
        
        private void MyInitializeComponents() {
            toolTip.ImageList = Global.ImageList;
            toolTip.ImageIndex = 330;
        }

        public event EventHandler ConnectionChanged;

        private void InvokeConnectionChanged() {
            if (ConnectionChanged != null) {
                ConnectionChanged(this, new EventArgs());
            }
        }        

        private void btnAddFile_Click(object sender, EventArgs e) {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "DB2 Script Files (*.db2;*.sql;*.ddl)|*.db2;*.sql;*.ddl|All Files (*.*)|*.*";
            dialog.Multiselect = true;
            dialog.RestoreDirectory = true;

            if (dialog.ShowDialog() == DialogResult.OK) {
                foreach(string f in dialog.FileNames){
                    // Duplicates are matched by exact path string, so the same file chosen again
                    // is not listed twice.
                    if (!lbDDLFiles.Items.Contains(f)){
                        lbDDLFiles.Items.Add(f);
                    }
                }
                ValidateDDLFilesLisbox();
                InvokeConnectionChanged();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e) {
            if (lbDDLFiles.SelectedItem != null){
                // The selection is copied first so that removing items does not change the
                // collection being enumerated.
                List<object> selected = new List<object>();
                foreach (object item in lbDDLFiles.SelectedItems) {
                    selected.Add(item);
                }
                foreach (object item in selected) {
                    lbDDLFiles.Items.Remove(item);
                }
                ValidateDDLFilesLisbox();
                InvokeConnectionChanged();
            }
        }

        public bool IsValid()
        {
            // The provider is in Manual mode, so Validate() is where the teVersion not-blank rule
            // actually runs.
            bool isValid = validationProvider.Validate()
                            && lbDDLFiles.Items.Count>0;
            return isValid;            
        }

        private void teDatabaseName_EditValueChanged(object sender, EventArgs e) {
            InvokeConnectionChanged();
        }

        private void teVersion_EditValueChanged(object sender, EventArgs e) {
            InvokeConnectionChanged();
        }

        private void lbDDLFiles_Validating(object sender, CancelEventArgs e) {
            ValidateDDLFilesLisbox();
        }

        private void ValidateDDLFilesLisbox() {
            if (lbDDLFiles.Items.Count == 0) {
                lbDDLFiles.ShowToolTips = true;
                lbDDLFiles.Appearance.BorderColor = Color.Red;
                lbDDLFiles.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;                
            } else {
                lbDDLFiles.ShowToolTips = false;
                // Restores the list's look by borrowing the version field's border colour.
                lbDDLFiles.Appearance.BorderColor = teVersion.Properties.Appearance.BorderColor;
                lbDDLFiles.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            }
        }

    }
}
