/*
 * Edits the settings of an ODBC connection held in an OdbcConnectMediator. A general tab holds the
 * data source or driver, user, password, database, schema and an extra-options grid, and an
 * advanced tab holds column defaults, block cursor size, isolation level and flags. RefreshUI
 * copies mediator values into the controls with most change handlers detached, then reattaches
 * them. After that, most edits write straight into the stored mediator and raise OnChange, while
 * SaveChanges copies the whole form into whatever mediator it is given. The browse buttons clone
 * the mediator, apply SaveChanges to the clone and open a short-lived connection to fill their
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Quest.Toad.Controls;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Processing;
using Quest.Toad.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc
{
    /// <summary>
    /// Connection panel for ODBC sources. Derived panels customise it through the protected virtual
    /// members and the helpers that add rows or keep-alive controls. Every handler assumes
    /// RefreshUI has already stored an OdbcConnectMediator in connectMediator.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class OdbcConnectionControl : BaseConnectionPropertiesPanel
    {
        #region Constructors

        /// <summary>
        /// InitForPostgress runs right after the designer controls exist. Because it is virtual and
        /// called from this constructor, an override in a derived class runs before that class's
        /// own constructor body.
        /// </summary>
        public OdbcConnectionControl()
        {
            InitializeComponent();
            InitForPostgress();
        }
        #endregion Constructors

        #region Overrides


        /// <summary>
        /// The display style is stored before refreshing because RefreshUI reads it to decide
        /// whether to show the stored password and where to put focus.
        /// </summary>
        public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            this._displayStyle = displayStyle;
            RefreshUI(connectOptions);
        }

        #endregion

        #region Variables

        /// <summary>
        /// Mediator being edited, set by RefreshUI. The handlers write into it directly, so it
        /// changes as the user types, not only on SaveChanges.
        /// </summary>
        OdbcConnectMediator connectMediator;

        /// <summary>
        /// The five isolation captions double as combo items and as the return values of
        /// SetIsolationLevelFromMediator. The order they are added in RefreshIsolationLevelUI must
        /// match the index switch in cmbIsolationLevel_SelectedIndexChanged.
        /// </summary>
        readonly string strDefault = Global.GetString("<default>");
        readonly string strReadCommited = Global.GetString("Read commited");
        readonly string strReadUncommited = Global.GetString("Read uncommited");
        readonly string strRepeatableRead = Global.GetString("Repeatable read");
        readonly string strSerializable = Global.GetString("Serializable");

        /// <summary>
        /// True once the password box has been edited, or when a stored password exists but was
        /// blanked in the UI. SaveChanges writes the password only when this is set.
        /// </summary>
        bool passwordModified;

        #endregion


        #region Event Overrides


        /// <summary>
        /// Populates the UI with the specified connection options.
        /// </summary>
        /// <param name="connectOptions">The ConnectMediator information to use to populate the UI</param>
        public override void RefreshUI(ConnectMediator connectOptions)
        {
            // The "as" cast yields null for any other mediator type, and the later member accesses
            // need a non-null OdbcConnectMediator.
            connectMediator = connectOptions as OdbcConnectMediator;

            // reset event handlers and populate the ui with new info
            editCtrlUser.EditValueChanged -= editCtrlLogin_EditValueChanged;
            // Handlers are detached so that filling the controls below does not write half-loaded
            // values back into the mediator or raise OnChange. ceDataSource and the second schema
            // box keep their handlers throughout.
            editCtrlPassword.EditValueChanged -= editCtrlPassword_EditValueChanged;
            cbxSchema.EditValueChanged -= cbxSchema_EditValueChanged;
            cmbColDataType.EditValueChanged -= updateAdvancedItems;
            edColLength.EditValueChanged -= updateAdvancedItems;
            blockCursorSpinEdit.EditValueChanged -= updateAdvancedItems;
            ceShowSystemObjects.CheckedChanged -= updateAdvancedItems;
            ceStripComments.CheckedChanged -= updateAdvancedItems;
            ceExtraResultInfo.CheckedChanged -= updateAdvancedItems;
            ceDisableMultithreading.CheckedChanged -= updateAdvancedItems;
            cmbIsolationLevel.SelectedIndexChanged -= cmbIsolationLevel_SelectedIndexChanged;

            RefreshIsolationLevelUI();

            // The stored source is read before the checkbox is set, because its change handler
            // selects a list entry and writes it back to the mediator.
            bool usesDataSourceName = connectMediator.UsesDataSourceName;
            string storedDataSourceName = connectMediator.DataSourceName;
            string storedDriver = connectMediator.Driver;

            // general connection information
            ceDataSource.Checked = usesDataSourceName;
            // The two inverted assignments below mirror the inversions in SaveChanges. A checked
            // box means the mediator flag is false, so the round trip preserves the value.
            ceStripComments.Checked = connectMediator.StripComments;
            ceExtraResultInfo.Checked = !connectMediator.ReturnExtraResultSetInfo;
            ceDisableMultithreading.Checked = !connectMediator.IsMultithreadingEnabled;

            // Reloads the list so it matches the checkbox state just set. The index lookup below
            // therefore searches DSN names or driver names as appropriate.
            cmbDataSources_Properties_QueryPopUp(this, new System.ComponentModel.CancelEventArgs(false));

            // FindDataSourceIndex returns 0 when nothing matches, so a stored name that is no
            // longer installed selects the first entry of the sorted list.
            if (usesDataSourceName)
                cmbDataSources.SelectedIndex = FindDataSourceIndex(storedDataSourceName);
            else
                cmbDataSources.SelectedIndex = FindDataSourceIndex(storedDriver);
            
            editCtrlUser.Text = connectMediator.UserName;

            // format password according to if its expected to be saved or not
            passwordModified = false;
            // The password is shown when it is meant to be saved or when an existing connection is
            // being edited. Otherwise the box stays blank, and a non-empty stored password marks
            // it modified, so the next SaveChanges writes the box text over it.
            if (connectMediator.SavePassword ||
                _displayStyle == ConnectionFormStyle.Edit)
                editCtrlPassword.Text = connectMediator.Password;
            else
            {
                editCtrlPassword.Text = string.Empty;
                if ((connectMediator.Password != null) && (connectMediator.Password.Length > 0))
                    passwordModified = true;
            }

            // An empty database is shown as the default caption. MediatorDatabase reverses this
            // when values are written back.
            cbxSchema.Text = connectMediator.Database;
            if (string.IsNullOrEmpty(cbxSchema.Text))
                cbxSchema.Text = ConnectMediator.DatabaseDefault;
            pstgcbxSchema.Text = connectMediator.Schema;

            // Buttons[1] and Buttons[2] are the second and third of the three buttons added in
            // InitializeComponent. A subclass can hide them through the virtual checks.
            cmbDataSources.Properties.Buttons[1].Visible = this.ShowODBCDataSourceAdminButton();
            cmbDataSources.Properties.Buttons[2].Visible = this.ShowQuickConnectButton();
            // advanced settings
            cmbColDataType.Text = connectMediator.DefaultColumnDataType;
            // Numbers are shown as text. SaveChanges parses them back: the column length with
            // TryParse, the cursor size with UInt16.Parse.
            edColLength.Text = connectMediator.DefaultColumnLength.ToString();

            blockCursorSpinEdit.Text = connectMediator.DefaultBlockCursorSize.ToString();

            ceShowSystemObjects.Checked = connectMediator.IncludeSystemTables;

            cmbIsolationLevel.Text = SetIsolationLevelFromMediator(connectMediator.IsolationLevel);

            // The isolation handler is reattached only after its text is set, so loading the value
            // does not rewrite IsolationLevel.
            cmbIsolationLevel.SelectedIndexChanged += cmbIsolationLevel_SelectedIndexChanged;

            // reset events for control changes to update parentform buttons
            editCtrlUser.EditValueChanged += editCtrlLogin_EditValueChanged;
            editCtrlPassword.EditValueChanged += editCtrlPassword_EditValueChanged;
            cbxSchema.EditValueChanged += cbxSchema_EditValueChanged;
            cmbColDataType.EditValueChanged += updateAdvancedItems;
            edColLength.EditValueChanged += updateAdvancedItems;
            blockCursorSpinEdit.EditValueChanged += updateAdvancedItems;
            ceShowSystemObjects.CheckedChanged += updateAdvancedItems;
            ceStripComments.CheckedChanged += updateAdvancedItems;
            ceExtraResultInfo.CheckedChanged += updateAdvancedItems;
            ceDisableMultithreading.CheckedChanged += updateAdvancedItems;

            // Called directly so the mediator's driver/DSN fields, base options and property grid
            // are synced to the chosen entry and OnChange fires even when the selection did not
            // change.
            cmbDataSources_EditValueChanged(null, new EventArgs());

            // In the change-password style, focus starts in the password box.
            if (this._displayStyle == ConnectionFormStyle.ChangePassword)
                ActiveControl = editCtrlPassword;
        }

        /// <summary>
        /// Rebuilds the items rather than appending, so repeated refreshes do not duplicate them.
        /// Index 0 is always the default entry.
        /// </summary>
        void RefreshIsolationLevelUI()
        {
            cmbIsolationLevel.Properties.Items.Clear();
            cmbIsolationLevel.Properties.Items.Add(strDefault);
            cmbIsolationLevel.Properties.Items.Add(strReadCommited);
            cmbIsolationLevel.Properties.Items.Add(strReadUncommited);
            cmbIsolationLevel.Properties.Items.Add(strRepeatableRead);
            cmbIsolationLevel.Properties.Items.Add(strSerializable);
        }

        /// <summary>
        /// Maps the numeric ODBC isolation option to its caption. Zero and any value not listed
        /// fall back to the default caption, matching the 0 that index 0 stores.
        /// </summary>
        string SetIsolationLevelFromMediator(uint IsolationLevel)
        {
            switch ((OdbcAPI.TXN_ISOLATION_OPTION)IsolationLevel)
            {
                case OdbcAPI.TXN_ISOLATION_OPTION.SQL_TXN_READ_COMMITTED:
                    return strReadCommited;
                case OdbcAPI.TXN_ISOLATION_OPTION.SQL_TXN_READ_UNCOMMITTED:
                    return strReadUncommited;
                case OdbcAPI.TXN_ISOLATION_OPTION.SQL_TXN_REPEATABLE_READ:
                    return strRepeatableRead;
                case OdbcAPI.TXN_ISOLATION_OPTION.SQL_TXN_SERIALIZABLE:
                    return strSerializable;
                default:
                    return strDefault;
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive string equality over the current items. A match
        /// at the first entry and no match both return 0.
        /// </summary>
        int FindDataSourceIndex(string dataSourceName)
        {
            int index = 0;
            foreach (string ds in cmbDataSources.Properties.Items)
            {
                if (ds.Equals(dataSourceName))
                    return index;
                index++;
            }

            return 0;
        }


        public override void SaveChanges(ConnectMediator connectOptions)
        {
            // Direct cast: a mediator of another type throws here rather than being skipped.
            OdbcConnectMediator mediator = (OdbcConnectMediator)connectOptions;

            // Only the field matching the checkbox is written. The other keeps whatever the
            // mediator already held, unlike the EditValueChanged handler, which blanks it.
            if (ceDataSource.Checked)
                mediator.DataSourceName = cmbDataSources.Text.Trim();
            else
                mediator.Driver = cmbDataSources.Text.Trim();

            mediator.UserName = editCtrlUser.Text.Trim();
            mediator.UsesDataSourceName = ceDataSource.Checked;
            mediator.StripComments = ceStripComments.Checked;
            mediator.ReturnExtraResultSetInfo = !ceExtraResultInfo.Checked;
            mediator.DefaultColumnDataType = cmbColDataType.Text;
            int colLength;
            // An empty or non-numeric length leaves the mediator's previous DefaultColumnLength in
            // place.
            if (!string.IsNullOrEmpty(edColLength.Text) && Int32.TryParse(edColLength.Text, out colLength))
                mediator.DefaultColumnLength = colLength;
            // The spin edit is limited to 1..64000 in InitializeComponent, which fits UInt16. The
            // parse still throws if the text is not a plain number.
            mediator.DefaultBlockCursorSize = UInt16.Parse(blockCursorSpinEdit.Text);
            mediator.IncludeSystemTables = ceShowSystemObjects.Checked;
            mediator.IsMultithreadingEnabled = !ceDisableMultithreading.Checked;

            // For the one sub-provider type checked here the password is wrapped in braces, so
            // "abc" is stored as "{abc}". The same rule is applied in
            // editCtrlPassword_EditValueChanged.
            if (passwordModified)
            {
                if ((mediator.SubProviderType != null) && (mediator.SubProviderType.Equals("PostgreSQL")))
                {
                    mediator.Password = string.Format("{{{0}}}", editCtrlPassword.Text);
                }
                else
                {
                    mediator.Password = editCtrlPassword.Text;
                }
            }

            mediator.Schema = pstgcbxSchema.Text;
            // The default caption becomes an empty string, so the mediator never stores the
            // caption itself.
            mediator.Database = MediatorDatabase(cbxSchema.Text.Trim());
        }
        #endregion


        #region Control Event Handlers

        /// <summary>
        /// The second button opens the system ODBC administrator, and the third creates a DSN from
        /// a chosen .mdb or .xls file and selects it.
        /// </summary>
        private void cmbDataSources_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button == cmbDataSources.Properties.Buttons[1])
            {
                // launch the admin tool for odbcad32.exe
                string odbcadminpath = System.IO.Path.Combine(Environment.SystemDirectory, "odbcad32.exe");
                // The path is built from the system directory, the same one
                // ShowODBCDataSourceAdminButton checks before showing this button.
                System.Diagnostics.Process.Start(odbcadminpath);
            }
            else if (e.Button.Equals(cmbDataSources.Properties.Buttons[2]))
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "Microsoft Access (*.mdb)|*.mdb|Microsoft Excel (*.xls)|*.xls";
                if (dlg.ShowDialog().Equals(DialogResult.OK))
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(dlg.FileName);
                    // The DSN name is the file name up to its first dot, so "sales.q1.xls" gives
                    // "sales".
                    string datasourcename = fileInfo.Name.Substring(0, fileInfo.Name.IndexOf('.'));
                    string extendedOptions = "ExtendedAnsiSQL=1;READONLY=FALSE;DBQ={0};DSN={1}";
                    string driver = string.Empty;
                    // The driver is picked by extension with a case-insensitive compare. Only the
                    // two filter extensions set a driver; any other leaves it empty.
                    if (fileInfo.Extension.ToLower().Equals(".xls"))
                        driver = OdbcDriverManager.GetBestDriverInstalled("Excel Driver", ".xls");
                    else if (fileInfo.Extension.ToLower().Equals(".mdb"))
                        driver = OdbcDriverManager.GetBestDriverInstalled("Access Driver", ".mdb");

                    // A free name is needed because ODBC_ADD_DSN adds a new source.
                    if (!OdbcDriverManager.DoesDsnExist(datasourcename))
                        OdbcDriverManager.CreateDataSource(driver,
                            string.Format(extendedOptions, fileInfo.FullName, datasourcename),
                            OdbcAPI.CONFIG_DATA_SOURCE_REQUEST_FLAGS.ODBC_ADD_DSN);
                    else
                    {
                        // On a clash, numeric suffixes are tried from 1 upward. If "sales" and
                        // "sales1" exist, the loop stops at 2 and creates "sales2".
                        int count = 0;
                        do
                            count++;
                        while (OdbcDriverManager.DoesDsnExist(datasourcename + count.ToString()));
                        datasourcename = datasourcename + count.ToString();
                        OdbcDriverManager.CreateDataSource(driver,
                            string.Format(extendedOptions, fileInfo.FullName, datasourcename),
                            OdbcAPI.CONFIG_DATA_SOURCE_REQUEST_FLAGS.ODBC_ADD_DSN);
                    }

                    // Reloads the list so the new DSN is present, then selects it, which fires
                    // EditValueChanged and updates the mediator.
                    cmbDataSources_Properties_QueryPopUp(sender, null);
                    int datasourceindex = FindDataSourceIndex(datasourcename);
                    cmbDataSources.SelectedIndex = datasourceindex;
                }
            }
        }

        /// <summary>
        /// Runs on every selection change, including the one caused by toggling the checkbox and
        /// the direct call at the end of RefreshUI.
        /// </summary>
        private void cmbDataSources_EditValueChanged(object sender, EventArgs e)
        {
            // Schemas fetched earlier belong to the previous source, so the cached list is
            // dropped.
            cbxSchema.Properties.Items.Clear();

            // Exactly one of Driver and DataSourceName is filled and the other is blanked, so the
            // mediator never carries both.
            connectMediator.UsesDataSourceName = ceDataSource.Checked;
            if (ceDataSource.Checked)
            {
                connectMediator.Driver = "";
                connectMediator.DataSourceName = cmbDataSources.Text.Trim();
            }
            else
            {
                connectMediator.DataSourceName = "";
                connectMediator.Driver = cmbDataSources.Text.Trim();
            }
            // CreateBaseOptions runs after the driver/DSN is set, so the ExtraOptions shown in the
            // grid below follow the new choice.
            connectMediator.CreateBaseOptions();

            string mediatorDB = cmbDataSources.SelectedItem as string;

            // SelectedItem is null when nothing in the list is selected. In that case the grid
            // keeps its old object, but OnChange still fires.
            if (mediatorDB !=null )
            {
                if (connectMediator.ExtraOptions != null)
                {
                    livePropertyGridConnectionDetails.SelectedObject = connectMediator.ExtraOptions;
                }
                livePropertyGridConnectionDetails.ToolbarVisible = false;

                connectMediator.SqlDatabase = false;
            }

            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        /// <summary>
        /// Updates the mediator on every keystroke. The trim matches what SaveChanges stores.
        /// </summary>
        private void editCtrlLogin_EditValueChanged(object sender, EventArgs e)
        {
            connectMediator.UserName = editCtrlUser.Text.Trim();
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        private void editCtrlPassword_EditValueChanged(object sender, EventArgs e)
        {
            // Uses the same brace-wrapping rule as SaveChanges, so the live mediator and a saved
            // copy hold the same form of the password.
            if ((connectMediator.SubProviderType != null) && (connectMediator.SubProviderType.Equals("PostgreSQL")))
            {
                connectMediator.Password = string.Format("{{{0}}}", editCtrlPassword.Text);
            }
            else
            {
                connectMediator.Password = editCtrlPassword.Text;
            }
            passwordModified = true;
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        /// <summary>
        /// Also serves as the list loader called from RefreshUI, the DSN button and
        /// DataSourceCheckboxChanged. Each call clears the items first, so the list is never
        /// duplicated.
        /// </summary>
        private void cmbDataSources_Properties_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            cmbDataSources.Properties.Items.Clear();
            cmbDataSources.Properties.Items.AddRange(GetDataSourcesList(ceDataSource.Checked));
        }

        /// <summary>
        /// Only the ellipsis button connects, and only after the user confirms. The connection is
        /// made from a copy of the mediator, so the edited mediator is not touched by the browse.
        /// </summary>
        private void cbxSchema_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                DialogResult result =
                    ConfirmationForm.Show(Confirmations.NoShowAgain, ConfirmationButtons.YesNo, Global.GetString("Toad"), Global.GetString("Browsing the available schemas requires making a connection.  Would you like to continue?"));
                if (result != DialogResult.Yes)
                    return;

                using (new Busy())
                {
                    // SaveChanges is applied to the copy so the connection uses the values
                    // currently on screen, including any not yet pushed by a change handler.
                    OdbcConnectMediator mediator = (OdbcConnectMediator)OdbcConnectMediator.CreateInstance(connectMediator);
                    // this will just cycle through all the changes to get an updated mediator
                    SaveChanges(mediator);
                    // don't use notification to generate a new connection since this will take the focus away from this dialog
                    mediator.Notification = false;

                    using (Connection odbcConnection = Provider.Connect(mediator))
                    {
                        ITrlList trlList = (ITrlList)odbcConnection.SchemaTrl;
                        TrlCollection trlSchemaCollection = trlList.GetTrls();

                        // The old list is cleared only when the source returned schemas, so an
                        // empty result keeps whatever was listed before.
                        if (trlSchemaCollection.Count > 0)
                            cbxSchema.Properties.Items.Clear();
                        foreach (ITrl trlSchema in trlSchemaCollection)
                            cbxSchema.Properties.Items.Add(trlSchema.Name);
                    }
                }

                if (cbxSchema.Properties.Items.Count > 0)
                    cbxSchema.ShowPopup();
            }
        }


        /// <summary>
        /// Does the same as cbxSchema_ButtonClick but fills the second schema box.
        /// </summary>
        private void pstgSchema_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                DialogResult result =
                    ConfirmationForm.Show(Confirmations.NoShowAgain, ConfirmationButtons.YesNo, Global.GetString("Toad"), Global.GetString("Browsing the available schemas requires making a connection.  Would you like to continue?"));
                if (result != DialogResult.Yes)
                    return;

                using (new Busy())
                {
                    OdbcConnectMediator mediator = (OdbcConnectMediator)OdbcConnectMediator.CreateInstance(connectMediator);
                    // this will just cycle through all the changes to get an updated mediator
                    SaveChanges(mediator);
                    // don't use notification to generate a new connection since this will take the focus away from this dialog
                    mediator.Notification = false;

                    using (Connection odbcConnection = Provider.Connect(mediator))
                    {
                        ITrlList trlList = (ITrlList)odbcConnection.SchemaTrl;
                        TrlCollection trlSchemaCollection = trlList.GetTrls();

                        if (trlSchemaCollection.Count > 0)
                            pstgcbxSchema.Properties.Items.Clear();
                        foreach (ITrl trlSchema in trlSchemaCollection)
                            pstgcbxSchema.Properties.Items.Add(trlSchema.Name);
                    }
                }

                if (pstgcbxSchema.Properties.Items.Count > 0)
                    pstgcbxSchema.ShowPopup();
            }
        }

        /// <summary>
        /// Turns the default caption into an empty string using Global.CompareStrings, and returns
        /// any other text unchanged. RefreshUI maps an empty database back to the caption.
        /// </summary>
        internal static string MediatorDatabase(string schema)
        {
            if (Global.CompareStrings(schema, ConnectMediator.DatabaseDefault))
                return string.Empty;
            return schema;
        }

        /// <summary>
        /// Wired to both schema combos, so editing either one writes both Database and Schema into
        /// the mediator.
        /// </summary>
        private void cbxSchema_EditValueChanged(object sender, EventArgs e)
        {
            connectMediator.Database = MediatorDatabase(cbxSchema.Text.Trim());
            connectMediator.Schema = pstgcbxSchema.Text.Trim();
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        /// <summary>
        /// Not detached in RefreshUI, so setting the checkbox there also runs
        /// DataSourceCheckboxChanged.
        /// </summary>
        private void ceDataSource_CheckedChanged(object sender, EventArgs e)
        {
            DataSourceCheckboxChanged(ceDataSource.Checked);
        }

        /// <summary>
        /// Connects only while the data type list is empty. Once filled, later clicks just show the
        /// popup.
        /// </summary>
        void comboBoxEdit1_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // check if the combo box has no elements and we clicked the ellipsis
            if (cmbColDataType.Properties.Items.Count < 1)
            {
                // if so warn the user before we get a connection to browse the datatypes
                DialogResult result =
                    ConfirmationForm.Show(Confirmations.NoShowAgain, ConfirmationButtons.YesNo, Global.GetString("Toad"), Global.GetString("Browsing the available data types requires making a connection.  Would you like to continue?"));
                if (result != DialogResult.Yes)
                    return;

                using (new Busy())
                {
                    OdbcConnectMediator mediator = (OdbcConnectMediator)OdbcConnectMediator.CreateInstance(connectMediator);
                    // this will just cycle through all the changes to get an updated mediator
                    SaveChanges(mediator);
                    // don't use notification to generate a new connection since this will take the focus away from this dialog
                    mediator.Notification = false;

                    // clear the items in datatypes
                    cmbColDataType.Properties.Items.Clear();
                    // create a connection
                    using (Connection odbcConnection = Provider.Connect(mediator))
                    {
                        // populate datatype items
                        TrlScheme scheme = odbcConnection.Scheme;
                        // The data type list is looked up by appending "DATATYPES" to the type TRL
                        // location. A null result leaves the list empty and no popup is shown.
                        ITrlList columnsTrl = (ITrlList)scheme.ImplementTrl(odbcConnection.TypeTrl.Location + "DATATYPES", odbcConnection);
                        if (columnsTrl != null)
                        {
                            TrlCollection columns = columnsTrl.GetTrls();
                            if (columns.Count > 0)
                                cmbColDataType.Properties.Items.Clear();

                            foreach (ITrl columnTrl in columns)
                            {
                                // Skips entries the list already contains, so repeats returned by
                                // the source appear only once.
                                if (!cmbColDataType.Properties.Items.Contains(columnTrl))
                                    cmbColDataType.Properties.Items.Add(columnTrl);
                            }
                        }
                    }
                }
            }

            // show the list if we have one
            if (cmbColDataType.Properties.Items.Count > 0)
                cmbColDataType.ShowPopup();
        }

        /// <summary>
        /// Used by every advanced-tab control. It only raises OnChange and does not copy values;
        /// SaveChanges reads them later.
        /// </summary>
        private void updateAdvancedItems(object sender, EventArgs e)
        {
            OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        #endregion

        /// <summary>
        /// Index 1 to 4 follow the order of RefreshIsolationLevelUI (Sorted is false, so the order
        /// holds). Index 0 or no selection stores 0, which SetIsolationLevelFromMediator shows as
        /// the default.
        /// </summary>
        private void cmbIsolationLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cmbIsolationLevel.SelectedIndex)
            {
                case 1:
                    connectMediator.IsolationLevel = (uint)OdbcAPI.TXN_ISOLATION_OPTION.SQL_TXN_READ_COMMITTED;
                    break;
                case 2:
                    connectMediator.IsolationLevel = (uint)OdbcAPI.TXN_ISOLATION_OPTION.SQL_TXN_READ_UNCOMMITTED;
                    break;
                case 3:
                    connectMediator.IsolationLevel = (uint)OdbcAPI.TXN_ISOLATION_OPTION.SQL_TXN_REPEATABLE_READ;
                    break;
                case 4:
                    connectMediator.IsolationLevel = (uint)OdbcAPI.TXN_ISOLATION_OPTION.SQL_TXN_SERIALIZABLE;
                    break;
                default:
                    connectMediator.IsolationLevel = 0;
                    break;
            }
        }

        /// <summary>
        /// Forwards grid edits to the virtual hook, which does nothing here.
        /// </summary>
        private void livePropertyGridConnectionDetails_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            LivePropertyGridValueChanged(e);
        }

        #region Protected METHODS

        /// <summary>
        /// Defines the list of datasources to display in the provider UI according to if the UsesDSName checkbox is on.  If on
        /// then this will be a list of datasource names.  If unchecked, then the list will be for driver names.
        /// </summary>
        /// <returns></returns>
        protected virtual List<string> GetDataSourcesList(bool useDSName)
        {
            // The null argument is passed as is to both OdbcDriverManager list calls.
            if (useDSName)
                return OdbcDriverManager.GetUserDsnList(null);
            else
                return OdbcDriverManager.GetDriverList(null);
        }

        /// <summary>
        /// virtual method to determine if we want the DataSourceAdmin button to be visible on the provider.
        /// </summary>
        /// <returns>True if we want it visible, False if we don't.</returns>
        protected virtual bool ShowODBCDataSourceAdminButton()
        {
            // The admin button is shown only when the administrator executable exists in the
            // system directory.
            return System.IO.File.Exists(System.IO.Path.Combine(Environment.SystemDirectory, "odbcad32.exe"));
        }

        /// <summary>
        /// virtual method to determine if we want the QuickConnectButton to be visible on the provider.
        /// </summary>
        /// <returns>True if we want it visible, False if we don't.</returns>
        protected virtual bool ShowQuickConnectButton()
        {
            // The quick connect button is shown unless a subclass overrides this.
            return true;
        }

        /// <summary>
        /// Add labels and edit controls on top of the existing controls
        /// </summary>
        private void AddControlsOnTop(Control labelControl, Control editControl)
        {
            // One row height is the vertical gap between the user and password boxes.
            int diffTop = editCtrlPassword.Top - editCtrlUser.Top;

            // shift all general tab page controls below the user and the password field
            List<Control> listControlsToShift = new List<Control> { generalTabPage, lblLogin, editCtrlUser, lblPassword, editCtrlPassword, lblDatabase, cbxSchema, pstgSchema, pstgcbxSchema, livePropertyGridConnectionDetails };
            // New controls are positioned from the user row before this shift runs. Each call
            // therefore fills the vacated slot, and later calls insert their row below earlier
            // ones, just above the login row.
            foreach (Control c in listControlsToShift)
                c.Top += diffTop;

            // add label and edit control on generalTabPage
            generalTabPage.Controls.Add(labelControl);
            generalTabPage.Controls.Add(editControl);

        }

        /// <summary>
        /// Dynamically add a new TextEdit control and its label into the UI.
        /// These controls will be added to the GeneralTab 
        /// </summary>
        /// <param name="labelName">Label name</param>
        /// <param name="labelText">Label display text</param>
        /// <param name="editName">Edit name</param>
        /// <param name="editText">Edit text</param>
        /// <returns>TextEdit control</returns>
        protected Control AddTextEditControls(string labelName, string labelText, string editName, string editText, EventHandler textChanged)
        {
            // Location and size are copied from the login label and user box before
            // AddControlsOnTop moves them, so the new row takes their old place.
            Label label = new Label() { Name = labelName, Text = labelText, AutoSize = true, Location = new Point(lblLogin.Left, lblLogin.Top) };
            TextEdit editControl = new TextEdit()
            {
                ToolTipController = toolTip,
                Name = editName,
                Text = editText,
                Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right),
                Location = new System.Drawing.Point(editCtrlUser.Left, editCtrlUser.Top),
                Size = new Size(editCtrlUser.Width, editCtrlUser.Height)
            };
            // The optional handler is attached before the control is added, and the returned
            // control lets the caller read its value later.
            if (textChanged != null)
                editControl.TextChanged += textChanged;

            AddControlsOnTop(label, editControl);
            return editControl;
        }

        /// <summary>
        /// Dynamically add a new SpinEdit control and its label into the UI.
        /// These controls will be added to the GeneralTab 
        /// </summary>
        /// <param name="labelName">Label name</param>
        /// <param name="labelText">Label display text</param>
        /// <param name="editName">Edit name</param>
        /// <param name="editValue">Edit value</param>
        /// <returns>SpinEdit control</returns>
        protected Control AddSpinEditControls(string labelName, string labelText, string editName, decimal editValue, EventHandler valueChanged)
        {
            // Takes its position and size from the login row in the same way as
            // AddTextEditControls.
            Label label = new Label() { Name = labelName, Text = labelText, AutoSize = true, Location = new Point(lblLogin.Left, lblLogin.Top) };
            ToadSpinEdit editControl = new ToadSpinEdit()
            {
                ToolTipController = toolTip,
                Name = editName,
                Value = editValue,
                Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right),
                Location = new System.Drawing.Point(editCtrlUser.Left, editCtrlUser.Top),
                Size = new Size(editCtrlUser.Width, editCtrlUser.Height),
                RightToLeft = System.Windows.Forms.RightToLeft.No
            };
            if (valueChanged != null)
                editControl.ValueChanged += valueChanged;

            AddControlsOnTop(label, editControl);
            return editControl;
        }

        protected void RefreshLivePropertyGrid()
        {
            livePropertyGridConnectionDetails.Refresh();
        }

        protected void SetSchema(string schema)
        {
            cbxSchema.Text = schema;
        }

        protected void SetPostgresSchema(string schema)
        {
            pstgcbxSchema.Text = schema;
        }

        /// <summary>
        /// Switches the caption and reloads the list for the new mode. Selecting index 0 fires
        /// EditValueChanged, which writes the first entry into the mediator. An empty list leaves
        /// the selection unchanged.
        /// </summary>
        protected virtual void DataSourceCheckboxChanged(bool isChecked)
        {
            if (isChecked)
                lblDataSourceName.Text = Global.GetString("Data &source name:");
            else
                lblDataSourceName.Text = Global.GetString("Driver name:");

            cmbDataSources_Properties_QueryPopUp(this, new System.ComponentModel.CancelEventArgs(false));

            if (cmbDataSources.Properties.Items.Count > 0)
                cmbDataSources.SelectedIndex = 0;
        }

        /// <summary>
        /// Empty hook that derived panels override to react to edits in the extra-options grid.
        /// </summary>
        protected virtual void LivePropertyGridValueChanged(System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
        }

        //PostGress Setup
        protected virtual void InitForPostgress()
        {
            // Hides the second schema label and box and moves the property grid up into the freed
            // space. An override can keep them.
            pstgSchema.Visible = false;
            pstgcbxSchema.Visible = false;
            livePropertyGridConnectionDetails.Location = new System.Drawing.Point(3, 156);
        }

        protected string GetPostgresSchema()
        {
            return pstgcbxSchema.Text;
        }

        /// <summary>
        /// Enables or disables the database combo.
        /// </summary>
        protected void EnablePstgDatabase(bool isChecked)
        {
            cbxSchema.Enabled = isChecked;
        }

        protected void DisableDatabaseForPostgres()
        {
            // Removing the buttons takes away the database browse ellipsis.
            cbxSchema.Properties.Buttons.Clear();
        }

        protected void InitDatasourceCheckBox()
        {
           // The database box is enabled only when a driver name, not a DSN, is in use.
           bool isChecked = ceDataSource.Checked;
           EnablePstgDatabase(!isChecked);
        }

        /// <summary>
        /// Adds a keep-alive checkbox and a seconds spin edit one 25-pixel row below the
        /// multithreading checkbox, and grows the group box by the same 25 pixels to fit them.
        /// Nothing in this class reads their values; derived panels use the protected fields.
        /// </summary>
        protected void CreateKeepAliveControls()
        {
            // Fetch position of ceDisableMultithreading
            int x = ceDisableMultithreading.Location.X;
            int y = ceDisableMultithreading.Location.Y;
            groupControl2.Size = new Size(groupControl2.Size.Width, groupControl2.Size.Height + 25);
            string tooltipText = "Specifies the number of seconds of inactivity after which TCP should send a KEEPALIVE message.";
            // Create the keep alive controls
            ceEnableKeepAlive = new DevExpress.XtraEditors.CheckEdit();
            seKeepAliveIdle = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnableKeepAlive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seKeepAliveIdle.Properties)).BeginInit();
            // Property initialisation and layout are suspended while the controls are built and
            // resumed at the end.
            this.SuspendLayout();

            // Set up ceEnableKeepAlive control
            ceEnableKeepAlive.Location = new System.Drawing.Point(x, y + 25);
            ceEnableKeepAlive.Name = "ceEnableKeepAlive";
            ceEnableKeepAlive.Properties.Caption = "Enable TCP keep alive setting";
            ceEnableKeepAlive.Size = new System.Drawing.Size(205, 20);
            ceEnableKeepAlive.ToolTip = tooltipText;

            // Set up seKeepAliveIdle control
            seKeepAliveIdle.EditValue = new decimal(new int[] { 1, 0, 0, 0});
            // The spin edit sits 220 pixels to the right of the checkbox, on the same row.
            seKeepAliveIdle.Location = new System.Drawing.Point(x + 220, y + 25);
            seKeepAliveIdle.Name = "seKeepAliveIdle";
            seKeepAliveIdle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            seKeepAliveIdle.Properties.IsFloatValue = false;
            seKeepAliveIdle.Properties.Mask.EditMask = "N00";
            seKeepAliveIdle.Properties.MaxValue = new decimal(new int[] {-1530494976,232830,0,0});
            // Whole seconds only, starting at 1, which is also the initial value.
            seKeepAliveIdle.Properties.MinValue = new decimal(new int[] {1,0,0,0});
            seKeepAliveIdle.Size = new System.Drawing.Size(62, 22);
            seKeepAliveIdle.ToolTip = tooltipText;
            
            // Add controls on groupControl2 
            groupControl2.Controls.Add(seKeepAliveIdle);
            groupControl2.Controls.Add(ceEnableKeepAlive);
            
            ((System.ComponentModel.ISupportInitialize)(this.ceEnableKeepAlive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seKeepAliveIdle.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion


        #region Designer Code
        /// <summary>
        /// Disposes the designer component container, then the base panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Designer-generated layout. It creates the controls, applies localized resources, wires
        /// the event handlers that RefreshUI detaches and reattaches, and sets limits such as the
        /// 1..64000 block cursor range and the 4-character column length.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OdbcConnectionControl));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.cmbDataSources = new DevExpress.XtraEditors.ComboBoxEdit();
            this.editCtrlUser = new DevExpress.XtraEditors.TextEdit();
            this.editCtrlPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblLogin = new System.Windows.Forms.Label();
            this.lblDataSourceName = new System.Windows.Forms.Label();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.livePropertyGridConnectionDetails = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.cbxSchema = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ceDataSource = new DevExpress.XtraEditors.CheckEdit();
            this.odbcTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.generalTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.advancedTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.lblIsolationLevel = new DevExpress.XtraEditors.LabelControl();
            this.cmbIsolationLevel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.blockCursorSpinEdit = new Quest.Toad.Controls.ToadSpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.ceDisableMultithreading = new DevExpress.XtraEditors.CheckEdit();
            this.ceExtraResultInfo = new DevExpress.XtraEditors.CheckEdit();
            this.ceShowSystemObjects = new DevExpress.XtraEditors.CheckEdit();
            this.ceStripComments = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.edColLength = new DevExpress.XtraEditors.TextEdit();
            this.cmbColDataType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pstgcbxSchema = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pstgSchema = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDataSources.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDataSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.odbcTabControl)).BeginInit();
            this.odbcTabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.advancedTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIsolationLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.blockCursorSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDisableMultithreading.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceExtraResultInfo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowSystemObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceStripComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edColLength.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColDataType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pstgcbxSchema.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbDataSources
            // 
            resources.ApplyResources(this.cmbDataSources, "cmbDataSources");
            this.helpTopicProvider.SetHelpFile(this.cmbDataSources, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbDataSources, "");
            this.cmbDataSources.Name = "cmbDataSources";
            editorButtonImageOptions1.EnableTransparency = false;
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
            editorButtonImageOptions2.EnableTransparency = false;
            this.cmbDataSources.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbDataSources.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbDataSources.Properties.Buttons1"))), resources.GetString("cmbDataSources.Properties.Buttons2"), ((int)(resources.GetObject("cmbDataSources.Properties.Buttons3"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons4"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons5"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons6"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("cmbDataSources.Properties.Buttons7"), resources.GetObject("cmbDataSources.Properties.Buttons8"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbDataSources.Properties.Buttons9"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("cmbDataSources.Properties.Buttons10")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbDataSources.Properties.Buttons11"))), resources.GetString("cmbDataSources.Properties.Buttons12"), ((int)(resources.GetObject("cmbDataSources.Properties.Buttons13"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons14"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons15"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons16"))), editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, resources.GetString("cmbDataSources.Properties.Buttons17"), resources.GetObject("cmbDataSources.Properties.Buttons18"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbDataSources.Properties.Buttons19"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("cmbDataSources.Properties.Buttons20"))))});
            this.cmbDataSources.Properties.Sorted = true;
            this.cmbDataSources.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDataSources.Properties.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.cmbDataSources_Properties_QueryPopUp);
            this.cmbDataSources.ToolTipController = this.toolTip;
            this.cmbDataSources.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbDataSources_ButtonClick);
            this.cmbDataSources.EditValueChanged += new System.EventHandler(this.cmbDataSources_EditValueChanged);
            // 
            // editCtrlUser
            // 
            resources.ApplyResources(this.editCtrlUser, "editCtrlUser");
            this.helpTopicProvider.SetHelpFile(this.editCtrlUser, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlUser, "");
            this.editCtrlUser.Name = "editCtrlUser";
            this.editCtrlUser.ToolTipController = this.toolTip;
            this.editCtrlUser.EditValueChanged += new System.EventHandler(this.editCtrlLogin_EditValueChanged);
            // 
            // editCtrlPassword
            // 
            resources.ApplyResources(this.editCtrlPassword, "editCtrlPassword");
            this.helpTopicProvider.SetHelpFile(this.editCtrlPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlPassword, "");
            this.editCtrlPassword.Name = "editCtrlPassword";
            this.editCtrlPassword.Properties.PasswordChar = '*';
            this.editCtrlPassword.ToolTipController = this.toolTip;
            this.editCtrlPassword.EditValueChanged += new System.EventHandler(this.editCtrlPassword_EditValueChanged);
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.helpTopicProvider.SetHelpFile(this.lblPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.lblPassword, "");
            this.lblPassword.Name = "lblPassword";
            // 
            // lblLogin
            // 
            resources.ApplyResources(this.lblLogin, "lblLogin");
            this.helpTopicProvider.SetHelpFile(this.lblLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLogin, "");
            this.lblLogin.Name = "lblLogin";
            // 
            // lblDataSourceName
            // 
            resources.ApplyResources(this.lblDataSourceName, "lblDataSourceName");
            this.helpTopicProvider.SetHelpFile(this.lblDataSourceName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDataSourceName, "");
            this.lblDataSourceName.Name = "lblDataSourceName";
            // 
            // lblDatabase
            // 
            resources.ApplyResources(this.lblDatabase, "lblDatabase");
            this.helpTopicProvider.SetHelpFile(this.lblDatabase, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDatabase, "");
            this.lblDatabase.Name = "lblDatabase";
            // 
            // livePropertyGridConnectionDetails
            // 
            resources.ApplyResources(this.livePropertyGridConnectionDetails, "livePropertyGridConnectionDetails");
            this.helpTopicProvider.SetHelpFile(this.livePropertyGridConnectionDetails, "");
            this.helpTopicProvider.SetHelpTopic(this.livePropertyGridConnectionDetails, "");
            this.livePropertyGridConnectionDetails.Name = "livePropertyGridConnectionDetails";
            this.livePropertyGridConnectionDetails.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.livePropertyGridConnectionDetails.ToolbarVisible = false;
            this.livePropertyGridConnectionDetails.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.livePropertyGridConnectionDetails_PropertyValueChanged);
            // 
            // cbxSchema
            // 
            resources.ApplyResources(this.cbxSchema, "cbxSchema");
            this.helpTopicProvider.SetHelpFile(this.cbxSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxSchema, "");
            this.cbxSchema.Name = "cbxSchema";
            this.cbxSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxSchema.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cbxSchema.ToolTipController = this.toolTip;
            this.cbxSchema.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbxSchema_ButtonClick);
            this.cbxSchema.EditValueChanged += new System.EventHandler(this.cbxSchema_EditValueChanged);
            // 
            // ceDataSource
            // 
            resources.ApplyResources(this.ceDataSource, "ceDataSource");
            this.helpTopicProvider.SetHelpFile(this.ceDataSource, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDataSource, "");
            this.ceDataSource.Name = "ceDataSource";
            this.ceDataSource.Properties.Caption = resources.GetString("ceDataSource.Properties.Caption");
            this.ceDataSource.CheckedChanged += new System.EventHandler(this.ceDataSource_CheckedChanged);
            // 
            // odbcTabControl
            // 
            resources.ApplyResources(this.odbcTabControl, "odbcTabControl");
            this.globalImageListManager.SetGlobalImages(this.odbcTabControl, null);
            this.helpTopicProvider.SetHelpFile(this.odbcTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.odbcTabControl, "");
            this.odbcTabControl.Name = "odbcTabControl";
            this.odbcTabControl.SelectedTabPage = this.generalTabPage;
            this.odbcTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.generalTabPage,
            this.advancedTabPage});
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.pstgcbxSchema);
            this.generalTabPage.Controls.Add(this.pstgSchema);
            this.generalTabPage.Controls.Add(this.ceDataSource);
            this.generalTabPage.Controls.Add(this.cmbDataSources);
            this.generalTabPage.Controls.Add(this.editCtrlUser);
            this.generalTabPage.Controls.Add(this.editCtrlPassword);
            this.generalTabPage.Controls.Add(this.cbxSchema);
            this.generalTabPage.Controls.Add(this.lblDataSourceName);
            this.generalTabPage.Controls.Add(this.lblPassword);
            this.generalTabPage.Controls.Add(this.lblLogin);
            this.generalTabPage.Controls.Add(this.lblDatabase);
            this.generalTabPage.Controls.Add(this.livePropertyGridConnectionDetails);
            this.helpTopicProvider.SetHelpFile(this.generalTabPage, "");
            this.helpTopicProvider.SetHelpTopic(this.generalTabPage, "");
            this.generalTabPage.Name = "generalTabPage";
            resources.ApplyResources(this.generalTabPage, "generalTabPage");
            // 
            // advancedTabPage
            // 
            this.advancedTabPage.Controls.Add(this.groupControl2);
            this.advancedTabPage.Controls.Add(this.groupControl1);
            this.helpTopicProvider.SetHelpFile(this.advancedTabPage, "");
            this.helpTopicProvider.SetHelpTopic(this.advancedTabPage, "");
            this.advancedTabPage.Name = "advancedTabPage";
            resources.ApplyResources(this.advancedTabPage, "advancedTabPage");
            // 
            // groupControl2
            // 
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Controls.Add(this.lblIsolationLevel);
            this.groupControl2.Controls.Add(this.cmbIsolationLevel);
            this.groupControl2.Controls.Add(this.blockCursorSpinEdit);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Controls.Add(this.ceDisableMultithreading);
            this.groupControl2.Controls.Add(this.ceExtraResultInfo);
            this.groupControl2.Controls.Add(this.ceShowSystemObjects);
            this.groupControl2.Controls.Add(this.ceStripComments);
            this.helpTopicProvider.SetHelpFile(this.groupControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl2, "");
            this.groupControl2.Name = "groupControl2";
            // 
            // lblIsolationLevel
            // 
            this.helpTopicProvider.SetHelpFile(this.lblIsolationLevel, "");
            this.helpTopicProvider.SetHelpTopic(this.lblIsolationLevel, "");
            resources.ApplyResources(this.lblIsolationLevel, "lblIsolationLevel");
            this.lblIsolationLevel.Name = "lblIsolationLevel";
            // 
            // cmbIsolationLevel
            // 
            resources.ApplyResources(this.cmbIsolationLevel, "cmbIsolationLevel");
            this.helpTopicProvider.SetHelpFile(this.cmbIsolationLevel, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbIsolationLevel, "");
            this.cmbIsolationLevel.Name = "cmbIsolationLevel";
            this.cmbIsolationLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbIsolationLevel.Properties.Buttons"))))});
            this.cmbIsolationLevel.Properties.Sorted = false;
            this.cmbIsolationLevel.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbIsolationLevel.SelectedIndexChanged += new System.EventHandler(this.cmbIsolationLevel_SelectedIndexChanged);
            // 
            // blockCursorSpinEdit
            // 
            resources.ApplyResources(this.blockCursorSpinEdit, "blockCursorSpinEdit");
            this.helpTopicProvider.SetHelpFile(this.blockCursorSpinEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.blockCursorSpinEdit, "");
            this.blockCursorSpinEdit.Name = "blockCursorSpinEdit";
            this.blockCursorSpinEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.blockCursorSpinEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.blockCursorSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.blockCursorSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.blockCursorSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.blockCursorSpinEdit.Properties.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.blockCursorSpinEdit.Properties.IsFloatValue = false;
            this.blockCursorSpinEdit.Properties.Mask.EditMask = resources.GetString("blockCursorSpinEdit.Properties.Mask.EditMask");
            this.blockCursorSpinEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("blockCursorSpinEdit.Properties.Mask.MaskType")));
            this.blockCursorSpinEdit.Properties.MaxValue = new decimal(new int[] {
            64000,
            0,
            0,
            0});
            this.blockCursorSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.blockCursorSpinEdit.SelectAllOnFocus = true;
            this.blockCursorSpinEdit.EditValueChanged += new System.EventHandler(this.updateAdvancedItems);
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // ceDisableMultithreading
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDisableMultithreading, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDisableMultithreading, "");
            resources.ApplyResources(this.ceDisableMultithreading, "ceDisableMultithreading");
            this.ceDisableMultithreading.Name = "ceDisableMultithreading";
            this.ceDisableMultithreading.Properties.Caption = resources.GetString("ceDisableMultithreading.Properties.Caption");
            this.ceDisableMultithreading.CheckedChanged += new System.EventHandler(this.updateAdvancedItems);
            // 
            // ceExtraResultInfo
            // 
            this.helpTopicProvider.SetHelpFile(this.ceExtraResultInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.ceExtraResultInfo, "");
            resources.ApplyResources(this.ceExtraResultInfo, "ceExtraResultInfo");
            this.ceExtraResultInfo.Name = "ceExtraResultInfo";
            this.ceExtraResultInfo.Properties.Caption = resources.GetString("ceExtraResultInfo.Properties.Caption");
            this.ceExtraResultInfo.CheckedChanged += new System.EventHandler(this.updateAdvancedItems);
            // 
            // ceShowSystemObjects
            // 
            this.helpTopicProvider.SetHelpFile(this.ceShowSystemObjects, "");
            this.helpTopicProvider.SetHelpTopic(this.ceShowSystemObjects, "");
            resources.ApplyResources(this.ceShowSystemObjects, "ceShowSystemObjects");
            this.ceShowSystemObjects.Name = "ceShowSystemObjects";
            this.ceShowSystemObjects.Properties.Caption = resources.GetString("ceShowSystemObjects.Properties.Caption");
            this.ceShowSystemObjects.CheckedChanged += new System.EventHandler(this.updateAdvancedItems);
            // 
            // ceStripComments
            // 
            this.helpTopicProvider.SetHelpFile(this.ceStripComments, "");
            this.helpTopicProvider.SetHelpTopic(this.ceStripComments, "");
            resources.ApplyResources(this.ceStripComments, "ceStripComments");
            this.ceStripComments.Name = "ceStripComments";
            this.ceStripComments.Properties.Caption = resources.GetString("ceStripComments.Properties.Caption");
            this.ceStripComments.CheckedChanged += new System.EventHandler(this.updateAdvancedItems);
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.edColLength);
            this.groupControl1.Controls.Add(this.cmbColDataType);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.label2);
            this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
            this.groupControl1.Name = "groupControl1";
            // 
            // edColLength
            // 
            resources.ApplyResources(this.edColLength, "edColLength");
            this.helpTopicProvider.SetHelpFile(this.edColLength, "");
            this.helpTopicProvider.SetHelpTopic(this.edColLength, "");
            this.edColLength.Name = "edColLength";
            this.edColLength.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edColLength.Properties.MaxLength = 4;
            this.edColLength.EditValueChanged += new System.EventHandler(this.updateAdvancedItems);
            // 
            // cmbColDataType
            // 
            resources.ApplyResources(this.cmbColDataType, "cmbColDataType");
            this.helpTopicProvider.SetHelpFile(this.cmbColDataType, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbColDataType, "");
            this.cmbColDataType.Name = "cmbColDataType";
            this.cmbColDataType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbColDataType.Properties.Buttons"))))});
            this.cmbColDataType.Properties.Sorted = true;
            this.cmbColDataType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbColDataType.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.comboBoxEdit1_Properties_ButtonClick);
            this.cmbColDataType.SelectedIndexChanged += new System.EventHandler(this.updateAdvancedItems);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Name = "label2";
            // 
            // pstgcbxSchema
            // 
            resources.ApplyResources(this.pstgcbxSchema, "pstgcbxSchema");
            this.helpTopicProvider.SetHelpFile(this.pstgcbxSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.pstgcbxSchema, "");
            this.pstgcbxSchema.Name = "pstgcbxSchema";
            this.pstgcbxSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit1.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.pstgcbxSchema.ToolTipController = this.toolTip;
            this.pstgcbxSchema.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.pstgSchema_ButtonClick);
            this.pstgcbxSchema.EditValueChanged += new System.EventHandler(this.cbxSchema_EditValueChanged);
            // 
            // pstgSchema
            // 
            resources.ApplyResources(this.pstgSchema, "pstgSchema");
            this.helpTopicProvider.SetHelpFile(this.pstgSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.pstgSchema, "");
            this.pstgSchema.Name = "pstgSchema";
            // 
            // OdbcConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.odbcTabControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "OdbcConnectionControl";
            ((System.ComponentModel.ISupportInitialize)(this.cmbDataSources.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDataSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.odbcTabControl)).EndInit();
            this.odbcTabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.generalTabPage.PerformLayout();
            this.advancedTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIsolationLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.blockCursorSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDisableMultithreading.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceExtraResultInfo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowSystemObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceStripComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edColLength.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColDataType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pstgcbxSchema.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds DSN names when ceDataSource is checked and driver names otherwise. It is sorted
        /// and not editable as text.
        /// </summary>
        private ComboBoxEdit cmbDataSources;
        private TextEdit editCtrlUser;
        private TextEdit editCtrlPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.Label lblDataSourceName;
        private System.Windows.Forms.Label lblDatabase;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGridConnectionDetails;
        /// <summary>
        /// Database combo, even though its name and browse handler refer to schemas.
        /// </summary>
        private ComboBoxEdit cbxSchema;
        /// <summary>
        /// Chooses whether cmbDataSources lists DSNs or drivers and which mediator field receives
        /// the selection.
        /// </summary>
        private CheckEdit ceDataSource;
        private DevExpress.XtraTab.XtraTabControl odbcTabControl;
        private DevExpress.XtraTab.XtraTabPage generalTabPage;
        private DevExpress.XtraTab.XtraTabPage advancedTabPage;
        private CheckEdit ceExtraResultInfo;
        private CheckEdit ceStripComments;
        private GroupControl groupControl1;
        private TextEdit edColLength;
        private ComboBoxEdit cmbColDataType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private GroupControl groupControl2;
        private ToadSpinEdit blockCursorSpinEdit;
        private LabelControl labelControl1;
        private CheckEdit ceShowSystemObjects;
        private LabelControl lblIsolationLevel;
        private ComboBoxEdit cmbIsolationLevel;
        private CheckEdit ceDisableMultithreading;
        /// <summary>
        /// Second schema box, hidden by the base InitForPostgress. It feeds mediator.Schema.
        /// </summary>
        private ComboBoxEdit pstgcbxSchema;
        private System.Windows.Forms.Label pstgSchema;

        /// <summary>
        /// Display style from InitUI. It decides password display and initial focus in RefreshUI.
        /// </summary>
        ConnectionFormStyle _displayStyle;

        /// <summary>
        /// Created only by CreateKeepAliveControls and null until it runs.
        /// </summary>
        protected CheckEdit ceEnableKeepAlive;
        protected SpinEdit seKeepAliveIdle;
    }
}
