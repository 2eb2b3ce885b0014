/*
 * Runs the database pages of a DB2 LUW database wizard: attaching to the chosen instance, checking
 * each page's input as the user leaves it, and keeping the collation list and the tablespace
 * container grids matched to the chosen options. TestAttach runs the attach command and stores its
 * output in AttachInfo, then posts AttachThreadDone to the UI. AttachThreadDone reads the server
 * OS and version from that output, sets up the folder browser, fills the shared properties object
 * and the mediator, and moves the wizard forward. Each CloseFromNext handler sets e.Page either to
 * its own page, with error markers, or to the next page. The three tablespace property objects are
 * created when their tab is first shown and are dropped whenever automatic storage is toggled.
 */
namespace Quest.Toad.DB2.Wizards.DatabaseLUW
{
    using global::Quest.Toad;
    using global::Quest.Toad.ConnectionManager;
    using global::Quest.Toad.Controls.Wizard;
    using global::Quest.Toad.DB2;
    using global::Quest.Toad.DB2.Common;
    using global::Quest.Toad.DB2.Doe.Tablespace;
    using global::Quest.Toad.DB2.FTP;
    using global::Quest.Toad.DB2.Trl;
    using global::Quest.Toad.DB2Wrapper;
    using global::Quest.Toad.Db;
    using global::Quest.Toad.Gui;
    using global::Quest.Toad.Gui.Confirmations;
    using global::Quest.Toad.Security;
    using global::Quest.Toad.TreeList;
    using global::Quest.Toad.Util;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed partial class DatabaseWizard : BaseDialogForm
    {

        #region page2 Actions

        /// <summary>
        /// Reaches the UI thread through Global.BeginInvoke from TestAttach. It joins and clears
        /// AsyncThread, gives control back to the page, and then either reports the failure or
        /// parses AttachInfo and advances the wizard.
        /// </summary>
        private void AttachThreadDone(object sender, EventArgs e)
        {
            AsyncThread.Join();
            attachProgressBar.Visible = false;
            attachProgressBar.Properties.Stopped = true;
            AsyncThread = null;
            EnablePageDBName(true);
            // Empty output, or output that begins with an SQL message code after leading blanks,
            // counts as a failed attach; the raw text is appended to the dialog when there is any.
            if (String.IsNullOrEmpty(AttachInfo) || AttachInfo.TrimStart().StartsWith("SQL"))
            {
                String msg = String.Format(Global.GetString("Unable to attach to database server: {0}."), cbxNodes.Text);
                if (!String.IsNullOrEmpty(AttachInfo))
                {
                    msg += Environment.NewLine + Environment.NewLine;
                    msg += AttachInfo;
                }
                ConfirmationForm.Show(msg,
                    new ConfButtons(ConfirmationButtons.OK),
                    new ConfIcon(SystemIcons.Error),
                    new ConfCaption(Global.GetString("Toad")));

                // SQL30082N is treated as a credentials problem, so the user id and password boxes
                // get the error and focus instead of the node list.
                if (!String.IsNullOrEmpty(AttachInfo) && AttachInfo.TrimStart().StartsWith("SQL30082N"))
                {
                    errorProvider.SetError(txtCreateUserid, AttachInfo);
                    errorProvider.SetError(txtCreatePassword, AttachInfo);
                    if (txtCreateUserid.CanFocus)
                    {
                        txtCreateUserid.Focus();
                    }
                }
                else
                {
                    errorProvider.SetError(cbxNodes, Global.GetString("Cannot attach to target node"));
                    if (cbxNodes.CanFocus)
                    {
                        cbxNodes.Focus();
                    }
                }
            }
            else
            {
                // Parse server OS from attach message
                String version = AttachInfo;
                // The OS token runs from after the first '=' up to the next space, and the version
                // runs from there up to the next line break. For example, "Database server =
                // DB2/NT64 9.7.0" followed by a newline gives "DB2/NT64", which contains "/NT" and
                // so marks Windows, and "9.7.0" as the version.
                Int32 pos = version.IndexOf('=');
                if (pos >= 0)
                {
                    version = version.Substring(pos + 1).Trim();
                    pos = version.IndexOf(' ');
                    if (pos >= 0)
                    {
                        isWindows = version.Substring(0, pos).Contains("/NT");
                        if (isWindows)
                        {
                            // The path separator changes only for Windows; for other servers
                            // pathChar keeps its existing value.
                            pathChar = '\\';
                        }

                        // Parse server version from attach message
                        version = version.Substring(pos + 1).TrimStart();
                        pos = version.IndexOf(Environment.NewLine);
                        if (pos >= 0)
                        {
                            version = version.Substring(0, pos).TrimEnd();
                            // When no line break follows the version, instanceVersion is not
                            // assigned here, and the null check below reports a failure if it was
                            // never set.
                            instanceVersion = new DatabaseVersion(version);
                        }
                    }
                }

                if (instanceVersion == null)
                {
                    String msg = String.Format(Global.GetString("Unable to determine target database server version: {0}."), cbxNodes.Text);
                    if (!String.IsNullOrEmpty(AttachInfo))
                    {
                        msg += Environment.NewLine + Environment.NewLine;
                        msg += AttachInfo;
                    }
                    ConfirmationForm.Show(msg,
                        new ConfButtons(ConfirmationButtons.OK),
                        new ConfIcon(SystemIcons.Error),
                        new ConfCaption(Global.GetString("Toad")));

                    errorProvider.SetError(cbxNodes, Global.GetString("Cannot determine target node version"));
                    if (cbxNodes.CanFocus)
                    {
                        cbxNodes.Focus();
                    }
                }
                else
                {
                    // Store information required for the FTP browser.
                    FolderBrowserControl fb = fbEditor.Tag as FolderBrowserControl;
                    // Both buttons of each browse editor start out enabled. Button 1 is then
                    // turned off for an empty or LOCAL host name, and button 0 is turned off for a
                    // remote host that is not Windows.
                    fbDBPath.ButtonEdit.Properties.Buttons[0].Enabled = true;
                    fbDBPath.ButtonEdit.Properties.Buttons[1].Enabled = true;
                    fbEditor.Buttons[0].Enabled = true;
                    fbEditor.Buttons[1].Enabled = true;

                    fb.IsWindows = isWindows;
                    String hostname = nodeList[cbxNodes.Text];

                    if (fb == null || String.IsNullOrEmpty(hostname) || hostname == "LOCAL")
                    {
                        fbDBPath.ButtonEdit.Properties.Buttons[1].Enabled = false;
                        fbEditor.Buttons[1].Enabled = false;
                    }
                    else
                    {
                        if (!isWindows)
                        {
                            fbDBPath.ButtonEdit.Properties.Buttons[0].Enabled = false;
                            fbEditor.Buttons[0].Enabled = false;
                        }

                        // Credentials are copied into the browser only when the host changes, so
                        // attaching to the same host again leaves the browser's stored user id and
                        // password as they were.
                        if (fb.HostName != hostname)
                        {
                            fb.HostName = hostname;
                            fb.UserID = this.txtCreateUserid.Text;
                            fb.Password = this.txtCreatePassword.Text;
                        }
                    }

                    // Store properties to be bound to page3 only once.
                    if (properties == null)
                    {
                        // The properties object is created and bound to the grid once. A later
                        // attach to a different instance updates only Instance and Version, so the
                        // other values the user has edited are kept.
                        properties = new DatabaseProperties(cbxNodes.Text, instanceVersion.ToString(), TrlUtil.RealObjectName(txtDBName.Text));
                        DatabasePropertyGrid.SelectedObject = properties;
                    }
                    else if (properties.Instance != cbxNodes.Text)
                    {
                        properties.Instance = cbxNodes.Text;
                        properties.Version = instanceVersion.ToString();
                    }

                    // On version 8, any release below 8.2.2 (for example 8.1.x or 8.2.1) gets
                    // automatic storage cleared and locked; 8.2.2 and later leave the checkbox
                    // alone.
                    if (instanceVersion.Major == 8)
                    {
                        if (instanceVersion.Minor < 2 ||
                            (instanceVersion.Minor == 2 && instanceVersion.Revision < 2))
                        {
                            ckeAutomaticStorage.Checked = false;
                            ckeAutomaticStorage.Enabled = false;
                        }
                    }

                    // propgate selection to the next panel.
                    properties.IsAutoStorageEnabled = ckeAutomaticStorage.Checked;

                    // The mediator's database is the catalog alias when one is given, and
                    // otherwise the database name; TrlUtil.RealObjectName is applied to both.
                    if (string.IsNullOrEmpty(txtCatalogAs.Text))
                    {
                        mediator.Database = TrlUtil.RealObjectName(txtDBName.Text);
                    }
                    else
                    {
                        mediator.Database = TrlUtil.RealObjectName(txtCatalogAs.Text);
                    }

                    mediator.UserName = txtCreateUserid.Text;
                    mediator.Password = txtCreatePassword.Text;

                    mediator.LUWInstance = cbxNodes.Text;
                    mediator.HostName = nodeList[cbxNodes.Text];

                    mediator.GroupPath = "DB2";

                    // The handler is detached around wizard.Next so that this programmatic advance
                    // does not run the page's close handler again. It is attached again afterwards
                    // for later Next clicks.
                    pageDBName.CloseFromNext -= this.pageDBName_CloseFromNext;
                    wizard.Next();
                    pageDBName.CloseFromNext += this.pageDBName_CloseFromNext;
                }
            }
        }

        /// <summary>
        /// Enables or disables the instance, credential, name and alias inputs together with the
        /// wizard's Next, Back and Cancel buttons. AttachThreadDone passes true to give control
        /// back once the attach has finished.
        /// </summary>
        private void EnablePageDBName(Boolean enable)
        {
            lblInstance.Enabled = enable;
            cbxNodes.Enabled = enable;
            lblCreateUserid.Enabled = enable;
            txtCreateUserid.Enabled = enable;
            lblCreatePassword.Enabled = enable;
            txtCreatePassword.Enabled = enable;
            lblDBName.Enabled = enable;
            txtDBName.Enabled = enable;
            lblAlias.Enabled = enable;
            txtCatalogAs.Enabled = enable;

            wizard.NextEnabled = enable;
            wizard.BackEnabled = enable;
            wizard.CancelEnabled = enable;
        }

        /// <summary>
        /// Runs the CLP attach for the selected node and hands the result to AttachThreadDone. A
        /// password is sent only when a user id is given. Any exception is swallowed, which leaves
        /// AttachInfo unchanged, and the callback is still posted.
        /// </summary>
        private void TestAttach()
        {
            try
            {
                String userid = txtCreateUserid.Text;
                String password = String.Empty;
                if (!String.IsNullOrEmpty(userid))
                {
                    password = txtCreatePassword.Text;
                }
                AttachInfo = CommandExec.ExecCmd(String.Empty, DB2CLPServer.Required.Attach, String.Empty, cbxNodes.Text,
                    userid, password, String.Empty);
            }
            catch
            {
            }

            // The callback is posted only while the main form exists. Otherwise AttachThreadDone
            // never runs, and the page controls stay in whatever state the caller left them.
            if (Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(AttachThreadDone), new object[] { this, new EventArgs() });
            }
        }

