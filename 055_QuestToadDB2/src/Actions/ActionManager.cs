/*
 * Static handlers for the DB2 plugin's menu actions: they add registered actions to popup menus,
 * create, edit and compile stored routines, start two external tools, and open an application
 * browser. Routine handlers receive the selected objects as an ITrl array and pass creation and
 * editing on to SubroutineTrl. Compiling takes a new DB2 connection for each object and switches
 * it to the object's schema. It then drops and re-creates the object from its source with
 * autocommit off, runs grant statements, commits, and restores the saved schema before releasing
 * the connection. The private Execute helpers share a ref error message that each one overwrites
 * before it starts, so a failure is reported with the text of the step that was running. The
 * launchers read a version and install path from the registry, check that the executable exists,
 * and pass the current connection's database, user name and decrypted password as arguments.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using IBM.Data.DB2;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Actions
{
    /// <summary>
    /// Handles and manages all the user actions available
    /// in the DB2 plugin.
    /// </summary>
    public sealed class ActionManager
    {      
        /// <summary>
        /// Looks up the action by its qualified id and, only if it is registered, appends a large
        /// button for it to the menu, creating the menu on first use. Unknown ids leave the menu
        /// untouched, so a caller that passed null can still get null back. The ref parameter lets
        /// callers build one menu across several calls.
        /// </summary>
        internal static void AddItem(BarManager manager, ref PopupMenu menu, string actionId)
        {
            ActionEntry action = Quest.Toad.ActionManagement.ActionManager.GetActionByName(actionId);

            if (action != null)
            {
                if (menu == null)
                {
                    menu = new PopupMenu(manager);
                }

                // Caption and small image come from the registered action; the id is also stored
                // in Tag.
                BarLargeButtonItem barItem = new BarLargeButtonItem(manager, action.Caption, action.ImageIndex);
                barItem.Tag = actionId;
                // The handler does not invoke this item directly; it scans every item of the
                // clicked item's manager for one bound to a UI action whose module-qualified id
                // equals actionId, and invokes that one.
                barItem.ItemClick += delegate(object sender, ItemClickEventArgs args)
                {
                    // we use the tag to identify which barItem was clicked
                    // however, the event argument sometimes has its own BarItem which has no tag
                    // so, we look through the items collection to find one with a tag
                    // and use that to fire the action
                    foreach (BarItem item in args.Item.Manager.Items)
                    {
                        UIActionEntry uiEntry = UIActionEntry.GetUIActionEntry(item);
                        if (uiEntry != null)
                        {
                            // Builds "Module.ActionID"; for example, module M and action A give
                            // "M.A", the form actionId must have for a match.
                            string qualifiedActionId = String.Format("{0}.{1}", uiEntry.InvocationPoint.Action.Module.Name, uiEntry.InvocationPoint.Action.ActionID);
                            if (qualifiedActionId == actionId)
                            {
                                // The item's first link is passed when it has one, otherwise null;
                                // the return stops the scan so only the first matching item fires.
                                UIActionEntry.Invoke(sender, new ItemClickEventArgs(item, item.Links.Count > 0 ? item.Links[0] : null));
                                return;
                            }
                        }
                    }
                };
                barItem.Visibility = BarItemVisibility.OnlyInCustomizing;
                // The large image index is obtained by translating the action's small image index
                // through the global component.
                barItem.LargeImageIndex = GlobalComponent.Instance.LargeImageIndex(action.ImageIndex);

                menu.ItemLinks.Add(barItem);
            }
        }
        
        #region DB2 Routine Actions

        #region Create Routine Actions

        /// <summary>
        /// The create handlers ignore both sender and the selection; the kind of routine is the
        /// only input.
        /// </summary>
        public static void CreateFunction(object sender, ITrl[] trls)
        {
            SubroutineTrl.CreateSubroutine(SubroutineTrl.Type.Function);
        }

        public static void CreateProcedure(object sender, ITrl[] trls)
        {
            SubroutineTrl.CreateSubroutine(SubroutineTrl.Type.Procedure);
        }


        #endregion

        #region Edit Routine Actions

        /// <summary>
        /// The edit handlers pass the whole selection to SubroutineTrl together with the kind of
        /// routine to open.
        /// </summary>
        public static void EditProcedure(object sender, ITrl[] trls)
        {
            SubroutineTrl.EditSubroutine(trls, SubroutineTrl.Type.Procedure);
        }

        public static void EditFunction(object sender, ITrl[] trls)
        {
            SubroutineTrl.EditSubroutine(trls, SubroutineTrl.Type.Function);
        }

        /// <summary>
        /// Builds a method implementation from the selected objects.
        /// </summary>
        public static void ImplementMethod(object sender, ITrl[] trls)
        {
            SubroutineTrl.CreateMethod(trls);
        }

        /// <summary>
        /// Shows an exclamation notice that the feature is unavailable.
        /// </summary>
        public static void NotImplemented()
        {
            ConfirmationForm.Show(SystemIcons.Exclamation, Global.GetString("This feature has not been implemented at this time."));
        }

        #endregion

        #region Compile Routine Actions

        /// <summary>
        /// Compiles the selection without debug information.
        /// </summary>
        public static void CompileProcedure(object sender, ITrl[] trls)
        {
            CompileProcedure(sender, trls, false);
        }

        /// <summary>
        /// Compiles the selection with debug information.
        /// </summary>
        public static void CompileProcedureDebug(object sender, ITrl[] trls)
        {
            CompileProcedure(sender, trls, true);
        }

        /// <summary>
        /// Compiles each selected object in turn; a failure on one object is reported and the loop
        /// continues with the next.
        /// </summary>
        public static void CompileProcedure(object sender, ITrl[] trls, bool debug)
        {
            // The busy indicator spans the whole loop and is disposed in the outer finally block,
            // even when an exception escapes the loop.
            Quest.Toad.Processing.Busy busy = new Quest.Toad.Processing.Busy();

            try
            {
                bool autoCommit;
                foreach (ITrl trl in trls)
                {
                    // Autocommit is captured for each object so it can be restored after the
                    // compile turns it off, on success and on failure.
                    autoCommit = trl.Connection.AutoCommit;
                    bool finish = false;

                    // only allow sql types
                    ITrlCode trlSource = trl as ITrlCode;
                    // Only objects on connections of type "DB2" that expose code are compiled; any
                    // other object is skipped without a message.
                    if (trl.Connection.Type == "DB2" && trlSource != null) //DB2 on open systems
                    {
                        
                        #region only allow sql language types

                        // The language comparison ignores case, so "sql" also passes; any other
                        // language produces a status message and the object is skipped.
                        if (String.Compare(trlSource.Language, "SQL", StringComparison.InvariantCultureIgnoreCase) != 0)
                        {
                                Global.DisplayStatusMessage(Global.GetString("Object {0} must be a SQL Stored Procedure", TrlScheme.ObjectName(trl)));
                            continue;
                        }
                        #endregion

                        // compileError holds the message used if the next step throws. Each helper
                        // replaces it before it works, and after success it is reused as the
                        // success text.
                        string compileError = Global.GetString("Unknown error");
                        TrlParser parser = new TrlParser(trl);
                        // The connection taken for the compile is requested as a new one and is
                        // released in the finally block below.
                        DB2Connection db = (DB2Connection)trl.Connection.Db(ConnectionType.New);
                        string currentSchema = String.Empty;

                        try
                        {
                            // The current schema is saved first so the finally block can switch
                            // back to it; if this call throws, the value stays empty and no switch
                            // back is attempted.
                            currentSchema = trl.Connection.CurrentSchema(db);

                            // Switches to the object's schema before the drop and create run.
                            // Embedded double quotes are doubled, so A"B becomes A""B, before the
                            // schema is formatted into the per-connection template.
                            trl.Connection.Execute(db,
                                                   String.Format(
                                                       CommonSql.ChangeCurrentDatabase.String(trl.Connection, false),
                                                       parser.Schema.Replace("\"", "\"\"")));


                            ITrlSource sourceTrl = trl as ITrlSource;
                            ITrlDrop dropTrl = trl as ITrlDrop;
                            IConnection connection = trl.Connection;
                            string sourceSql = null;
                            string name = TrlScheme.ObjectName(trl);
                            SubroutineTrl subTrl = trl as SubroutineTrl; //these may have call restrictions requiring grants on compile

                            // When the object does not expose source, sourceSql stays null and
                            // ExecuteBuildSql runs nothing.
                            if (sourceTrl != null)
                            {
                                // We modifying here the source of the object so as to not pollute the TRL/TDom cache
                                sourceSql = sourceTrl.Source;

                                if (dropTrl != null)
                                {
                                    // GetDropSql(null) yields the drop statement without options.
                                    // Its first exact occurrence in the source, if any, is cut
                                    // out, so the source only creates the object; ExecuteDropSql
                                    // performs the drop separately.
                                    string dropSql =
                                        dropTrl.GetDropSql(null); // SQL to drop this object (without the drop option)

                                    // We are removing the DROP section, if it exists, from the source.
                                    if (!String.IsNullOrEmpty(dropSql))
                                    {
                                        int index = sourceSql.IndexOf(dropSql);
                                        if (index >= 0)
                                        {
                                            sourceSql = sourceSql.Remove(index, dropSql.Length);
                                        }
                                    }
                                }
                            }

                            // Grants are computed only for subroutines; for other objects the
                            // empty script is passed to ExecuteGrantStatements.
                            string grantStatements = String.Empty;
                            if (subTrl != null)
                            {
                                string planStability = trl.Connection.Type == "DB2ZOS" ? subTrl.Version : null;
                                grantStatements = DDLScriptAdapter.GetGrantStatementForProcedure(subTrl.Connection,
                                    subTrl.Schema, subTrl.SpecificName, planStability);
                            }

                            if (debug)
                            {
                                Global.DisplayStatusMessage(Global.GetString("Compiling {0} with debug information",
                                                                             TrlScheme.ObjectName(trl)));

                                // Debug mode is enabled before the drop and create so the object
                                // is built while it is on.
                                ExecutePreCompileDebugSql(trl, db, ref compileError);

                                {
                                    // DROP and CREATE statements
                                    trl.Connection.AutoCommit = false;
                                    // Drop and create run with autocommit off so that the rollback
                                    // in the catch blocks can undo both together.
                                    ExecuteDropSql(trl, db, ref compileError);
                                    ExecuteBuildSql(sourceSql, name, connection, db, ref compileError);
                                    trl.Connection.AutoCommit = autoCommit;
                                    compileError = Global.GetString("Error commiting changes.");
                                    Global.DisplayStatusMessage(Global.GetString("Commiting changes"));
                                    ExecuteGrantStatements(connection, db, grantStatements, ref compileError);
                                    // The commit comes before debug mode is disabled, and finish
                                    // is set only after both succeed; otherwise the finally block
                                    // disables debug mode.
                                    trl.Connection.CommitConnection(db);
                                    ExecutePostCompileDebugSql(trl, db, ref compileError);
                                    finish = true;
                                }
                            }
                            else
                            {
                                Global.DisplayStatusMessage(Global.GetString("Compiling {0}", TrlScheme.ObjectName(trl)));

                                {
                                    // DROP and CREATE statements
                                    trl.Connection.AutoCommit = false;
                                    // Same sequence as the debug path without the debug setup:
                                    // drop and create with autocommit off, then grants, then
                                    // commit.
                                    ExecuteDropSql(trl, db, ref compileError);
                                    ExecuteBuildSql(sourceSql, name, connection, db, ref compileError);
                                    trl.Connection.AutoCommit = autoCommit;
                                    ExecuteGrantStatements(connection, db, grantStatements, ref compileError);
                                    compileError = Global.GetString("Error commiting changes.");
                                    Global.DisplayStatusMessage(Global.GetString("Commiting changes"));
                                    trl.Connection.CommitConnection(db);
                                }
                            }

                            // On success compileError is reused as the confirmation text, for
                            // example "P1 compiled successfully" for an object named P1.
                            compileError = Global.GetString("{0} compiled successfully", TrlScheme.ObjectName(trl));
                            ConfirmationForm.Show(Confirmations.CompileSuccessful, ConfirmationButtons.OK,
                                                  Global.ApplicationTitle, compileError);
                        }
                        catch (DB2Exception exDB2)
                        {
                            try
                            {
                                // A failing rollback is ignored so that the original DB2 error is
                                // still the one reported.
                                trl.Connection.RollbackConnection(db);
                            }
                            catch
                            { }

                            {
                                // Autocommit is restored here because the failure may have
                                // occurred while it was still off.
                                trl.Connection.AutoCommit = autoCommit;
                                Global.DisplayStatusMessage(Global.GetString("{0} compile failure, connection rolled back", TrlScheme.ObjectName(trl)));
                            }

                            // DB2 errors are wrapped together with the connection and the message
                            // of the failing step; other exceptions, in the next catch, are shown
                            // with a stop icon.
                            NotificationManager.Exception(sender, new DatabaseException(compileError, trl.Connection, exDB2));
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                trl.Connection.RollbackConnection(db);
                            }
                            catch
                            { }
                            {
                                trl.Connection.AutoCommit = autoCommit;
                                Global.DisplayStatusMessage(Global.GetString("{0} compile failure, connection rolled back", TrlScheme.ObjectName(trl)));
                            }

                            NotificationManager.Exception(sender, new InformationException(MessageBoxIcon.Stop, compileError, ex));
                        }
                        finally
                        {
                            // Debug mode is disabled here only when the debug path did not
                            // complete and disable it itself.
                            if (debug && !finish)
                            {
                                // Disable compile with debug info
                                ExecutePostCompileDebugSql(trl, db, ref compileError);
                            }
                            // Restores the schema saved before the compile, escaping quotes the
                            // same way as the switch.
                            if (!String.IsNullOrEmpty(currentSchema))
                            {
                                trl.Connection.Execute(db,
                                    String.Format(
                                        CommonSql.ChangeCurrentDatabase.String(trl.Connection, false),
                                        currentSchema.Replace("\"", "\"\"")));
                            }
                            // The compile connection is released on every path, after the schema
                            // is restored.
                            trl.Connection.Release(db);
                        }


                        // Alerts are raised after every compile attempt, successful or not: first
                        // for the object itself, then for the package list of its schema.
                        NotificationManager.DBObjectAlert(sender, trl, ObjectActivity.App, null);

                        // The package-list path is built from the connection's type path, with
                        // type PACKAGE and the object's schema.
                        TrlParser tempParser = new TrlParser(trl.Connection.TypeTrl);
                        tempParser.Type = "PACKAGE";
                        tempParser.Schema = trl.Parser.Schema;
                        NotificationManager.DBObjectAlert(sender, new PackageListTrl(tempParser.ToString(), trl.Connection), ObjectActivity.App, null);
                    }
                }
            }
            finally
            {
                busy.Dispose();
            }
        }

        /// <summary>
        /// Executes the grant statment after the successful compile.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="dbConnection"></param>
        /// <param name="grantDDL"></param>
        /// <param name="compileMessage"></param>
        private static void ExecuteGrantStatements(Db.IConnection connection, DB2Connection dbConnection,
                                                 String grantDDL, ref string compileMessage)
        {
            // The error message is set before the script runs. Results are checked in order, and
            // the first one that carries an exception has that exception rethrown.
            compileMessage = Global.GetString("Error granting permission on procedure");
            Global.DisplayStatusMessage(Global.GetString("Granting permission on procedure"));
            ScriptEngine scriptEngine = new ScriptEngine(connection, dbConnection);

            foreach (CommandResult result in scriptEngine.ExecuteScript(grantDDL))
            {
                if (result.Exception != null)
                    throw result.Exception;
            }
        }

        /// <summary>
        /// Executes the create sql after the drop of the object.
        /// </summary>
        /// <param name="sourceSql"></param>
        /// <param name="name"></param>
        /// <param name="connection"></param>
        /// <param name="dbConnection"></param>
        /// <param name="compileError"></param>
        private static void ExecuteBuildSql(String sourceSql, String name, Db.IConnection connection, DB2Connection dbConnection,
                                            ref string compileError)
        {
            // Null or empty source runs no script but still leaves the error message set to the
            // compile text.
            compileError = Global.GetString("Error compiling object {0}", name);
            Global.DisplayStatusMessage(Global.GetString("Compiling object {0}", name));
            
            // run sql
          
            if (sourceSql != null && sourceSql.Length > 0)
            {
                // The source may contain several statements; the script engine executes them, and
                // the first failed result is rethrown.
                ScriptEngine scriptEngine = new ScriptEngine(connection, dbConnection);

                    foreach (CommandResult result in scriptEngine.ExecuteScript(sourceSql))
                    {
                        if (result.Exception != null)
                        {
                            throw result.Exception;
                        }
                    }
               
            }
        }
        
        /// <summary>
        /// Executes the drop sql of the object before it is created again.
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="dbConnection"></param>
        /// <param name="compileError"></param>
        private static void ExecuteDropSql(ITrl trl, DB2Connection dbConnection, ref string compileError)
        {
            // drop the object
            compileError = Global.GetString("Error dropping object {0}", TrlScheme.ObjectName(trl));
            Global.DisplayStatusMessage(Global.GetString("Dropping object {0}", TrlScheme.ObjectName(trl)));
            // Objects that do not support dropping are not dropped at all.
            ITrlDrop dropTrl = trl as ITrlDrop;
            
            // Write the adhoc sql to perform the drop
            ITrlDropOption dropTrlOption = trl as ITrlDropOption;

            if (dropTrl != null)
            {
                // When the object also supports drop options, they are passed to GetDropSql;
                // otherwise null is passed.
                string dropSql = dropTrl.GetDropSql(dropTrlOption);
                trl.Connection.Execute(dbConnection, dropSql);
            }
        }

        /// <summary>
        /// Enables the server option to compile with debug information, where the platform defines one.
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="dbConnection"></param>
        /// <param name="compileError"></param>
        static private void ExecutePreCompileDebugSql(ITrl trl, DB2Connection dbConnection, ref string compileError)
        {
            // Both the statement and its parameter list come from per-connection SQL templates; an
            // empty statement means nothing runs.
            compileError = Global.GetString("Error enabling server option to compile with debug information.");
            Global.DisplayStatusMessage(Global.GetString("Enabling server option to compile with debug information."));
            
            string sql = CommonSql.PreCompileDebugMode.String(trl.Connection, false);
            string args = CommonSql.PreCompileDebugModeParam.String(trl.Connection, false);
            
            // With a parameter list, each comma-separated entry has the form
            // Direction|DbType|Value. For example, "Input|String|name" gives an input string
            // parameter holding the object's name. "fullname" gives the qualified name, and any
            // other third field is used literally.
            if (sql.Length > 0 && args.Length > 0)
            {
                ArrayList paramms = new ArrayList();
                // Add parameterized options
                foreach (string arg in args.Split(new char[] { ',' }))
                {
                    string[] parms = arg.Split(new char[] { '|' });
                    IDataParameter p = trl.Connection.CreateParameter(null, null);
                    // Enum.Parse throws for an unknown name, and the caller then reports the
                    // failure with the enabling message set above.
                    p.Direction = (ParameterDirection) Enum.Parse(typeof (ParameterDirection), parms[0]);
                    p.DbType = (DbType) Enum.Parse(typeof (DbType), parms[1]);

                    if (parms[2] == "name" && trl != null)
                    {
                        p.Value = trl.Name;
                    }
                    else if (parms[2] == "fullname" && trl != null)
                    {
                        p.Value = TrlScheme.ObjectName(trl);
                    }
                    else
                    {
                        p.Value = parms[2];
                    }

                    paramms.Add(p);
                }
                trl.Connection.Execute(dbConnection, sql, paramms.ToArray());
            }
            else if (sql.Length > 0 && trl != null)
            {
                // Without a parameter list, the statement is a format string that takes the object
                // type as {0} and its qualified name as {1}.
                TrlParser parser = new TrlParser(trl);
                string name = TrlScheme.ObjectName(trl);
                string type = parser.Type;

                trl.Connection.Execute(dbConnection, String.Format(sql, type, name));
            }
        }

        /// <summary>
        /// Resets the system after a compile with debug information.
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="dbConnection"></param>
        /// <param name="compileError"></param>
        static private void ExecutePostCompileDebugSql(ITrl trl, DB2Connection dbConnection, ref string compileError)
        {
            // Follows the same steps as the enabling helper, using the post-compile templates. It
            // is called from the debug path after the commit and from the caller's finally block
            // when that path did not finish.
            compileError = Global.GetString("Error disabling server option to compile with debug information.");
            Global.DisplayStatusMessage(Global.GetString("Disabling server option to compile with debug information."));
            
            string sql = CommonSql.PostCompileDebugMode.String(trl.Connection, false);
            string args = CommonSql.PostCompileDebugModeParam.String(trl.Connection, false);
            
            // Entries are parsed as Direction|DbType|Value, exactly as in the enabling helper.
            if (sql.Length > 0 && args.Length > 0)
            {
                ArrayList paramms = new ArrayList();
                // Add parameterized options
                foreach (string arg in args.Split(new char[] { ',' }))
                {
                    string[] parms = arg.Split(new char[] { '|' });
                    IDataParameter p = trl.Connection.CreateParameter(null, null);
                    p.Direction = (ParameterDirection)Enum.Parse(typeof(ParameterDirection), parms[0]);
                    p.DbType = (DbType)Enum.Parse(typeof(DbType), parms[1]);

                    if (parms[2] == "name" && trl != null)
                    {
                        p.Value = trl.Name;
                    }
                    else if (parms[2] == "fullname" && trl != null)
                    {
                        p.Value = TrlScheme.ObjectName(trl);
                    }
                    else
                    {
                        p.Value = parms[2];
                    }

                    paramms.Add(p);
                }
                trl.Connection.Execute(dbConnection, sql, paramms.ToArray());
            }
            else if (sql.Length > 0 && trl != null)
            {
                // Without parameters the template receives the object type and qualified name as
                // {0} and {1}.
                TrlParser parser = new TrlParser(trl);
                string name = TrlScheme.ObjectName(trl);
                string type = parser.Type;

                trl.Connection.Execute(dbConnection, String.Format(sql, type, name));
            }
        }


        #endregion

        #endregion

        #region DB2 Integration Actions

        /// <summary>
        /// Starts the external monitoring tool only if the registry records version 4.9 or later, a
        /// path, and an existing executable at that path.
        /// </summary>
        public static void LaunchSpotlightzOS()
        {
            string path = String.Empty;
            string version = String.Empty;
            double minVersion = 4.9;
            Microsoft.Win32.RegistryKey registryKey = null;
            string result = String.Empty;
            bool prodInstalled = true;
            string exe = String.Empty;
            
            // A missing registry key counts as not installed.
            registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\QUEST SOFTWARE\\QUEST CENTRAL FOR DB2");
            
            if (registryKey == null)
            {
                prodInstalled = false;
            }
            else
            {
                try
                {
                    // A missing Version value makes ToString throw, which also counts as not
                    // installed.
                    version = registryKey.GetValue("Version").ToString();
                }
                catch
                {
                    prodInstalled = false;
                }

                double dVersion = 0;
                bool success = false;
                if (version != null)
                {
                    //first make sure its installed
                    if (version.Length != 0)
                    {
                        // The version is parsed with the current culture. For example, "5.2"
                        // passes the minimum while "4.8", an empty value or a non-numeric value
                        // counts as not installed.
                        success = Double.TryParse(version, out dVersion);
                    }
                    if (version.Length == 0 || !success || (success && (dVersion < minVersion)))
                    {
                        prodInstalled = false;
                    }
                    else
                    {
                        //get the path
                        try
                        {
                            path = registryKey.GetValue("Path").ToString();
                        }
                        catch
                        {
                            prodInstalled = false;
                            return;
                        }
                    }
                }
            }

            if (prodInstalled)
            {
                // The executable is expected directly under the registered path.
                exe = path + "\\" + "SPOTDB2390.exe";
                if (!File.Exists(exe))
                {
                    prodInstalled = false;
                }
            }

            if (!prodInstalled)
            {
                // Every not-installed case that reaches this point shows the same information
                // message and stops.
                ConfirmationForm.Show(Confirmations.Message, SystemIcons.Information, Global.ApplicationTitle, Global.GetString("The selected Spotlight product is not installed."));
                return;
            }

            Db.Connection conn = Global.CurrentConnection;
            string sysid, uid, pw;
            string parms = string.Empty;
            // Without a current connection the tool is started with no arguments.
            if (conn != null)
            {
                sysid = conn.ConnectOptions.Database;

                //use the current connected user name
                uid = conn.ConnectOptions.UserName;

                //use the current connected password
                pw = Quest.Toad.Util.Encryption.Decrypt(conn.ConnectOptions.Password);

                // The current user name and the decrypted password are passed on the command line
                // for automatic logon, each value in quotes so that a space does not split it.
                parms = "/userid:\"" + uid + "\" /password:\"" + pw + "\" /subsysid:\"" + sysid + "\" /autologon";
            }

            LaunchEXE.Run(exe, parms, 5000);
        }

        /// <summary>
        /// Starts the external SQL analysis tool when it is installed at version 4.5 or later and
        /// the licence check passes.
        /// </summary>
        public static void LaunchSqlAnalysis()
        {
            string path = String.Empty;
            string version = String.Empty;
            double minVersion = 4.5;
            Microsoft.Win32.RegistryKey registryKey = null;
            string result = String.Empty;
            bool prodInstalled = true;
            string exe = String.Empty;

            registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\QUEST SOFTWARE\\Toad SQL Analysis for DB2 LUW");

            if (registryKey == null)
            {
                prodInstalled = false;
            }
            else
            {
                try
                {
                    version = registryKey.GetValue("Version").ToString();
                }
                catch
                {
                    prodInstalled = false;
                }
                double dVersion = 0;
                // A missing or empty version counts as not installed.
                if (string.IsNullOrEmpty(version))
                {
                    prodInstalled = false;
                }
                else
                {
                    // The invariant culture makes "4.5" parse the same way on every locale; for
                    // example, "4.6" passes and "4.4" counts as not installed.
                    bool success = Double.TryParse(version, NumberStyles.Any, CultureInfo.InvariantCulture, out dVersion);
                    if (!success || (dVersion < minVersion))
                    {
                        prodInstalled = false;
                    }
                    else
                    {
                        try
                        {
                            path = registryKey.GetValue("Path").ToString();
                        }
                        catch
                        {
                            prodInstalled = false;
                            return;
                        }
                        // The executable is expected directly under the registered path; if it is
                        // absent, the tool counts as not installed.
                        exe = path + "\\" + "ToadSQLAnalysisLUW.exe";
                        if (!File.Exists(exe))
                        {
                            prodInstalled = false;
                        }
                    }
                }
            }

            if (!prodInstalled)
            {
                // When the tool is not installed, a product page opens in the built-in browser
                // before the message is shown.
                WebBrowser.BrowserForm.Open("toad://db2sqlanalysisluw/");
                ConfirmationForm.Show(Confirmations.Message, SystemIcons.Information, Global.ApplicationTitle, 
                                      Global.GetString("The Toad SQL Analysis for DB2 LUW product is not installed.  You can learn more about this product from the open web page."));
                return;
            }

            // Beta builds, full trial keys and licences with the DB2 LUW SQL analysis option may
            // launch; every other case shows the licence warning and stops.
            if(!Global.IsBeta && !MapValidation.isDB2FullTrialKey() && !MapValidation.CurrToadOptions.DB2LUWSQLAnalysis)
            {
                ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Warning,
                    Global.GetString("Not licensed for Toad SQL Analysis for DB2 LUW"),
                    Global.GetString(
                        "SQL Analysis requires a Toad DB2 LUW SQL Analysis license. You do not have such license.\n" +
                        "Please contact your Toad sales representative to obtain a license.\n" +
                        "The SQL Analysis launch has been cancelled."),
                    null, null, "", "");
                return;
            }

            Db.Connection conn = Global.CurrentConnection;
            string args = String.Empty;


            // The tool is launched only when this confirmation returns OK.
            if (ConfirmationForm.Show(Confirmations.DB2SQLAnalysisLuwLaunched2, ConfirmationButtons.OKCancel, Global.ApplicationTitle,
                                         Global.GetString("Launching Toad SQL Analysis for DB2 LUW"), Global.GetString("Don't show this message again")) == DialogResult.OK)
            {

                if (conn != null)
                {
                    // The arguments are built as " /a "<database>" /u "<user>" /p "<password>"".
                    args = " /a \"" + conn.ConnectOptions.Database + "\"";
                    args = args + " /u \"" + conn.ConnectOptions.UserName + "\"";
                    args = args + " /p \"" + Util.Encryption.Decrypt(conn.ConnectOptions.Password) + "\"";
                }
                // Without a current connection the arguments stay empty.
                LaunchEXE.Run(exe, args, 100);
            }
        }

        #endregion

        #region Monitor Actions
        /// <summary>
        /// Event handler for the Tools->Monitor->Database Info action.  This action
        /// launches a DB2 "Application Browser" in the active Database Explorer.
        /// </summary>
        public static void LaunchApplicationBrowser()
        {
            // The path is the connection's type location followed by "LUWDATABASE/", the database
            // name and "/INFO".
            Db.Connection con = Global.CurrentConnection;
            string sqlId = con.TypeTrl.Location + "LUWDATABASE/" + con.ConnectOptions.Database + "/INFO";
            TrlScheme trlScheme = TrlScheme.SchemeHandler(TrlParser.GetScheme(sqlId));
            ITrl trl = new ShowClientApplicationsTrl(sqlId, con);

            // The application browser is shown only in an active object palette; without one, the
            // user is asked to open an explorer first.
            if (ObjectPaletteControl.ActivePalette != null)
            {
                ObjectPaletteControl.ActivePalette.SetActiveTrl(trl);
            }
            else
            {
                ConfirmationForm.Show(Confirmations.ApplicationBrowserRequiresExplorer, ConfirmationButtons.OK, Global.ApplicationTitle,
                    Global.GetString("The Tools | Monitor | Database Information feature requires an open Database Explorer.  Please open a Database Explorer or choose another feature."),
                    Global.GetString("Don't show this message again"));
            }
        }
        #endregion
        
    }
}
