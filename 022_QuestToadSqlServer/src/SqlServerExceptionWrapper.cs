/*
 * Intercepts exceptions broadcast through NotificationManager and turns SQL Server client errors
 * into the application's database errors or into interactive dialogs. HandleException first strips
 * wrappers (a single-item AggregateException, a DatabaseException, TargetInvocationExceptions) to
 * reach the underlying error, remembering any connection the DatabaseException carried. Two SQL
 * Server error numbers, and exceptions whose type is named AdalException, are answered with a
 * dialog and marked handled. Other SqlExceptions, SqlTypeExceptions and one COM error code are
 * replaced in the event args with a DatabaseException. An instance subscribes when constructed and
 * unsubscribes when disposed or finalized.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Plugin;
using Quest.Toad.SqlServer.Azure;
using Quest.Toad.ConnectionManager;
using Quest.Toad.ScriptResults;
using Quest.Toad.Util;
using Quest.Toad.WebBrowser;

namespace Quest.Toad.SqlServer
{
    public class SqlServerExceptionWrapper : IExceptionEventSink, IDisposable
    {
        #region Constructors & destructors...

        /// <summary>
        /// Creates e new instance.
        /// </summary>
        public SqlServerExceptionWrapper()
        {
            // This is what we populate this wrapper for!
            NotificationManager.AddSubscriber(this);
        }

        ///<summary>
        /// Standart implementation for the dispose pattern.
        ///</summary>
        ///
        public void Dispose()
        {
            // Unsubscribes now and skips the finalizer, which would only unsubscribe again.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the object.
        /// </summary>
        ~SqlServerExceptionWrapper()
        {
            // Reached only when Dispose was not called; it removes the subscription as well.
            Dispose(false);
        }

        /// <summary>
        /// Actual implementation of the dispose pattern.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(Boolean disposing)
        {
            // Unsubscribing ignores the disposing flag, so it happens on both the explicit path
            // and the finalizer path.
            NotificationManager.RemoveSubscriber(this);
        }
        #endregion

        #region Public Methods...

        public static void Init()
        {
            // The instance is not stored; its constructor's subscription is what links it to
            // exception events, and nothing here disposes it.
            new SqlServerExceptionWrapper();
        }

        public void HandleException(Object sender, ExceptionEventArgs args)
        {
            // Stays null unless the exception arrived inside a DatabaseException. It is later
            // passed to the editor script and the wrapped errors.
            IConnection conn = null;
            Exception ex = args.Exception;

            if (ex is AggregateException agex)
            {
                // When Recursive yields exactly one exception, that one is examined; with several,
                // the event is left untouched and unhandled.
                var ex2 = agex.Recursive().ToList();

                if (ex2.Count == 1)
                {
                    ex = ex2[0];
                }
                else
                {
                    return;
                }
            }

            DatabaseException dbex = ex as DatabaseException;
            if (dbex != null)
            {
                conn = dbex.Connection;
                // The wrapper is dropped and its inner exception examined; if that inner exception
                // is null, none of the branches below match.
                ex = dbex.InnerException;
            }

            // Reflection calls can nest several invocation wrappers, and each one is stripped
            // while an inner exception exists.
            while (ex is System.Reflection.TargetInvocationException && ex.InnerException != null)
            {
                ex = ex.InnerException;
            }

            SqlException exception = ex as SqlException;
            if (exception != null)
            {
                // handle Azure errors
                if (exception.Number == 40615 && exception.ErrorCode == -2146232060)
                {
                    NotificationManager.SendOutput(this, 330, new OutputEventArgs.OutputCategory(Global.GetString("SQL Azure")), ex.Message);

                    var res = ConfirmationForm.Show("SQL Azure Database Error",
                            new ConfButtons(0, new[] { "Go to SQL Azure Portal", "Cancel" }),
                            new ConfExtra(ex.Message),
                            new ConfCaption("Database Error"),
                            new ConfIcon(MessageBoxIcon.Hand)
                        );
                    // Only an OK result acts: the first open ConnectionForm is closed, the output
                    // tool window is requested and the Azure portal is launched. Any other result
                    // just dismisses the dialog.
                    switch (res)
                    {
                        case DialogResult.OK:
                            foreach (Form form in Application.OpenForms)
                            {
                                if (form is ConnectionForm)
                                {
                                    form.Close();
                                    break;
                                }
                            }
                            Global.MainForm.GetToolWin(typeof(OutputControl), true);

                            SqlAzurePortal.LaunchWebSite();
                            break;
                    }
                    // Marked handled whichever button was chosen.
                    args.Handled = true;
                    return;
                }
                if (exception.Number == 9002)   // log is full error number
                {
                    NotificationManager.SendOutput(this, 330, new OutputEventArgs.OutputCategory(Global.GetString("Database Log is FULL")), ex.Message);

                    // Buttons map by position: the first returns Yes, the second OK and the third
                    // Cancel, and the middle entry of the bool array is the only true one.
                    var res = ConfirmationForm.Show("SQL Server Database Error",
                        new ConfButtons(
                            new[] { "Go to MSDN", "Open Command in Editor", "Cancel" },
                            new[] { false, true, false },
                            new[] { DialogResult.Yes, DialogResult.OK, DialogResult.Cancel }
                        ),
                        new ConfExtra(string.Format("{0}{1}{2}{3}",
                        "You may want to execute this command in order to find out the size of each database log: DBCC SQLPERF(LOGSPACE);",
                        Environment.NewLine,
                        "Original error:",
                        Environment.NewLine + ex.Message)),
                        new ConfCaption("Database Log File is FULL"),
                        new ConfIcon(MessageBoxIcon.Hand)
                    );
                    switch (res)
                    {
                        case DialogResult.Yes:
                            BrowserForm.OpenNewBrowser("http://msdn.microsoft.com/en-us/library/ms175495.aspx");
                            break;
                        case DialogResult.OK:
                            // The script opens on the remembered connection, which may be null,
                            // and its SHRINKFILE line holds placeholders the user must edit before
                            // running.
                            var sql = new System.Text.StringBuilder();
                            sql.AppendLine("-- find out database log size");
                            sql.AppendLine("DBCC SQLPERF(LOGSPACE);");
                            sql.AppendLine("-- if you have one to shrink, identify it and adjust following script");
                            sql.AppendLine("DBCC SHRINKFILE(<log_file_logical_name>, <ID_of_the_file>); ");
                            Plugin.Plugin.OpenScriptInEditor(sql.ToString(), conn);
                            break;
                    }

                    args.Handled = true;
                    return;
                }

                //  lock conn if timeout
                bool issueConnectionLockedUI = exception.Number == 1222 /* lock request timeout period exceeded. */;

                // The lock notification needs a sender; without one, only the flag on the new
                // exception records the lock timeout.
                if (issueConnectionLockedUI && sender != null)
                {
                    NotificationManager.ConnectionLocked(this, new ConnectionLockedEventArgs(sender, true));
                }

                // The replacement keeps the original event exception, not the unwrapped
                // SqlException, as its inner exception. The line number is passed only when
                // Procedure is empty, otherwise 0. Handled is not set here; only the exception is
                // replaced.
                args.Exception = new DatabaseException(
                    Global.GetString("SQL Server Database Error"),
                    exception.Number,
                    string.IsNullOrEmpty(exception.Procedure) ? exception.LineNumber : 0,
                    0,
                    null,
                    args.Exception,
                    issueConnectionLockedUI
                );
                return;
            }
            else if (ex is System.Data.SqlTypes.SqlTypeException)
            {
                // The original event exception is wrapped together with any connection taken from
                // a DatabaseException.
                args.Exception = new DatabaseException(Global.GetString("SQL Server Database Error"), conn, args.Exception);
                return;
            }
            else if (ex is System.Runtime.InteropServices.COMException comex)
            {
                // Only this one COM error code is wrapped; any other COMException leaves the event
                // unchanged.
                if (comex.ErrorCode == -2147221504)
                {
                    args.Exception = new DatabaseException(Global.GetString("SQL Server Database Error"), conn, ex);
                    return;
                }
            }
            else if (ex != null && ex.GetType().Name.ToLower().Equals("adalexception"))  //Microsoft.IdentityModel.Clients.ActiveDirectory.AdalServiceException
            {
                // Any exception whose type name lowercases to "adalexception" gets the same portal
                // dialog as the Azure error above, but without the output message or the tool
                // window.
                var res = ConfirmationForm.Show("SQL Azure Database Error",
                        new ConfButtons(0, new[] { "Go to SQL Azure Portal", "Cancel" }),
                        new ConfExtra(ex.Message),
                        new ConfCaption("Database Error"),
                        new ConfIcon(MessageBoxIcon.Hand)
                    );
                switch (res)
                {
                    case DialogResult.OK:
                        foreach (Form form in Application.OpenForms)
                        {
                            if (form is ConnectionForm)
                            {
                                form.Close();
                                break;
                            }
                        }

                        SqlAzurePortal.LaunchWebSite();
                        break;
                }

                args.Handled = true;
            }
        }

        public Type HandledType
        {
            // Returns null rather than a specific exception type.
            get { return null; }
        }
        #endregion
    }
}
