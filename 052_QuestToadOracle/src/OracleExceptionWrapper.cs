/*
 * Translates exceptions published through the notification system into DatabaseException objects
 * with user-facing text for Oracle errors. Init creates an instance whose constructor subscribes
 * it to NotificationManager, and Dispose or the finalizer removes that subscription.
 * HandleException checks the cases in order: direct-mode Oracle errors, unsupported data types
 * from the CoreLab.Oracle source, internal read errors, and finally any OracleException, even one
 * wrapped in TargetInvocationException. It replaces args.Exception with the translation.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using Devart.Data.Oracle;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Quest.Toad.Exceptions;

namespace Quest.Toad.Oracle
{
    public class OracleExceptionWrapper : IExceptionEventSink, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Because it subscribes in its constructor, each instance receives exceptions until it is
        /// disposed.
        /// </summary>
        public OracleExceptionWrapper() : base()
        {
            Quest.Toad.Notification.NotificationManager.AddSubscriber(this);
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~OracleExceptionWrapper()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Both Dispose and the finalizer call this, so the subscription is removed either way;
            // the disposing flag is not consulted.
            Quest.Toad.Notification.NotificationManager.RemoveSubscriber(this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create this since this cannot be done from the Oracle Provider assembly
        /// since this assembly is loaded at runtime, so the compiler
        /// doesn't know what type the subscriber needs to be
        /// </summary>
        public static void Init()
        {
            // The instance is not stored; constructing it is enough because the constructor
            // registers it.
            OracleExceptionWrapper wrapper = new OracleExceptionWrapper();
        }

        #endregion
        #region IExceptionEventSink Members
        public void HandleException(object sender, ExceptionEventArgs args)
        {
            bool directMode = false;

            // Direct mode is read from the main form's current connection; without an Oracle
            // connection it stays false.
            OracleToadConnection conn = Global.MainForm.Connection as OracleToadConnection;

            if (conn != null)
                directMode = conn.DirectConnection;

            OracleException directOracleEx = args.Exception as OracleException;

            if (directOracleEx != null && directMode)
            {
                // In direct mode only codes 3115, 200 and 208 are rewritten here. Other
                // direct-mode Oracle errors skip the else-if branches and reach the general
                // OracleException handling below.
                if (directOracleEx.Code == 3115 || directOracleEx.Code == 200 || directOracleEx.Code == 208)
                {
                    if (directOracleEx.Code == 3115)
                        args.Exception = new DatabaseException(Global.GetString("The query returned a data type not supported in direct mode."),
                                    null, directOracleEx);

                    // Code 3115 keeps its direct-mode message and returns here; 200 and 208 go on
                    // to the timeout message.
                    if (directOracleEx.Code != 200 && directOracleEx.Code != 208)
                        return;

                    args.Exception = new DatabaseException(Global.GetString("Oracle Database Error"),
                                    null, new Exception("The Oracle command executed did not respond and timed out.  Try changing your command time out value under Database - Timeouts in the options window. Reconnect after changnig this option."));
                    return;
                }
            }
            else if (args.Exception is NotSupportedException && args.Exception.Source == "CoreLab.Oracle")
            {
                args.Exception = new DatabaseException(Global.GetString("The query returned an unsupported data type."),
                    null, args.Exception as NotSupportedException);
                    
                return;
            }
            else if (args.Exception is OracleInternalReadException)
            {
                string resolutionString = "To avoid this exception we suggest  decreasing the Number of rows to fetch in queries.\r\nTo do so, please open  Tool | Options | Database | Oracle and decrease the fetch size.";
                string message = args.Exception.Message;

                args.Exception = new DatabaseException(message,
                    null, new Exception(resolutionString));
                return;
            }
            Exception ex = args.Exception;

            // Calls made through reflection wrap the real error in TargetInvocationException, so
            // unwrapping reaches the Oracle error inside.
            while (ex is TargetInvocationException && ex.InnerException != null)
                ex = ex.InnerException;

            if (ex is OracleException)
            {
                OracleException oracleEx = ex as OracleException;
                if ((oracleEx.Code == 200 || oracleEx.Code == 208))
                    args.Exception = new DatabaseException(Global.GetString("Oracle Database Error"),
                                    null, new Exception("The Oracle command executed did not respond and timed out.  Try changing your command time out value under Database - Timeouts in the options window. Reconnect after changnig this option."));
                else
                    args.Exception = new DatabaseException(Global.GetString("Oracle Database Error"),
                                    oracleEx.Code, 0, oracleEx.Offset, null, args.Exception);
            }
        }

        public Type HandledType
        {
            get { return null; }
        }

        #endregion
    }
}
