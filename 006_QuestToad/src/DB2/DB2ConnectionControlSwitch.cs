/*
 * Lets the user choose among three DB2 connection panels, for catalog, direct free-form or
 * connection-string entry, and shows only the chosen one. The three check edits act as a radio
 * group because they share RadioGroupIndex 1. The constructor builds all three panels at once,
 * places them in rows under the chooser group, and passes each panel's Change event on as this
 * control's own. Which edit is checked decides which panel is visible and which one receives
 * RefreshUI and SaveChanges. InitUI and RefreshConnectUsing set the checked and enabled state from
 * the mediator's DB2ConnectionMethod and HostName, and SaveChanges writes the chosen method back
 * after the active panel saves.
 */
using System.Windows.Forms;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Gui.Util;

namespace Quest.Toad.DB2
{
    public partial class DB2ConnectionControlSwitch : BaseConnectionPropertiesPanel
    {
        /// <summary>
        /// Catalog panel, placed in layout row 1. It starts out visible because the designer sets
        /// ceCatalog's EditValue to true.
        /// </summary>
        private BaseConnectionPropertiesPanel connControl;
        /// <summary>
        /// Free-form panel, shown when "Direct" (ceFreeForm) is checked.
        /// </summary>
        private BaseConnectionPropertiesPanel connControlDSD;
        /// <summary>
        /// Connection-string panel, shown when ceConnString is checked.
        /// </summary>
        private BaseConnectionPropertiesPanel connControlConStr;
        public DB2ConnectionControlSwitch()
        {
            InitializeComponent();
            connControl = new DB2ConnectionControl() { Dock = DockStyle.Fill, Margin = new System.Windows.Forms.Padding(0) };
            connControl.Change += ConnectionPanelChangeHandler;
            tableLayoutPanel1.Controls.Add(connControl, 0, 1);
            connControlDSD = new DB2ConnectionControlFreeForm() { Dock = DockStyle.Fill, Margin = new System.Windows.Forms.Padding(0) };
            connControlDSD.Visible = false;
            connControlDSD.Change += ConnectionPanelChangeHandler;
            tableLayoutPanel1.Controls.Add(connControlDSD, 0, 2);
            connControlConStr = new DB2ConnectionControlConnStr() { Dock = DockStyle.Fill, Margin = new System.Windows.Forms.Padding(0) };
            connControlConStr.Visible = false;
            connControlConStr.Change += ConnectionPanelChangeHandler;
            tableLayoutPanel1.Controls.Add(connControlConStr, 0, 3);
            ParentChanged += DB2ConnectionControlSwitch_ParentChanged;

            // Rescales the chooser row only at 200% DPI or above, and first divides by 1.25. For
            // example, a scale of 2.5 becomes 2.0, so ceConnString moves from (213,19) to (426,38)
            // and the row 0 height grows from 45 to 90.
            float scale = DpiHelper.GetDpiScale();
            if (scale >= 2.0F)
            {
                scale = scale / 1.25F;
                ceCatalog.Location = this.Scale(scale, ceCatalog.Location);
                ceCatalog.Size = this.Scale(scale, ceCatalog.Size);
                ceConnString.Location = this.Scale(scale, ceConnString.Location);
                ceConnString.Size = this.Scale(scale, ceCatalog.Size);
                ceFreeForm.Location = this.Scale(scale, ceFreeForm.Location);
                ceFreeForm.Size = this.Scale(scale, ceCatalog.Size);
                tableLayoutPanel1.RowStyles[0].Height = tableLayoutPanel1.RowStyles[0].Height * scale;
            }
        }

        /// <summary>
        /// Multiplies each coordinate and truncates toward zero through the int cast, so 19 * 1.6 =
        /// 30.4 becomes 30.
        /// </summary>
        private System.Drawing.Point Scale(float scale, System.Drawing.Point point)
        {
            return new System.Drawing.Point((int)(point.X * scale), (int)(point.Y * scale));
        }

        private System.Drawing.Size Scale(float scale, System.Drawing.Size point)
        {
            return new System.Drawing.Size((int)(point.Width * scale), (int)(point.Height * scale));
        }

