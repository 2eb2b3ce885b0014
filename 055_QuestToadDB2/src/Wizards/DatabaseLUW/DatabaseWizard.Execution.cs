/*
 * Runs the wizard's CREATE or DROP DATABASE step and handles the pages after it.
 * pageScript_CloseFromNext starts ExecuteCreate or ExecuteDrop on a worker thread and disables
 * navigation. The worker fills createResult, grantsResult or dropResult and sets executeComplete,
 * then posts ExecuteThreadDone to the UI thread. ExecuteThreadDone joins the thread, shows the
 * output and moves the wizard on. Later pages either add a Toad connection for the new database or
 * remove connections that name the dropped one. FillCNS2DBTS turns one tablespace's settings and
 * its container grid into a CNS2 definition, and the remaining helpers edit the container grids
 * and dispose the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Customization;
using DevExpress.XtraTreeList.Nodes;
using DorleRia.Schema.DB2;
using DorleRia.Schema.DB2.DBModel;
using Quest.FastData;
using Quest.Toad.BM.Controls;
using Quest.Toad.Common;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Controls;
using Quest.Toad.Controls.ModernProgressBar;
using Quest.Toad.Controls.Tooltip;
using Quest.Toad.Controls.Wizard;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Doe.BufferPool;
using Quest.Toad.DB2.Doe.Schema;
using Quest.Toad.DB2.Doe.Storage.Path;
using Quest.Toad.DB2.Doe.Tablespace;
using Quest.Toad.DB2.Doe.Tablespace.AutoStorage;
using Quest.Toad.DB2.Doe.Tablespace.DMS;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Gui;
using Quest.Toad.Grouping;
using Quest.Toad.Plugin;
using Quest.Toad.TreeList;
using Quest.Toad.Util;
using Quest.Toad.Windows.MultiDB2ScriptExec;

namespace Quest.Toad.DB2.Wizards.DatabaseLUW
{
    public sealed partial class DatabaseWizard : BaseDialogForm
    {
        #region Variables and Constructors

        #endregion Variables and Constructors

        #region Methods

        #region Databases

        /// <summary>
        /// Builds a tablespace definition from the edited properties and the container tree list.
        /// With automatic storage enabled the type comes from ManagedByAuto, otherwise from
        /// ManagedBy. Any value no case matches leaves Using at its default.
        /// </summary>
        private CNS2Database.CNS2TSDefinition FillCNS2DBTS(DatabaseTSProperties TSProperties, ToadTreeList TSContainers)
        {
            var CNS2DBTS = new CNS2Database.CNS2TSDefinition();
            if (properties.IsAutoStorageEnabled)
            {
                switch(TSProperties.ManagedByAuto)
                {
                    case Quest.Toad.DB2.Doe.Tablespace.TSManagedByAuto.AUTOMATIC:
                        {
                            CNS2DBTS.Using = CNS2Database.CNS2TSDefinition.TSManagedBy.Automatic;
                            break;
                        }
                    case Quest.Toad.DB2.Doe.Tablespace.TSManagedByAuto.DATABASE:
                        {
                            CNS2DBTS.Using = CNS2Database.CNS2TSDefinition.TSManagedBy.Database;
                            break;
                        }
                    case Quest.Toad.DB2.Doe.Tablespace.TSManagedByAuto.SYSTEM:
                        {
                            CNS2DBTS.Using = CNS2Database.CNS2TSDefinition.TSManagedBy.System;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                    
            }
            else
            {
                switch(TSProperties.ManagedBy)
                {
                    case Quest.Toad.DB2.Doe.Tablespace.TSManagedBy.DATABASE:
                        {
                            CNS2DBTS.Using = CNS2Database.CNS2TSDefinition.TSManagedBy.Database;
                            break;
                        }
                    case Quest.Toad.DB2.Doe.Tablespace.TSManagedBy.SYSTEM:
                        {
                            CNS2DBTS.Using = CNS2Database.CNS2TSDefinition.TSManagedBy.System;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            // If ExtentSize is empty or not an integer, Extentsize stays unset rather than
            // failing.
            int iTemp;
            if (int.TryParse(TSProperties.ExtentSize, out iTemp))
            {
                CNS2DBTS.Extentsize = iTemp;
            }
            // An AUTOMATIC prefetch size is stored as a SizeExt cast from -1, not as a parsed
            // size.
            if (TSProperties.PrefetchSize == GlobalString.Automatic)
            {
                CNS2DBTS.Prefetchsize = (SizeExt)(-1);
            }
            else
            {
                CNS2DBTS.Prefetchsize = TablespaceEditorForm.GenerateSizeExt(TSProperties.PrefetchSize);
            }
            CNS2DBTS.Transferrate = Convert.ToDouble(TSProperties.TransferRate);
            CNS2DBTS.Overhead = Convert.ToDouble(TSProperties.Overhead);
            CNS2DBTS.Caching = TSProperties.FSCaching;
            // InitialSize is applied only when the tablespace ends up managed by Automatic, so a
            // value typed for DATABASE or SYSTEM is ignored.
            if (CNS2DBTS.Using == CNS2Database.CNS2TSDefinition.TSManagedBy.Automatic && !string.IsNullOrEmpty(TSProperties.InitialSize))
            {
                CNS2DBTS.Initialize = TablespaceEditorForm.GenerateSizeExt(TSProperties.InitialSize);
            }
            var TempSetting = TSProperties.AutoResize;
            CNS2DBTS.Autoresize = TempSetting;
            // Increase and maximum sizes are read only while auto-resize is on.
            if (TempSetting)
            {
                if (!string.IsNullOrEmpty(TSProperties.IncreaseSize))
                {
                    var TempString = TSProperties.IncreaseSize;
                    // A trailing percent symbol uses the current culture's symbol. For example,
                    // "10%" gives SizeExt(10, Percent). If the number in front does not parse as a
                    // long, Increasesize is left unset.
                    var Percent = System.Windows.Forms.Application.CurrentCulture.NumberFormat.PercentSymbol;
                    if (TempString.EndsWith(Percent))
                    {
                        TempString = TempString.Substring(0, TempString.Length - Percent.Length);
                        long TempNumber = 0;
                        if (long.TryParse(TempString, out TempNumber))
                        {
                            CNS2DBTS.Increasesize = new SizeExt(TempNumber, SizeMarkerInd.Percent);
                        }
                    }
                    else
                    {
                        CNS2DBTS.Increasesize = TablespaceEditorForm.GenerateSizeExt(TSProperties.IncreaseSize);
                    }
                }
                if (!string.IsNullOrEmpty(TSProperties.MaxSize))
                {
                    // The None choice for the maximum size is stored as SizeExt(-1).
                    if (TSProperties.MaxSize == GlobalString.None)
                    {
                        CNS2DBTS.Maxsize = new SizeExt(-1);
                    }
                    else
                    {
                        CNS2DBTS.Maxsize = TablespaceEditorForm.GenerateSizeExt(TSProperties.MaxSize);
                    }
                }
            }
            // Column 0 holds the container type ("File" or anything else as a device), column 1
            // the container path, and column 2 the size when it is shown.
            if (TSContainers.Enabled)
            {
                // A visible size column sends containers to DBUsingParams with page counts.
                // Otherwise only their paths go into Containers.
                var AllowPageCount = TSContainers.Columns[2].Visible;
                foreach (TreeListNode TempContainer in TSContainers.Nodes)
                {
                    // Rows with an empty container path are skipped.
                    if (!string.IsNullOrEmpty(TempContainer[1].ToString()))
                    {
                        CNS2Database.CNS2TSDefinition.DBUsingParamsStr CNSContainers = new CNS2Database.CNS2TSDefinition.DBUsingParamsStr();
                       
                        if (TempContainer[0].ToString() == "File")
                        {
                            CNSContainers.Type = CNS2Database.CNS2TSDefinition.TSContainerType.FILE;
                        }
                        else
                        {
                            CNSContainers.Type = CNS2Database.CNS2TSDefinition.TSContainerType.DEVICE;
                        }
                        CNSContainers.ContainerString = TempContainer[1].ToString();
                        if (AllowPageCount)
                        {
                          // When the size column is visible, a row whose size cell is empty is
                          // left out entirely, not added without a size.
                          if (!string.IsNullOrEmpty(TempContainer[2].ToString()))
                          {
                            long pagesize = TablespaceProperties.XlatePageSize(properties.Pagesize);
                            long usedsize = TablespaceProperties.XlateSizeText(TempContainer[2].ToString(), properties.Pagesize);
                            // Rounds up to whole pages. For example, a size of 10000 against a
                            // page size of 4096 gives 2 with remainder 1808, so 3 pages.
                            int numPage = (int)(usedsize / pagesize);
                            if ((usedsize % pagesize) > 0)
                              numPage++;
                            CNSContainers.NumberOfPage = numPage;
                            CNS2DBTS.DBUsingParams.Add(CNSContainers);
                          }
                        }
                        else
                        {
                          CNS2DBTS.Containers.Add(TempContainer[1].ToString());
                        }
                    }
                }
            }
            return CNS2DBTS;
        }

        /// <summary>
        /// Starts the create or drop script in the background. executeComplete is reset so an
        /// earlier run cannot mark this one successful. The default look and feel is captured here,
        /// on the UI thread, so the worker can apply it before showing the grants dialog.
        /// </summary>
        private void pageScript_CloseFromNext(object sender, PageEventArgs e)
        {
            executeComplete = false;
            defaultLookAndFeel = UserLookAndFeel.Default;

            if (actionType == ActionType.Create)
            {
                AsyncThread = Quest.Toad.Plugin.Plugin.CreateThread(new ThreadStart(ExecuteCreate));
            }
            else
            {
                AsyncThread = Quest.Toad.Plugin.Plugin.CreateThread(new ThreadStart(ExecuteDrop));
            }

            lblScriptExecute.Visible = false;
            scriptProgressBar.Text = Global.GetString("Executing script...");
            scriptProgressBar.Visible = true;
            scriptProgressBar.Properties.Stopped = false;

            // Navigation stays disabled until ExecuteThreadDone re-enables it, so the user cannot
            // start a second run or leave mid-execution.
            wizard.NextEnabled = false;
            wizard.BackEnabled = false;
            wizard.CancelEnabled = false;

            AsyncThread.Start();

            // Keeps the wizard on the script page. The move to the results page happens later,
            // from ExecuteThreadDone.
            e.Page = pageScript;
        }

        /// <summary>
        /// Runs on the UI thread after the worker posts it through Global.BeginInvoke. Join
        /// therefore returns quickly, because the worker posts this as its last step.
        /// </summary>
        private void ExecuteThreadDone(object sender, EventArgs e)
        {
            AsyncThread.Join();

            defaultLookAndFeel = null;

            lblScriptExecute.Visible = true;
            scriptProgressBar.Visible = false;
            scriptProgressBar.Properties.Stopped = true;

            wizard.NextEnabled = true;
            wizard.BackEnabled = true;
            wizard.CancelEnabled = true;

            AsyncThread = null;

            string result = string.Empty;
            if (actionType == ActionType.Create)
            {
                result = createResult;

                // Makes the text end with a newline. Grant output, when there is any, follows
                // after one blank line.
                if (!result.EndsWith(Environment.NewLine)) result += Environment.NewLine;
                if (!string.IsNullOrEmpty(grantsResult))
                    result += Environment.NewLine + grantsResult;
            }
            else
            {
                result = dropResult;
                if (!result.EndsWith(Environment.NewLine)) result += Environment.NewLine;
            }
            memoScriptResults.Text = result;

            // The handler is detached around wizard.Next() so this programmatic advance does not
            // restart the script. It is reattached so a later Next from the script page runs it
            // again.
            pageScript.CloseFromNext -= new PageEventHandler(pageScript_CloseFromNext);
            wizard.Next();
            pageScript.CloseFromNext += new PageEventHandler(pageScript_CloseFromNext);
        }

        /// <summary>
        /// Worker-thread body for CREATE DATABASE, followed by the optional grants script.
        /// </summary>
        private void ExecuteCreate()
        {
            createResult = string.Empty;
            grantsResult = string.Empty;

            //// create database

            try
            {
                string DB2Userid = txtCreateUserid.Text;
                string DB2Password = string.Empty;
                // The password is sent only when a user ID is given. With an empty user ID both
                // credentials are empty.
                if (!string.IsNullOrEmpty(DB2Userid))
                    DB2Password = txtCreatePassword.Text;

                // Attaches to the node chosen in cbxNodes, since the database does not exist yet
                // to connect to.
                createResult = CommandExec.ExecCmd(createStatement, DB2CLPServer.Required.Attach, string.Empty, cbxNodes.Text, DB2Userid, DB2Password, string.Empty);

                createResult = createResult.TrimStart();
                if (!string.IsNullOrEmpty(createResult))
                {
                    // Non-empty output counts as complete unless it starts with "SQL" and its
                    // eighth character is not 'W'. For example, "SQL1234W" passes and "SQL1234N"
                    // does not. Empty output or an exception leaves executeComplete false.
                    if (!createResult.StartsWith("SQL") || (createResult.Length >= 8 && createResult[7] == 'W'))
                        executeComplete = true;
                }
            }
            catch (Exception ex)
            {
                createResult = ex.Message;
            }

            if (executeComplete)
            {
                // Grants run only after a successful create and only when a grants script was
                // generated.
                if (!string.IsNullOrEmpty(grantsScript))
                {
                    try
                    {

                        // Applies the look and feel captured on the UI thread before this thread
                        // shows the credentials dialog.
                        UserLookAndFeel.Default.Assign(defaultLookAndFeel);
                        using (DB2CLPConnectionDialog dlg = new DB2CLPConnectionDialog(txtCreateUserid.Text, txtCreatePassword.Text))
                        {
                            dlg.Text = dlg.Text + " " + dbAlias;
                            DialogResult result = dlg.ShowDialog();
                            if (result == DialogResult.OK)
                            {

                                // Grants run against the new database alias with the dialog's
                                // credentials, connecting rather than attaching to the node.
                                grantsResult = CommandExec.ExecCmd(grantsScript, DB2CLPServer.Required.None, dbAlias, string.Empty, dlg.UserID, dlg.Password, dlg.UserID);
                            }
                            else
                            {
                                grantsResult = Global.GetString("Execution of grant statements cancelled by user.");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        grantsResult = ex.Message;
                    }
                }
            }

            // Completion is posted only while the main form exists. Otherwise ExecuteThreadDone
            // never runs for this execution.
            if (Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(ExecuteThreadDone), new object[] { this, new EventArgs() });
            }
        }

        /// <summary>
        /// Worker-thread body for DROP DATABASE. It uses the same output and success rules as
        /// ExecuteCreate. executeComplete was already reset before the thread started.
        /// </summary>
        private void ExecuteDrop()
        {
            dropResult = string.Empty;

            //// drop database

            try
            {
                string DB2Userid = txtDropUserid.Text;
                string DB2Password = string.Empty;
                if (!string.IsNullOrEmpty(DB2Userid))
                    DB2Password = txtDropPassword.Text;

                // Attaches to the node that dbList maps to the alias selected in cbxAliasName.
                dropResult = CommandExec.ExecCmd(dropScript, DB2CLPServer.Required.Attach, string.Empty, dbList[cbxAliasName.Text], DB2Userid, DB2Password, string.Empty);
                dropResult = dropResult.TrimStart();
                if (!string.IsNullOrEmpty(dropResult))
                {
                    if (!dropResult.StartsWith("SQL") || (dropResult.Length >= 8 && dropResult[7] == 'W'))
                        executeComplete = true;
                }

            }
            catch (Exception ex)
            {
                dropResult = ex.Message;
            }
            if (Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(ExecuteThreadDone), new object[] { this, new EventArgs() });
            }
        }

        /// <summary>
        /// For a drop, Back from the script page returns straight to the alias page.
        /// </summary>
        private void pageScript_CloseFromBack(object sender, PageEventArgs e)
        {
            if (actionType == ActionType.Drop)
            {
                e.Page = pageDBAlias;
            }
        }

        /// <summary>
        /// After success Back is disabled, so the script cannot be run twice. After failure Next is
        /// disabled, so the user has to go back and change the input.
        /// </summary>
        private void pageScriptResults_ShowFromNext(object sender, EventArgs e)
        {
            if (actionType == ActionType.Create)
                pageScriptResults.Description = Global.GetString("Review the results of the CREATE DATABASE script execution.");
            else
                pageScriptResults.Description = Global.GetString("Review the results of the DROP DATABASE script execution.");

            if (executeComplete)
            {
                wizard.BackEnabled = false;
            }
            else
            {
                wizard.NextEnabled = false;
            }
        }

        /// <summary>
        /// Back returns to the last input page for each action: permissions for create, alias for
        /// drop.
        /// </summary>
        private void pageScriptResults_CloseFromBack(object sender, PageEventArgs e)
        {
            if (actionType == ActionType.Create)
            {
                e.Page = pageDBPermissions;
            }
            else
            {
                e.Page = pageDBAlias;
            }
        }

        /// <summary>
        /// For a drop with the checkbox set, removes every connection whose database matches the
        /// dropped alias from both the DB2 and DB2ZOS groups.
        /// </summary>
        private void pageScriptResults_CloseFromNext(object sender, PageEventArgs e)
        {
            if (actionType == ActionType.Create)
            {
                e.Page = pageToadConnection;
            }
            else
            {
                if (ckeDropToadConnections.Checked)
                {
                    var db2Node = Global.ConnHierarchy.FindGroup("DB2", "DB2");
                    if (db2Node != null)
                        while (removeConnection(db2Node)) ;
                    var db2zNode = Global.ConnHierarchy.FindGroup("DB2", "DB2ZOS");
                    if (db2zNode != null)
                        while (removeConnection(db2zNode)) ;
                }
                e.Page = this.pageComplete;
            }
        }

        /// <summary>
        /// Depth-first search that removes the first host node whose ConnectOptions.Database equals
        /// the alias text, an exact match. It returns true only when it removed something. It stops
        /// right after a removal, so it never keeps iterating a child list whose count has just
        /// changed.
        /// </summary>
        bool removeConnection(ConnGroupNode groupNode)
        {
            bool removeDone = false;
            for (int i = 0; i < groupNode.ChildCount; i++)
            {
                var hostNode = groupNode.Child(i) as ConnHostNode;
                if (hostNode != null)
                {
                    if (hostNode.ConnectOptions != null && hostNode.ConnectOptions.Database == cbxAliasName.Text)
                    {
                        Global.ConnHierarchy.Remove(hostNode);
                        removeDone = true;
                        break;
                    }
                }
                var subGroupNode = groupNode.Child(i) as ConnGroupNode;
                if (subGroupNode != null)
                {
                    // Only non-empty subgroups are searched recursively.
                    if (subGroupNode.IsGroup && subGroupNode.ChildCount > 0)
                    {
                        removeDone = removeConnection(subGroupNode);
                        if (removeDone)
                            break;
                    }
                }
            }
            return removeDone;
        }

        private void pageToadConnection_ShowFromNext(object sender, EventArgs e)
        {
            // SavePassword is set before the mediator is assigned to the control, so the new
            // connection form opens with password saving on.
            mediator.SavePassword = true;
            ToadConnectionPropertiesControl.AssignConnectOptions(mediator, ConnectionFormStyle.New);
            // Back stays disabled on this page because the database has already been created.
            wizard.BackEnabled = false;
        }

        private void pageToadConnection_ShowFromBack(object sender, EventArgs e)
        {
            wizard.BackEnabled = false;
        }

        private void pageToadConnection_CloseFromNext(object sender, PageEventArgs e)
        {
            e.Page = pageComplete;
        }

        /// <summary>
        /// Saves the control's edits into the mediator, then adds the new host node to the
        /// mediator's group and signals the hierarchy. Disabling the button prevents a duplicate
        /// connection. connectionCreated later stops Back on the completion page.
        /// </summary>
        private void btnCreateConnection_Click(object sender, EventArgs e)
        {
            ToadConnectionPropertiesControl.SaveChanges();
            var connGroupNode = Global.ConnHierarchy.FindGroup(mediator);
            Node hostNode = new ConnHostNode(mediator);
            connGroupNode.Add(hostNode);
            Global.ConnHierarchy.SignalAdded(hostNode);
            connectionCreated = true;
            btnCreateConnection.Enabled = false;
            wizard.Next();
        }

        /// <summary>
        /// Back is blocked on the completion page after a drop or once a connection was added,
        /// because neither step can be repeated from here.
        /// </summary>
        private void pageComplete_ShowFromNext(object sender, EventArgs e)
        {
            if (actionType == ActionType.Drop || connectionCreated)
                wizard.BackEnabled = false;
        }

        #endregion Databases

        #region Security

        /// <summary>
        /// Creates a new table on every call and also stores it in permissionsTable. The GRANTEE
        /// and TYPE columns get DB2 caption names.
        /// </summary>
        private FastTable GetPermissionsTable()
        {
            permissionsTable = new FastTable();
            permissionsTable.Columns.AddRange(permissionsColumns);
            FastUtil.RenameCaption(permissionsTable, "GRANTEE", DB2Captions.Grantee);
            FastUtil.RenameCaption(permissionsTable, "TYPE", DB2Captions.GranteeType);
            return permissionsTable;
        }

        #endregion Security

        #region UI Code

        /// <summary>
        /// Enables the move buttons from the focused node's position. With a single node both are
        /// disabled, and with no focus both are off.
        /// </summary>
        private void focusedNodeChanged(ToadTreeList treeList, SimpleButton btnMoveUp, SimpleButton btnMoveDown)
        {
            if (treeList.FocusedNode != null)
            {
                btnMoveUp.Enabled = treeList.FocusedNode != treeList.Nodes.FirstNode;
                btnMoveDown.Enabled = treeList.FocusedNode != treeList.Nodes.LastNode;
            }
            else
            {
                btnMoveUp.Enabled = btnMoveDown.Enabled = false;
            }
        }

        #region Container Button Methods

        private void btnAdd_Click(ToadTreeList treeList, object[] newNode)
        {
            // Closes any open editor first, so its pending value is committed before the new root
            // node is appended, focused and opened for editing.
            treeList.CloseEditor();
            TreeListNode node = treeList.AppendNode(newNode, null);
            treeList.FocusedNode = node;
            treeList.Focus();
            treeList.ShowEditor();
        }

        private void btnRemove_Click(ToadTreeList treeList)
        {
            // Need to end the edit before the two lines below otherwise they could
            // change the focused row (i.e., the last row)
            treeList.EndCurrentEdit();

            // Focus moves to the next visible row, or the previous one when the last row is
            // removed, before the node goes away.
            TreeListNode selectedNode = treeList.FocusedNode;
            if (selectedNode != null)
            {
                if (selectedNode.NextVisibleNode != null)
                {
                    treeList.FocusedNode = selectedNode.NextVisibleNode;
                }
                else
                {
                    treeList.FocusedNode = selectedNode.PrevVisibleNode;
                }
                treeList.Nodes.Remove(selectedNode);
                treeList.Focus();
            }
        }

        /// <summary>
        /// Swaps the focused node with the one above it. For example, focus at index 3 swaps nodes
        /// 2 and 3, and focus follows to index 2. Nothing happens on the first node.
        /// </summary>
        private void btnMoveUp_Click(ToadTreeList treeList)
        {
            TreeListNode selectedNode = treeList.FocusedNode;
            if (selectedNode != null)
            {
                int moveToIndex = treeList.Nodes.IndexOf(treeList.FocusedNode) - 1;
                if (moveToIndex >= 0)
                    moveIndex(treeList, moveToIndex, moveToIndex);
            }
        }

        /// <summary>
        /// Swaps the focused node with the one below it. For example, focus at index 3 swaps nodes
        /// 3 and 4 and focuses 4. There is no check against the last node; focusedNodeChanged
        /// disables the button there.
        /// </summary>
        private void btnMoveDown_Click(ToadTreeList treeList)
        {
            TreeListNode selectedNode = treeList.FocusedNode;
            if (selectedNode != null)
            {
                int moveToIndex = treeList.Nodes.IndexOf(treeList.FocusedNode);
                if (moveToIndex >= 0)
                    moveIndex(treeList, moveToIndex + 1, moveToIndex);
            }
        }

        /// <summary>
        /// Swaps the nodes at moveIndex and moveIndex + 1 inside BeginUpdate/EndUpdate, then
        /// focuses selectedIndex and reopens the editor.
        /// </summary>
        private void moveIndex(ToadTreeList treeList, int selectedIndex, int moveIndex)
        {
            treeList.CloseEditor();
            treeList.BeginUpdate();

            TreeListNode node1 = treeList.Nodes[moveIndex];
            TreeListNode node2 = treeList.Nodes[moveIndex + 1];
            treeList.SetNodeIndex(node1, moveIndex + 1);
            treeList.SetNodeIndex(node2, moveIndex);

            treeList.EndUpdate();
            treeList.FocusedNode = treeList.Nodes[selectedIndex];
            treeList.Focus();
            treeList.ShowEditor();
        }

        #endregion Container Button Methods

        /// <summary>
        /// On Cancel, runs the FormClosed handler with a user-closing reason and then closes the
        /// form.
        /// </summary>
        private void CreateDatabaseWizard_CloseFromCancel(object sender, CancelEventArgs e)
        {
            CreateDatabaseWizard_FormClosed(sender, new FormClosedEventArgs(CloseReason.UserClosing));
            Close();
        }

        private void CreateDatabaseWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
           
        }

        /// <summary>
        /// Overriden to handle Wizard (F1) help request
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // Unhandled F1 requests are sent to the choose-action page's help and marked handled,
            // so the request is not also passed on.
            if (hevent.Handled == false)
            {
                this.pageChooseAction_ShowHelp(wizard, hevent);
                hevent.Handled = true;
            }
        }

        #endregion UI Code

        #endregion Methods

        /// <summary>
        /// Can create new DB2 database?
        /// </summary>
        public static void CanCreate(DevExpress.XtraBars.BarItem barItem)
        {
            // Shows the bar item only when the DB2 installation checks pass and the active
            // interface is a Data Server Client install. Otherwise the item is hidden.
            if (DB2Utils.DB2InstallationOK()
                && DB2Utils.ActiveDB2Interface != null
                && DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerClient)
                barItem.Visibility = BarItemVisibility.Always;
            else
                barItem.Visibility = BarItemVisibility.Never;
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (fbEditor != null)
                {
                    // The editor's Tag may hold a disposable object. It is disposed and cleared
                    // before the editor itself is disposed and the field set to null.
                    IDisposable disp = fbEditor.Tag as IDisposable;
                    if (disp != null)
                        disp.Dispose();
                    fbEditor.Tag = null;

                    fbEditor.Dispose();
                    fbEditor = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion Dispose
    }
}
