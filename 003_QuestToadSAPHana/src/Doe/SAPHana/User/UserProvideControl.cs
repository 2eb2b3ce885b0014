/*
 * Edits a user's sign-in settings on four tabs: password, Kerberos external identity, SAML
 * provider mappings and X509 certificates. Assigning Trl with a live connection stores that
 * connection and calls InitControls, which reads the user's data into the checkboxes, builds
 * InitSelectSaml from the user's SAML providers, then fills the SAML grid from every provider on
 * the connection and creates an empty issuer grid. Each tab's checkbox handler enables or disables
 * that tab's editors. The public properties read and write the controls directly, so callers
 * always see what is on screen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.SAPHana.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana;
using Quest.Toad.SAPHana.Trl.SAPHana.SamlProvider;
using Quest.Toad.SAPHana.Trl.SAPHana.User;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using Quest.Toad.SAPHana.Controls;

namespace Quest.Toad.SAPHana.Doe.SAPHana.User
{
    public partial class UserProvideControl : BaseUserControlWithTrl
    {
        public UserProvideControl()
        {
            // Builds the tab pages and wires the CheckedChanged and Click handlers; the property
            // accessors rely on these controls existing.
            InitializeComponent();
        }

        #region Properties
        public bool IsCreate
        {
            get;
            set;
        }
        public bool IsAlter
        {
            get;
            set;
        }
        /// <summary>
        /// Maps a SAML provider name to the external identity the user has for it; InitControls
        /// replaces it on each Trl assignment, and InitSamlGrid reads it to mark rows as selected.
        /// </summary>
        public Dictionary<string, string> InitSelectSaml
        {
            get;
            set;
        }
        public Dictionary<string, string> InitSelectIssuer
        {
            get;
            set;
        }
        /// <summary>
        /// A change to the checkbox raises ckPSW_CheckedChanged, which enables or disables both
        /// password editors.
        /// </summary>
        public bool EablePassword
        {
            get
            {
                return ckPSW.Checked;
            }
            set
            {
                ckPSW.Checked = value;
            }
        }
        /// <summary>
        /// Sets gridSaml.Enabled itself as well as through ckSaml_CheckedChanged, so the grid
        /// matches the value even when the checkbox value does not change.
        /// </summary>
        public bool EableSamlProvider
        {
            get
            {
                return ckSaml.Checked;
            }
            set
            {
                ckSaml.Checked = value;
                gridSaml.Enabled = ckSaml.Checked;
            }
        }
        public bool EableKerberrs
        {
            get
            {
                return ceKeberos.Checked;
            }
            set
            {
                ceKeberos.Checked = value;
            }
        }
        public bool EableIssuer
        {
            get
            {
                return ck509.Checked;
            }
            set
            {
                ck509.Checked = value;
            }
        }
        public bool ForceChangePassword
        {
            get
            {
                return ckForceChangePassword.Checked;
            }
            set
            {
                ckForceChangePassword.Checked = value;
            }
        }
        /// <summary>
        /// Returns the raw editor text; this control does not compare it with ConfirmPassword.
        /// </summary>
        public string Password
        {
            get
            {
                return passwordEdit.Text;
            }
            set
            {
                passwordEdit.Text = value;
            }
        }
        public string ConfirmPassword
        {
            get
            {
                return confirmPasswordEdit.Text;
            }
            set
            {
                confirmPasswordEdit.Text = value;
            }
        }
        public string ExternalId
        {
            get
            {
                return txtExternalID.Text;
            }
            set
            {
                txtExternalID.Text = value;
            }
        }
        /// <summary>
        /// The as cast yields null until InitSamlGrid has bound a FastTable, that is, before Trl
        /// has been set with a connection.
        /// </summary>
        public FastTable SamlDataSource
        {
            get
            {
                FastTable table = gridSaml.DataSource as FastTable;
                return table;
            }
        }
        public FastTable IssuerDataSource
        {
            get
            {
                FastTable table = gridIssue.DataSource as FastTable;
                return table;
            }
        }
        #endregion

        #region Public Methods

        #endregion

        #region Private Methods
        /// <summary>
        /// The value is always passed to the base, but the tabs are rebuilt only when both the Trl
        /// and its connection are non-null; a rebuild replaces both grids' tables and drops any
        /// edits made in them.
        /// </summary>
        public override ITrl Trl
        {
            set 
            { 
                base.Trl = value;
                if (value != null && value.Connection != null)
                {
                    Connetion = value.Connection;
                    InitControls(value);
                }
            }
        }
        private void InitControls(ITrl trl)
        {
            // When trl is not a UserTrl, userData stays null and the checkboxes keep their
            // designer values (password checked, the rest unchecked); both grids are still built,
            // with no SAML provider selected.
            UserTrl userTrl = trl as UserTrl;
            UserData userData = null;
            if (userTrl != null)
            {
                userTrl.InvalidateCache();
                userData = userTrl.UserData;
            }
            if (userData != null)
            {
                this.ckPSW.Checked = userData.IS_PASSWORD_ENABLED;
            }
            if (userData != null)
            {
                this.ckSaml.Checked = userData.IS_SAML_ENABLED;
            }
            this.InitSelectSaml = new Dictionary<string, string>();
            if (userTrl != null)
            {
                // SamlProviders must be a SAPHanaShowTrl at this point, because sa is used without
                // a null check.
                SAPHanaShowTrl sa = userTrl.SamlProviders as SAPHanaShowTrl;
                sa.InvalidateCache();
                foreach (FastRow row in sa.FastTable)
                {
                    // Dictionary.Add throws on a repeated key, so each SAML_PROVIDER_NAME row must
                    // be unique.
                    this.InitSelectSaml.Add(row["SAML_PROVIDER_NAME"].ToString(), row["EXTERNAL_IDENTITY"].ToString());
                }
            }
            // Must come after InitSelectSaml is filled, since the grid's Selected and
            // External_Identity values are read from it.
            this.InitSamlGrid();
            if (userData != null)
            {
                this.ceKeberos.Checked = userData.IS_KERBEROS_ENABLED;
                // The external ID is loaded whatever the Kerberos flag is; whether it can be
                // edited depends on ceKeberos_CheckedChanged.
                this.txtExternalID.Text = userData.EXTERNAL_IDENTITY;
            }
            if (userData != null)
            {
                this.ck509.Checked = userData.IS_X509_ENABLED;
            }
            // The issuer grid always starts empty; no certificates are loaded from userData.
            this.InitSelectIssuer = new Dictionary<string, string>();
            this.InitIssuerGrid();
        }

        #region Samlpro
        /// <summary>
        /// Adds one row for each SAML provider on the connection. For example, if InitSelectSaml is
        /// {"P1":"id1"} and the providers are P1 and P2, the rows are (true, P1, false, "id1") and
        /// (false, P2, true, "").
        /// </summary>
        private void InitSamlGrid()
        {
            BandedGridView view = advBandedGridView1;
            view.BeginUpdate();
            view.BeginDataUpdate();
            // Clearing the bands first keeps repeated calls from stacking duplicate bands.
            view.Bands.Clear();
            view.OptionsView.ShowColumnHeaders = false;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            view.OptionsCustomization.AllowGroup = false;
            view.OptionsCustomization.AllowFilter = false;

            view.OptionsCustomization.AllowSort = true;
            view.OptionsSelection.EnableAppearanceFocusedCell = true;
            GridBand gb1 = view.Bands.AddBand("Selected");
            GridBand gb2 = view.Bands.AddBand("Identity_Privoder");
            GridBand gb4 = view.Bands.AddBand("Any");
            GridBand gb5 = view.Bands.AddBand("External_Identity");
            gb1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gb2.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gb4.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gb5.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            FastTable samlpro = CreateSamlTable();
            SamlProviderListTrl trl = new SamlProviderListTrl(this.Connetion);
            trl.InvalidateCache();
            bool isSelected = false;
            string externalId = string.Empty;
            foreach (var item in trl.GetTrls())
            {
                isSelected = this.InitSelectSaml.ContainsKey(item.Name);
                if (isSelected) externalId = this.InitSelectSaml[item.Name];
                else externalId = string.Empty;
                // Any is true exactly when externalId is empty, so a selected provider mapped to
                // "" gets Selected=true and Any=true.
                samlpro.AddRow(isSelected,                      //Selected
                                item.Name,                      //Identity_Privoder
                                string.IsNullOrEmpty(externalId),        //Any
                                externalId                              //External_Identity
                               );
            }

            gridSaml.DataSource = samlpro;
            // PopulateColumns creates one column per table column under the same name, so the
            // Columns lookups below only work while those names match CreateSamlTable.
            gridSaml.MainView.PopulateColumns();

            view.Columns["Selected"].OwnerBand = gb1;
            view.Columns["Identity_Privoder"].OwnerBand = gb2;
            view.Columns["Any"].OwnerBand = gb4;
            view.Columns["External_Identity"].OwnerBand = gb5;

            view.EndDataUpdate();
            view.EndUpdate();
        }

        /// <summary>
        /// The column order must match the argument order of AddRow in InitSamlGrid.
        /// </summary>
        private FastTable CreateSamlTable()
        {
            FastTable table = new FastTable();

            table.Columns.Add("Selected", typeof(bool));
            table.Columns.Add("Identity_Privoder", typeof(string));
            table.Columns.Add("Any", typeof(bool));
            table.Columns.Add("External_Identity", typeof(string));
            return table;
        }
        #endregion

        #region Issuer
        /// <summary>
        /// Uses the same layout as the SAML grid, with two bands over an empty table that btnAdd
        /// and btnRemove later change.
        /// </summary>
        private void InitIssuerGrid()
        {
            BandedGridView view = advBandedGridView2;
            view.BeginUpdate();
            view.BeginDataUpdate();
            view.Bands.Clear();
            view.OptionsView.ShowColumnHeaders = false;
            view.OptionsView.ShowGroupPanel = false;

            view.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            view.OptionsCustomization.AllowGroup = false;
            view.OptionsCustomization.AllowFilter = false;
            view.OptionsCustomization.AllowSort = true;
            view.OptionsSelection.EnableAppearanceFocusedCell = true;
            GridBand gb1 = view.Bands.AddBand("Issued_To");
            GridBand gb2 = view.Bands.AddBand("Issued_By");

            gb1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gb2.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

            FastTable issuer = CreateIssueTable();
            gridIssue.DataSource = issuer;
            gridIssue.MainView.PopulateColumns();

            view.Columns["Issued_To"].OwnerBand = gb1;
            view.Columns["Issued_By"].OwnerBand = gb2;

            view.EndDataUpdate();
            view.EndUpdate();
        }
        /// <summary>
        /// btnAdd_Click writes to these columns by position: 0 is Issued_To and 1 is Issued_By.
        /// </summary>
        private FastTable CreateIssueTable()
        {
            FastTable table = new FastTable();

            table.Columns.Add("Issued_To", typeof(string));
            table.Columns.Add("Issued_By", typeof(string));
            return table;
        }

        #endregion

        #endregion

        #region Private Events
        private void ckSaml_CheckedChanged(object sender, EventArgs e)
        {
            gridSaml.Enabled = ckSaml.Checked;
        }

        private void ckPSW_CheckedChanged(object sender, EventArgs e)
        {
            // One checkbox controls both the password and confirmation editors.
            passwordEdit.Enabled = confirmPasswordEdit.Enabled = ckPSW.Checked;
        }

        private void ceKeberos_CheckedChanged(object sender, EventArgs e)
        {
            txtExternalID.Enabled = ceKeberos.Checked;
        }

        private void ck509_CheckedChanged(object sender, EventArgs e)
        {
            // The grid and all three buttons follow ck509; the designer starts them all disabled.
            btnImport.Enabled = btnRemove.Enabled = btnAdd.Enabled = gridIssue.Enabled = ck509.Checked;
        }

        /// <summary>
        /// The designer's AdvBandedGridView derives from GridView, so this cast succeeds for the
        /// assigned main view.
        /// </summary>
        private GridView CurrentIssueGridView
        {
            get
            {
                return gridIssue.MainView as GridView;
            }
        }

        /// <summary>
        /// When no data row is focused (the handle is below zero), a new row is appended and the
        /// method returns without a refresh. When a row is focused, that row's two cells are
        /// blanked instead of a row being added.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (CurrentIssueGridView.FocusedRowHandle < 0)
            {
                CurrentIssueGridView.AddNewRow();
                return;
            }
            else
            {
                FastRow current = CurrentIssueGridView.GetRow(CurrentIssueGridView.FocusedRowHandle) as FastRow;
                if (current != null)
                {
                    current[0] = string.Empty;
                    current[1] = string.Empty;
                }
            }
            gridIssue.RefreshDataSource();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fileDLG = new OpenFileDialog())
            {
                // The filter text must keep the description|patterns form that OpenFileDialog
                // expects.
                fileDLG.Filter = Global.GetString("Issue (*.pem;*.der;*.crt;*.cert)|*.pem;*.der;*.crt;*.cert");
                fileDLG.FilterIndex = 0;
                fileDLG.CheckFileExists = true;
                fileDLG.Title = Global.GetString("Configure C509 User Certificates");
                fileDLG.Multiselect = false;
                fileDLG.ShowDialog();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Runs only when a data row is focused, so a negative handle is never mapped to a
            // table index.
            if (this.CurrentIssueGridView.FocusedRowHandle >= 0)
            {
                var data = gridIssue.DataSource as FastTable;
                // Sorting is allowed, so the view's row handle order can differ from the table's;
                // GetDataSourceRowIndex converts the handle to the table index before removal.
                data.Rows.RemoveAt(CurrentIssueGridView.GetDataSourceRowIndex(CurrentIssueGridView.FocusedRowHandle));
                gridIssue.RefreshDataSource();
            }
        }
        #endregion
    }
}