        #endregion

        #region Wizard 3

        /// <summary>
        /// Back from the database name page always returns directly to the welcome page.
        /// </summary>
        private void pageDBName_CloseFromBack(object sender, PageEventArgs e)
        {
            e.Page = pageWelcome;
        }

        #endregion

        #region Wizard 4

        /// <summary>
        /// An empty alias list shows a warning and closes the whole wizard, because there is no
        /// catalogued database to choose.
        /// </summary>
        private void pageDBAlias_ShowFromNext(object sender, EventArgs e)
        {
            if (cbxAliasName.Properties.Items.Count <= 0)
            {
                ConfirmationForm.Show(Global.GetString("No LUW datbases exist in the catalog."),
                new ConfButtons(ConfirmationButtons.OK),
                new ConfIcon(SystemIcons.Warning),
                new ConfCaption(Global.GetString("Toad")));
                this.Close();
            }
            else
            {
                pageDBAlias_Focus();
            }
        }

        private void pageDBAlias_ShowFromBack(object sender, EventArgs e)
        {
            pageDBAlias_Focus();
        }

        /// <summary>
        /// Collects every error before deciding where to go: focus goes to the first bad field and
        /// the wizard stays on this page. A user id without a password is rejected. Valid input
        /// jumps straight to the script page.
        /// </summary>
        private void pageDBAlias_CloseFromNext(object sender, PageEventArgs e)
        {
            Control retFocus = null;

            errorProvider.Clear();

            if (String.IsNullOrEmpty(cbxAliasName.Text))
            {
                errorProvider.SetError(cbxAliasName, Global.GetString("Database alias name not provided"));
                if (retFocus == null)
                {
                    retFocus = cbxAliasName;
                }
            }
            if (!String.IsNullOrEmpty(txtDropUserid.Text)
                && String.IsNullOrEmpty(txtDropPassword.Text))
            {
                errorProvider.SetError(txtDropPassword, Global.GetString("Password not provided for userid"));
                if (retFocus == null)
                {
                    retFocus = txtDropPassword;
                }
            }

            if (retFocus != null)
            {
                e.Page = pageDBAlias;
                if (retFocus.CanFocus)
                {
                    retFocus.Focus();
                }
            }
            else
            {
                e.Page = pageScript;
            }
        }

