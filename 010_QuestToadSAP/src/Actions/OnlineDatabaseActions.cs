/*
 * Brings the selected databases online, optionally for standby, by running a command built with
 * AseSqlBuilder on an autocommit connection. Server messages raised during execution are captured
 * through InfoMessage into a shared static list. One information dialog reports the outcome once
 * every database has been handled.
 */
using System.Collections.Generic;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using DevExpress.XtraBars;
using Quest.Toad.Notification;
namespace Quest.Toad.SAP.Actions
{
    public sealed class OnlineDatabaseActions
    {
        #region Action Handler
        public static void OnlineDatabase(object sender, ITrl[] trls)
        {
            OnlineDatabaseInternal(sender, trls, false);
        }
        public static void OnlineDatabaseForStandby(object sender, ITrl[] trls)
        {
            OnlineDatabaseInternal(sender, trls, true);
        }



        #endregion
        #region Methods
        /// <summary>
        /// Static and shared by every call; OnlineDatabaseInternal clears it before each database,
        /// so after the loop it holds only the errors of the last database processed.
        /// </summary>
        private static List<string> _errors = new List<string>();
        private static void OnlineDatabaseInternal(object sender, ITrl[] trls, bool standby)
        {
            string message = Global.GetString("Database online.");
            // Objects other than DatabaseTrl are skipped; if there are none at all, the dialog
            // still reports success.
            foreach (ITrl trl in trls)
            {
                if (trl is DatabaseTrl)
                {
                    SybaseScheme scheme = (SybaseScheme) trl.Connection.Scheme;
                    string name = scheme.NeedsQuoteInSql(trl.Connection, trl.Parser.Schema) ? scheme.Quote(trl.Connection, trl.Parser.Schema, true) : trl.Parser.Schema;
                    var db = (Sybase.Data.AseClient.AseConnection)trl.Connection.Db(ConnectionType.AutoCommit);
                    _errors.Clear();
                    // The handler is attached just before the command runs and detached in
                    // finally, before the connection is released, so only messages raised inside
                    // this window are recorded.
                    db.InfoMessage += OnInfoMessage;
                    try
                    {
                        var sb = new AseSqlBuilder(trl.Connection);
                        sb.Batch = false;
                        sb.OnlineDatabase(name, standby);
                        var cmd = db.CreateCommand();
                        cmd.CommandText = sb.ToString();
                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
                        NotificationManager.DBObjectAlert(null, trl, ObjectActivity.Modify);
                    }
                    catch (System.Exception other)
                    {
                        // An exception replaces the message, and a later successful database does
                        // not reset it, so one failure is reported even if others succeed.
                        message = Global.GetString("Error while bringing database online: {0}", other.Message);
                    }
                    finally
                    {
                        db.InfoMessage -= OnInfoMessage;
                        trl.Connection.Release(db);
                    }
                }
            }
            // A recorded server error overrides both the success text and any exception text, and
            // only its first entry is reported.
            if (_errors.Count > 0)
            {
                message = Global.GetString("Error while bringing database online: {0}", _errors[0]);
            }
            ConfirmationForm.Show(Confirmations.Info, ConfirmationButtons.Ok, Global.ApplicationTitle, message, Global.GetString("Don't show dialog in future"));
        }
        #endregion
        #region Delegates
        private static void OnInfoMessage(object sender, Sybase.Data.AseClient.AseInfoMessageEventArgs aseInfoMessageEventArgs)
        {
            foreach (Sybase.Data.AseClient.AseError dbError in aseInfoMessageEventArgs.Errors)
            {
                // Only messages flagged as errors are recorded; informational notices are skipped.
                if (dbError.IsError)
                {
                    _errors.Add(dbError.Message);
                }
            }
        }
        #endregion
    }
}