        /// <summary>
        /// Set minimum size of parent window - optimized for connect to DB2 server. 
        /// If user wants to decrease size of Toad App window, scan for controls will be launched here. 
        /// </summary>
        /// <remarks>If form does not exist when user connects with select "Connect to database server using Data Server Driver configuration file" he will see 
        /// cropped window (because this UI is used by the Toad itself)</remarks>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Define no arguments</param>
        private void DB2ConnectionControlSwitch_ParentChanged(object sender, System.EventArgs e)
        {
            // Walks up at most 15 ancestors and stops at the first ConnectionPropertiesForm,
            // giving it a 360x690 minimum size. If the control has no parent, or no such form lies
            // within 15 levels, nothing changes.
            Control control = Parent;
            for (int i = 0; i < 15; i++)
            {
                if (control == null) break;
                if (control is Quest.Toad.ConnectionManager.ConnectionPropertiesForm)
                {
                    control.MinimumSize = new System.Drawing.Size(360, 690);
                    break;
                }
                if (control.Parent == null) break;
                control = control.Parent;
            }
        }

        /// <summary>
        /// Handle change of current connection panel (for tab appearance formation)
        /// </summary>
        private void ConnectionPanelChangeHandler(object sender, ConnectionPanelEventArgs e)
        {
            // Wraps the child panel's options in new event args, so listeners receive this switch
            // as the sender.
            OnChange(new ConnectionPanelEventArgs(e.ConnectionOptions));
        }
        public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            // A mediator that is not a DB2ConnectMediator leaves the UI untouched.
            var options = connectOptions as DB2ConnectMediator;
            if (options != null)
            {
                // A catalog method with an empty HostName is treated as a new connection. All
                // three panels are initialized and every method edit stays enabled, so the user
                // can switch between them freely.
                if (options.DB2ConnectionMethod == DB2ConnectionMethod.Catalog && string.IsNullOrEmpty(options.HostName))
                {
                    connControl.InitUI(connectOptions, displayStyle);
                    connControlDSD.InitUI(connectOptions, displayStyle);
                    connControlConStr.InitUI(connectOptions, displayStyle);
                }
                else if (options.DB2ConnectionMethod == DB2ConnectionMethod.FreeForm)
                {
                    // A saved free-form connection locks the method by disabling the other edits.
                    // Checking ceFreeForm raises ceNonCatalog_CheckedChanged, which makes the
                    // free-form panel visible, and only that panel is initialized.
                    ceCatalog.Enabled = false;
                    ceFreeForm.Checked = true;
                    ceConnString.Enabled = false;
                    connControlDSD.InitUI(connectOptions, displayStyle);
                }
                else if (options.DB2ConnectionMethod == DB2ConnectionMethod.CustomDefinedConnString)
                {
                    ceCatalog.Enabled = false;
                    ceConnString.Checked = true;
                    ceFreeForm.Enabled = false;
                    connControlConStr.InitUI(connectOptions, displayStyle);
                }
                else
                {
                    // Any other method, such as a saved catalog connection with a host, is locked
                    // to the catalog panel.
                    ceCatalog.Checked = true;
                    ceFreeForm.Enabled = false;
                    ceConnString.Enabled = false;
                    connControl.InitUI(connectOptions, displayStyle);
                }
            }
        }
        public override void RefreshUI(ConnectMediator connectOptions)
        {
            // Syncs the check edits from the mediator first, so the dispatch below goes to the
            // panel for the saved method. The final else branch also handles the case where no
            // edit is checked.
            RefreshConnectUsing(connectOptions);
            if (ceCatalog.Checked)
                connControl.RefreshUI(connectOptions);
            else if (ceFreeForm.Checked)
                connControlDSD.RefreshUI(connectOptions);
            else
                connControlConStr.RefreshUI(connectOptions);
        }
        public override void RefreshUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            RefreshConnectUsing(connectOptions);
            if (ceCatalog.Checked)
                connControl.RefreshUI(connectOptions, displayStyle);
            else if (ceFreeForm.Checked)
                connControlDSD.RefreshUI(connectOptions, displayStyle);
            else
                connControlConStr.RefreshUI(connectOptions, displayStyle);
            // Focus moves to the active panel only when a new connection is being added.
            if (displayStyle == ConnectionFormStyle.AddNewConnection)
            {
                if (ceCatalog.Checked)
                    ActiveControl = connControl;
                else if (ceFreeForm.Checked)
                    ActiveControl = connControlDSD;
                else ActiveControl = connControlConStr;
            }
        }
        /// <summary>
        /// connectOptions must be a DB2ConnectMediator here, because the cast result is used
        /// directly. Each branch sets the method after the panel has saved, so this value replaces
        /// anything the panel wrote.
        /// </summary>
        public override void SaveChanges(ConnectMediator connectOptions)
        {
            if (ceCatalog.Checked)
            {
                connControl.SaveChanges(connectOptions);
                DB2ConnectMediator options = connectOptions as DB2ConnectMediator;
                options.DB2ConnectionMethod = DB2ConnectionMethod.Catalog;
            }
            else if (ceFreeForm.Checked)
            {
                connControlDSD.SaveChanges(connectOptions);
                DB2ConnectMediator options = connectOptions as DB2ConnectMediator;
                // Both non-catalog methods also force the installation type to
                // DataServerDriverPackage. The catalog branch leaves whatever installation type
                // the catalog panel saved.
                options.DB2ConnectionType = DB2InstallationType.DataServerDriverPackage;
                options.DB2ConnectionMethod = DB2ConnectionMethod.FreeForm;
            }
            else
            {
                connControlConStr.SaveChanges(connectOptions);
                DB2ConnectMediator options = connectOptions as DB2ConnectMediator;
                options.DB2ConnectionType = DB2InstallationType.DataServerDriverPackage;
                options.DB2ConnectionMethod = DB2ConnectionMethod.CustomDefinedConnString;
            }
        }

        /// <summary>
        /// Set connection methods available by options
        /// </summary>
        private void RefreshConnectUsing(ConnectMediator connectOptions)
        {
            // Unlike InitUI, the new-connection case enables only ceCatalog and ceFreeForm and
            // leaves ceConnString's enabled state as it was. The saved cases check the saved
            // method's edit and disable ceCatalog, and leave the other edits unchanged.
            var options = connectOptions as DB2ConnectMediator;
            if (options != null)
            {
                if (options.DB2ConnectionMethod == DB2ConnectionMethod.Catalog && string.IsNullOrEmpty(options.HostName))
                {
                    //user has no saved connection
                    ceCatalog.Enabled = true;
                    ceFreeForm.Enabled = true;
                }
                else if (options.DB2ConnectionMethod == DB2ConnectionMethod.FreeForm)
                {
                    ceFreeForm.Enabled = true;
                    ceFreeForm.Checked = true;
                    ceCatalog.Enabled = false;
                }
                else if (options.DB2ConnectionMethod == DB2ConnectionMethod.CustomDefinedConnString)
                {
                    ceConnString.Enabled = true;
                    ceConnString.Checked = true;
                    ceCatalog.Enabled = false;
                }
                else
                {
                    ceCatalog.Checked = true;
                    ceCatalog.Enabled = true;
                    ceFreeForm.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Any choice other than catalog, including connection string, returns the free-form
        /// panel's text.
        /// </summary>
        public override string ToString()
        {
            if (!ceCatalog.Checked)
                return connControlDSD.ToString();
            return connControl.ToString();
        }
        /// <summary>
        /// Each handler acts only when its own edit becomes checked. The unchecked event from the
        /// previously selected edit does nothing, so each switch of method leaves exactly one panel
        /// visible.
        /// </summary>
        private void ceCatalog_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ceCatalog.Checked)
            {
                connControl.Visible = true;
                connControlDSD.Visible = false;
                connControlConStr.Visible = false;
            }
        }
        private void ceNonCatalog_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ceFreeForm.Checked)
            {
                connControl.Visible = false;
                connControlDSD.Visible = true;
                connControlConStr.Visible = false;
            }
        }

        private void ceConnString_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ceConnString.Checked)
            {
                connControl.Visible = false;
                connControlDSD.Visible = false;
                connControlConStr.Visible = true;
            }
        }
    }
}