        /// <summary>
        /// Back from the alias page always returns directly to the welcome page.
        /// </summary>
        private void pageDBAlias_CloseFromBack(object sender, PageEventArgs e)
        {
            e.Page = pageWelcome;
        }

        /// <summary>
        /// Focuses the alias box when no alias is selected; otherwise it focuses the drop user id
        /// box, which is the next field to fill.
        /// </summary>
        private void pageDBAlias_Focus()
        {
            Control setFocus;
            if (cbxAliasName.SelectedIndex < 0)
            {
                setFocus = cbxAliasName;
            }
            else
            {
                setFocus = txtDropUserid;
            }

            if (setFocus.CanFocus)
            {
                setFocus.Focus();
            }
        }

        #endregion

        #region Wizard 8 (Page4) - DB Stuff

        /// <summary>
        /// Checks the length limits first: the database path may have at most 215 characters and
        /// each storage path at most 175. The loop stops at the first storage path that is too
        /// long, and the whole list carries the error. Any failure keeps the user on this page.
        /// </summary>
        private void pageDBPaths_CloseFromNext(object sender, PageEventArgs e)
        {
            Control retFocus = null;

            errorProvider.Clear();
            if (fbDBPath.ButtonEdit.Text.Length > 215)
            {
                errorProvider.SetError(fbDBPath, Global.GetString("Database path exceeds 215 characters"));
                retFocus = fbDBPath;
            }
            foreach (TreeListNode pathNode in pathList.Nodes)
            {
                if (pathNode[0].ToString().Length > 175)
                {
                    errorProvider.SetError(pathList, Global.GetString("Storage path exceeds 175 characters"));
                    if (retFocus == null)
                    {
                        retFocus = pathList;
                    }
                    break;
                }
            }
            if (retFocus != null)
            {
                if (retFocus.CanFocus)
                {
                    retFocus.Focus();
                }
                e.Page = pageDBPaths;
                return;
            }

            // Repair Database Path for Windows
            if (isWindows &&
                !String.IsNullOrEmpty(fbDBPath.ButtonEdit.Text))
            {
                Int32 pos = fbDBPath.ButtonEdit.Text.IndexOf('\\');
                Int32 colon = pos;
                // A Windows path whose first backslash is not right after a colon is cut at the
                // first backslash or colon, whichever comes first. "data\db" becomes "data" and
                // "X:foo\bar" becomes "X:". "C:\db", "D:" and paths that begin with a backslash
                // pass unchanged. After a cut the user stays on the page, and the next click on
                // Next checks the shortened path again.
                if (pos > 0 &&
                    fbDBPath.ButtonEdit.Text[colon - 1] != ':')
                {
                    String path = fbDBPath.ButtonEdit.Text;
                    colon = path.IndexOfAny(new char[] { '\\', ':' });
                    if (path[colon] == '\\')
                    {
                        fbDBPath.ButtonEdit.Text = path.Substring(0, colon);
                    }
                    else
                    {
                        fbDBPath.ButtonEdit.Text = path.Substring(0, colon + 1);
                    }
                    ConfirmationForm.Show(Global.GetString("NT database path must identify a drive. Truncating path."),
                        new ConfButtons(ConfirmationButtons.OK),
                        new ConfIcon(SystemIcons.Warning),
                        new ConfCaption(Global.GetString("Toad")));
                    errorProvider.SetError(fbDBPath, Global.GetString("Database path truncated. Click next to verify and continue."));
                    if (fbDBPath.CanFocus)
                    {
                        fbDBPath.Focus();
                    }
                    e.Page = pageDBPaths;
                    return;
                }
            }
        
            e.Page = pageDBProperties;
        }

