/*
 * Runs the drop scripts for the objects listed in the form, one statement per list item, and
 * reports any failures together at the end. Execute walks the list from last to first and keeps an
 * index in step, so each item lines up with its entry in the script's notification list even as
 * succeeded items are removed. For each nonempty statement it asks CreateScriptEngine for a fresh
 * engine, switches the edit connection to the object's schema, runs the script, and on success
 * removes the item and raises object-change notifications. Database errors are collected instead
 * of stopping the loop, and Execute returns true only when none occurred.
 */
using System;
using System.Collections.Specialized;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using System.Text;
using Quest.Toad.Processing;
using Quest.Toad.Util.Iterators;
using System.Threading;
using Quest.Toad.Exceptions;

namespace Quest.Toad.Odbc.Doe
{
    public sealed class OdbcDropEditForm : DropEditForm
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public OdbcDropEditForm()
        {
        }

        /// <summary>
        /// Called once per statement by Execute: cancels whatever the shared connection is running,
        /// then binds a new engine to the connection and its edit-type database connection.
        /// </summary>
        protected override ScriptEngine CreateScriptEngine()
        {
            Connection.Cancel();
            return new ScriptEngine(Connection, Connection.Db(ConnectionType.Edit));
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OdbcDropEditForm));
            this.doePageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).BeginInit();
            this.tabControlExtra.SuspendLayout();
            this.tabOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doePageControl
            // 
            this.helpTopicProvider.SetHelpFile(this.doePageControl, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl, "");
            resources.ApplyResources(this.doePageControl, "doePageControl");
            this.toolTip.SetSuperTip(this.doePageControl, null);
            // 
            // imageListBoxControl
            // 
            this.globalImageListManager.SetGlobalImages(this.imageListBoxControl, null);
            this.helpTopicProvider.SetHelpFile(this.imageListBoxControl, "");
            this.helpTopicProvider.SetHelpTopic(this.imageListBoxControl, "");
            resources.ApplyResources(this.imageListBoxControl, "imageListBoxControl");
            // 
            // pageLabel
            // 
            this.globalImageListManager.SetGlobalImages(this.pageLabel, null);
            this.helpTopicProvider.SetHelpFile(this.pageLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.pageLabel, "");
            resources.ApplyResources(this.pageLabel, "pageLabel");
            this.toolTip.SetSuperTip(this.pageLabel, null);
            // 
            // collapsibleSplitter
            // 
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
            resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
            this.toolTip.SetSuperTip(this.collapsibleSplitter, null);
            // 
            // tabControlExtra
            // 
            this.tabControlExtra.AppearancePage.Header.BorderColor = System.Drawing.Color.Transparent;
            this.tabControlExtra.AppearancePage.Header.Options.UseBorderColor = true;
            this.globalImageListManager.SetGlobalImages(this.tabControlExtra, null);
            this.helpTopicProvider.SetHelpFile(this.tabControlExtra, "");
            this.helpTopicProvider.SetHelpTopic(this.tabControlExtra, "");
            resources.ApplyResources(this.tabControlExtra, "tabControlExtra");
            this.tabControlExtra.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.tabControlExtra.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tabControlExtra.SelectedTabPage = this.tabOptions;
            // 
            // tabOptions
            // 
            this.helpTopicProvider.SetHelpFile(this.tabOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.tabOptions, "");
            resources.ApplyResources(this.tabOptions, "tabOptions");
            // 
            // propertyGrid
            // 
            this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.toolTip.SetSuperTip(this.propertyGrid, null);
            // 
            // tabImpact
            // 
            this.helpTopicProvider.SetHelpFile(this.tabImpact, "");
            this.helpTopicProvider.SetHelpTopic(this.tabImpact, "");
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // OdbcDropEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "OdbcDropEditForm";
            this.toolTip.SetSuperTip(this, null);
            this.doePageControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).EndInit();
            this.tabControlExtra.ResumeLayout(false);
            this.tabOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Executes the drop script(s) of the listed objects.
        /// </summary>
        public override bool Execute()
        {
            // set the form in busy state
            using (new Busy())
            {
                // A null script or a failed CheckErrors returns false without running any
                // statement.
                ScriptInfo scriptInfo = GetScript();
                // Error messages go here; inserting at the front while walking backwards restores
                // top-to-bottom order, e.g. items A, B, C where C then A fail gives [A's message,
                // C's message].
                StringCollection names = new StringCollection();

                if (scriptInfo != null && CheckErrors(scriptInfo))
                {
                    bool executed = false;

                    // Starts at the last index and drops by one per item, skipped or not, so
                    // NotificationInfo[scrNr] always belongs to the current item; with three items
                    // it takes 2, 1, 0.
                    int scrNr = imageListBoxControl.ItemCount - 1;
                    // Walking in reverse means removing the current item never shifts the
                    // positions of the items still to visit.
                    var enumerator = new IterReverse(imageListBoxControl.Items).GetEnumerator();
                    using (enumerator as IDisposable)
                    {
                        while (enumerator.MoveNext())
                        {
                            DropListItem dropListItem = (DropListItem)enumerator.Current;
                            NotificationInfo notificationInfo = scriptInfo.NotificationInfo[scrNr];
                            string statementString = notificationInfo.Statement.ToString();

                            // An empty statement runs nothing, and its item stays in the list.
                            if (!CheckScriptEmpty(statementString))
                            {
                                ScriptEngine scriptEngine = CreateScriptEngine();

                                // When the engine has a database connection, it is switched to the
                                // dropped object's schema and handed to CommitConnection before
                                // the script runs.
                                if (scriptEngine.DbConnection != null)
                                {
                                    scriptEngine.DbConnection.ChangeDatabase(notificationInfo.Trl.Parser.Schema);
                                    scriptEngine.Connection.CommitConnection(scriptEngine.DbConnection);
                                }

                                try
                                {
                                    // A result carrying an exception is rethrown; only a
                                    // DatabaseException is caught below, and any other type leaves
                                    // Execute.
                                    foreach (CommandResult commandResult in scriptEngine.ExecuteScript(statementString))
                                    {
                                        if (commandResult.Exception != null)
                                        {
                                            throw commandResult.Exception;
                                        }
                                        // Set once at least one result comes back clean; a script
                                        // that yields no results leaves the item in the list and
                                        // sends no notification.
                                        executed = true;
                                    }

                                    if (executed)
                                    {
                                    	// Success path: the engine is reported, the item removed,
                                    	// then notifications follow.
                                    	ScriptSuccessfull(scriptEngine);
                                        imageListBoxControl.Items.Remove(dropListItem);
                                        // The edit connection is taken as a native ODBC
                                        // connection; on a Jet engine connection the thread waits
                                        // five seconds, and the connection is released in finally
                                        // either way.
                                        NativeOdbc.NativeOdbcConnection conn = (NativeOdbc.NativeOdbcConnection)Connection.Db(ConnectionType.Edit);
                                        try
                                        {
                                            if (conn.IsJetEngineConnection)
                                            {
                                                Thread.Sleep(5000);
                                            }
                                        }
                                        finally
                                        {
                                            Connection.Release(conn);
                                        }

                                        // Alerts listeners about the dropped object, then about
                                        // each extra object tied to the same notification, passing
                                        // only the activity for those.
                                        NotificationManager.DBObjectAlert(this, notificationInfo.Trl, notificationInfo.Activity, notificationInfo.CreateStatement, notificationInfo.AlterStatement, notificationInfo.Data);
                                        if (notificationInfo.ExtraTrlCount > 0)
                                        {
                                            foreach (var extraTrl in notificationInfo.ExtraTrls)
                                            {
                                                NotificationManager.DBObjectAlert(this, extraTrl, notificationInfo.Activity, null);
                                            }
                                        }
                                    }
                                }
                                catch (DatabaseException dbException)
                                {
                                    // The inner exception's message is preferred when there is
                                    // one.
                                    if (dbException.InnerException != null)
                                        names.Insert(0, dbException.InnerException.Message);
                                    else
                                        names.Insert(0, dbException.Message);
                                    ScriptFailed(scriptEngine);
                                }
                            }
                            //If drop script is executed once, can not judge the drop script is empty or not individually
                            executed = false;
                            // Keeps the index aligned with the reverse enumerator.
                            scrNr--;
                        }
                    }

                    if (names.Count > 0)
                    {
                        // Joins the messages with a newline after each one, shows them in a single
                        // warning box and reports failure.
                        StringBuilder ok = new StringBuilder();
                        foreach (string name in names)
                        {
                            ok.Append(name);
                            ok.Append("\n");
                        }
                        ConfirmationForm.Show(System.Drawing.SystemIcons.Warning, ok.ToString());
                        return false;
                    }
                    else return true;
                }
                else
                    return false;
            }
        }

	}
}