        /// <summary>
        /// Toggling automatic storage enables or disables the storage path list and its buttons. It
        /// also drops all three tablespace property objects, so TSTabControl_SelectedIndexChanged
        /// rebuilds them from the new setting the next time a tab is shown.
        /// </summary>
        private void ckeAutomaticStorage_CheckedChanged(object sender, EventArgs e)
        {
            pathList.Enabled = ckeAutomaticStorage.Checked;
            btnRemovePath.Enabled = btnAddPath.Enabled
                = btnPathMoveDown.Enabled = btnPathMoveUp.Enabled = ckeAutomaticStorage.Checked;

            properties.IsAutoStorageEnabled = this.ckeAutomaticStorage.Checked;
            catTSProperties = userTSProperties = tempTSProperties = null;
        }

        /// <summary>
        /// Shared folder-browser editor. Its text goes into column 0 of the focused storage path
        /// row, or into column 1 of the focused container row in the list on the selected
        /// tablespace tab. Nothing is written when no row is focused or when some other page is
        /// showing.
        /// </summary>
        private void fbEditor_EditValueChanged(object sender, EventArgs e)
        {
            ButtonEdit fbText = sender as ButtonEdit;
            if (fbText == null)
            {
                return;
            }

            TreeListNode focusedNode;

            if (wizard.Page == pageDBPaths)
            {
                focusedNode = pathList.FocusedNode;
                if (focusedNode != null)
                {
                    focusedNode[0] = fbText.Text;
                }
            }
            else if (wizard.Page == pageDBTS)
            {
                if (TSTabControl.SelectedTab == tabCatTS)
                {
                    focusedNode = catTSContainerList.FocusedNode;
                }
                else if (TSTabControl.SelectedTab == tabUserTS)
                {
                    focusedNode = userTSContainerList.FocusedNode;
                }
                else if (TSTabControl.SelectedTab == tabTempTS)
                {
                    focusedNode = tempTSContainerList.FocusedNode;
                }
                else
                {
                    focusedNode = null;
                }

                if (focusedNode != null)
                {
                    focusedNode[1] = fbText.Text;
                }
            }
        }

        private void btnAddPath_Click(object sender, EventArgs e)
        {
            // Path list buttons hand their work to the shared list helpers; a new path row starts
            // with an empty string in its only value.
            btnAdd_Click(pathList, new object[] { String.Empty });
        }

        private void btnRemovePath_Click(object sender, EventArgs e)
        {
            btnRemove_Click(pathList);
        }

        private void btnPathMoveUp_Click(object sender, EventArgs e)
        {
            btnMoveUp_Click(pathList);
        }

        private void btnPathMoveDown_Click(object sender, EventArgs e)
        {
            btnMoveDown_Click(pathList);
        }

        private void pathList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Keeps the move up and move down buttons of the path list in step with the row that
            // has focus.
            focusedNodeChanged(pathList, btnPathMoveUp, btnPathMoveDown);
        }

        #endregion

        #region Wizard 9 (Page5) - DB Parms

        private void pageDBProperties_ShowFromNext(object sender, EventArgs e)
        {
            // Rebuilds the collation list each time the page is entered from Next, so that it
            // matches the codeset and the server version.
            txtCodeset_TextChanged(null, null);
        }

        private void pageDBProperties_CloseFromNext(object sender, PageEventArgs e)
        {
            // Before the tablespace page opens, its selected tab is refreshed, which creates that
            // tab's property object if it does not exist yet.
            this.TSTabControl_SelectedIndexChanged(null, null);
            e.Page = pageDBTS;
        }

        /// <summary>
        /// Rebuilds the collation choices from the codeset, comparing case-insensitively. "utf-8"
        /// gives COMPATIBILITY, IDENTITY, IDENTITY_16BIT, UCA400_NO, UCS400_LSK on V9.5 and later,
        /// UCA400_LTH, NLSCHAR, and SYSTEM only on V9.1 and later. A codeset that is not UTF gives
        /// COMPATIBILITY, IDENTITY, NLSCHAR and SYSTEM.
        /// </summary>
        private void txtCodeset_TextChanged(object sender, EventArgs e)
        {
            Boolean isUTF = txtCodeset.Text.ToUpperInvariant().StartsWith("UTF");
            cbxCollate.Properties.Items.BeginUpdate();
            cbxCollate.Properties.Items.Clear();
            cbxCollate.Properties.Items.Add("COMPATIBILITY");
            cbxCollate.Properties.Items.Add("IDENTITY");
            if (isUTF)
            {
                cbxCollate.Properties.Items.Add("IDENTITY_16BIT");
                cbxCollate.Properties.Items.Add("UCA400_NO");
                if (properties.IsV95Plus)
                {
                    cbxCollate.Properties.Items.Add("UCS400_LSK");
                }
                cbxCollate.Properties.Items.Add("UCA400_LTH");
            }
            cbxCollate.Properties.Items.Add("NLSCHAR");
            if (properties.IsV91Plus || !isUTF)
            {
                cbxCollate.Properties.Items.Add("SYSTEM");
            }
            cbxCollate.Properties.Items.EndUpdate();

            // Don't allow SYSTEM if UTF-8 specified, nor IDENTITY without it.
            if ((isUTF && cbxCollate.Text == "SYSTEM")
                || (!isUTF && cbxCollate.Text == "IDENTITY"))
            {
                cbxCollate.Text = String.Empty;
            }
            // A blank value, or typed text that matches no list item, falls back to IDENTITY for
            // UTF codesets and to SYSTEM for all others.
            if (cbxCollate.SelectedIndex < 0 || String.IsNullOrEmpty(cbxCollate.Text))
            {
                if (isUTF)
                {
                    cbxCollate.Text = "IDENTITY";
                }
                else
                {
                    cbxCollate.Text = "SYSTEM";
                }
            }
            // Free typing is allowed only on V9.5 and later with a UTF codeset; in every other
            // case the value must be picked from the list.
            if (properties.IsV95Plus && isUTF)
            {
                cbxCollate.Properties.TextEditStyle = TextEditStyles.Standard;
            }
            else
            {
                cbxCollate.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            }
        }

        #endregion

        #region Wizard 10 (Page6) - Tablespaces

        /// <summary>
        /// Checks the catalog, user and temporary tablespaces in that order, marking each one that
        /// fails. Each check also sets that tablespace's specify flag. The tab of the first failing
        /// tablespace is selected and the wizard stays on this page; if none fails it moves on to
        /// the parameters page.
        /// </summary>
        private void pageDBTS_CloseFromNext(object sender, PageEventArgs e)
        {
            String errMsg;
            Control retFocus = null;

            errorProvider.Clear();

            // The defaults are built from the same database properties, so a tablespace counts as
            // customized only when it differs from what those properties produce.
            DatabaseTSProperties defaults = new DatabaseTSProperties(properties);

            // Test each of the tablespaces, one of each type
            if ((errMsg = inspectTSProperties(catTSProperties, defaults, catTSContainerList, out specifyCatTS)) != null)
            {
                errorProvider.SetError(catTSContainerList, errMsg);
                retFocus = catTSContainerList;
                TSTabControl.SelectedTab = tabCatTS;
            }
            if ((errMsg = inspectTSProperties(userTSProperties, defaults, userTSContainerList, out specifyUserTS)) != null)
            {
                errorProvider.SetError(userTSContainerList, errMsg);
                if (retFocus == null)
                {
                    retFocus = userTSContainerList;
                    TSTabControl.SelectedTab = tabUserTS;
                }
            }
            if ((errMsg = inspectTSProperties(tempTSProperties, defaults, tempTSContainerList, out specifyTempTS)) != null)
            {
                errorProvider.SetError(tempTSContainerList, errMsg);
                if (retFocus == null)
                {
                    retFocus = tempTSContainerList;
                    TSTabControl.SelectedTab = tabTempTS;
                }
            }

            if (retFocus != null)
            {
                e.Page = pageDBTS;
            }
            else
            {
                e.Page = pageDBParms;
            }
        }

        /// <summary>
        /// Returns null when there is nothing to check: a tablespace whose tab was never opened has
        /// null properties, and one that matches the defaults with no enabled containers is left at
        /// its defaults. Otherwise specify is set and the checks run in order, and the first
        /// failure is returned. Container locations in column 1 are required and may have at most
        /// 240 characters. Sizes in column 2 are checked only when the list is enabled and that
        /// column is visible.
        /// </summary>
        private String inspectTSProperties(DatabaseTSProperties TSProperties, DatabaseTSProperties defaultTS, ToadTreeList TSContainers, out Boolean specify)
        {
            String errMsg = null;

            specify = false;

            if (TSProperties == null || TSContainers == null)
            {
                return null;
            }

            Boolean isDevice = TSContainers.Enabled && TSContainers.Columns[2].Visible;

            if (!TSProperties.Equals(defaultTS)
                || (TSContainers.Enabled && TSContainers.Nodes.Count > 0))
            {
                // Only specify this bit of the create database command if it was customized.
                specify = true;

                Int64 extentSize = TablespaceProperties.XlateSizeText(TSProperties.ExtentSize, properties.Pagesize);
                Int64 pageBytes = TablespaceProperties.XlatePageSize(properties.Pagesize);
                // The extent must come to between 2 and 256 pages. If the two translations give
                // 131072 and 4096, extentPages is 32 and is accepted; 4096 and 4096 give 1, which
                // is rejected. Integer division drops any remainder.
                Int64 extentPages = extentSize / pageBytes;
                if (extentPages < 2 || extentPages > 256)
                {
                    errMsg = extentMsg;
                }
                else if (TSProperties.PrefetchSize != GlobalString.Automatic
                    && !PrefetchSizePropertyControl.ValidatePrefetchSize(TSProperties.PrefetchSize))
                {
                    errMsg = prefetchMsg;
                }
                else if (TSContainers.Enabled)
                {
                    if (TSContainers.Nodes.Count <= 0)
                    {
                        errMsg = containerMsg;
                    }
                    else
                    {
                        foreach (TreeListNode node in TSContainers.Nodes)
                        {
                            if (String.IsNullOrEmpty(node[1].ToString()))
                            {
                                errMsg = locMsg;
                                break;
                            }
                            if (node[1].ToString().Length > 240)
                            {
                                errMsg = locLengthMsg;
                                break;
                            }
                            if (isDevice)
                            {
                                String cSize = node[2].ToString().Trim();
                                if (String.IsNullOrEmpty(cSize)
                                    || !ContainerSizePropertyControl.ValidateContainerSize(cSize))
                                {
                                    errMsg = sizeMsg;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return errMsg;
        }

        private void TSTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For the selected tab, the property object is created and bound to its grid on first
            // use, with an update handler attached. The container list and its buttons can be
            // edited unless automatic storage is on and ManagedByAuto is AUTOMATIC. The type and
            // size columns are shown only when the tablespace is managed by DATABASE under the
            // current storage mode.
            if (TSTabControl.SelectedTab == tabCatTS)
            {
                if (catTSProperties == null)
                {
                    catTSProperties = new DatabaseTSProperties(properties);
                    catTSProperties.PropertiesUpdated += this.ContainerPropertiesUpdated;
                    catTSPropertyGrid.SelectedObject = catTSProperties;
                }

                Boolean isEditable = !properties.IsAutoStorageEnabled || catTSProperties.ManagedByAuto != TSManagedByAuto.AUTOMATIC;
                catTSContainerList.Enabled = btnCatTSAdd.Enabled = btnCatTSRemove.Enabled
                    = btnCatTSMoveUp.Enabled = btnCatTSMoveDown.Enabled = isEditable;

                focusedNodeChanged(catTSContainerList, btnCatTSMoveUp, btnCatTSMoveDown);
                catTSColumnContainerType.Visible = catTSColumnContainerSize.Visible =
                    (!properties.IsAutoStorageEnabled && catTSProperties.ManagedBy == TSManagedBy.DATABASE)
                    || (properties.IsAutoStorageEnabled && catTSProperties.ManagedByAuto == TSManagedByAuto.DATABASE);
            }
            else if (TSTabControl.SelectedTab == tabUserTS)
            {
                // Same steps for the user tablespace tab, using its own property object, grid,
                // list and buttons.
                if (userTSProperties == null)
                {
                    userTSProperties = new DatabaseTSProperties(properties);
                    userTSProperties.PropertiesUpdated += this.ContainerPropertiesUpdated;
                    userTSPropertyGrid.SelectedObject = userTSProperties;
                }

                Boolean isEditable = !properties.IsAutoStorageEnabled || userTSProperties.ManagedByAuto != TSManagedByAuto.AUTOMATIC;
                userTSContainerList.Enabled = btnUserTSAdd.Enabled = btnUserTSRemove.Enabled
                    = btnUserTSMoveUp.Enabled = btnUserTSMoveDown.Enabled = isEditable;

                focusedNodeChanged(userTSContainerList, btnUserTSMoveUp, btnUserTSMoveDown);
                userTSColumnContainerType.Visible = userTSColumnContainerSize.Visible =
                    (!properties.IsAutoStorageEnabled && userTSProperties.ManagedBy == TSManagedBy.DATABASE)
                    || (properties.IsAutoStorageEnabled && userTSProperties.ManagedByAuto == TSManagedByAuto.DATABASE);
            }
            else if (TSTabControl.SelectedTab == tabTempTS)
            {
                // Same steps for the temporary tablespace tab, using its own property object,
                // grid, list and buttons.
                if (tempTSProperties == null)
                {
                    tempTSProperties = new DatabaseTSProperties(properties);
                    tempTSProperties.PropertiesUpdated += this.ContainerPropertiesUpdated;
                    tempTSPropertyGrid.SelectedObject = tempTSProperties;
                }

                Boolean isEditable = !properties.IsAutoStorageEnabled || tempTSProperties.ManagedByAuto != TSManagedByAuto.AUTOMATIC;
                tempTSContainerList.Enabled = btnTempTSAdd.Enabled = btnTempTSRemove.Enabled
                    = btnTempTSMoveUp.Enabled = btnTempTSMoveDown.Enabled = isEditable;

                focusedNodeChanged(tempTSContainerList, btnTempTSMoveUp, btnTempTSMoveDown);
                tempTSColumnContainerType.Visible = tempTSColumnContainerSize.Visible =
                    (!properties.IsAutoStorageEnabled && tempTSProperties.ManagedBy == TSManagedBy.DATABASE)
                    || (properties.IsAutoStorageEnabled && tempTSProperties.ManagedByAuto == TSManagedByAuto.DATABASE);
            }
        }

        /// <summary>
        /// Subscribed to the PropertiesUpdated event of each tablespace property object, so any
        /// change to a tablespace property recomputes the selected tab's editing state and column
        /// visibility.
        /// </summary>
        private void ContainerPropertiesUpdated(object sender, EventArgs e)
        {
            TSTabControl_SelectedIndexChanged(null, null);
        }

        #endregion
    }
}
