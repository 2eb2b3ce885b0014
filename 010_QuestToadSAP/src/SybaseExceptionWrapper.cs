/*
 * Turns exceptions from the Sybase ASE and SQL Anywhere drivers into the application's
 * DatabaseException. The wrapper subscribes to NotificationManager when it is constructed, and
 * Dispose unsubscribes it. HandleException first unwraps reflection wrappers, then builds a
 * DatabaseException that carries the driver's error number and line number. It also marks one
 * specific access violation as handled.
 */
using System;
using System.Reflection;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Sybase.Data.AseClient;
using iAnywhere.Data.SQLAnywhere;

namespace Quest.Toad.SAP
{
    /// <summary>
    /// Summary description for SybaseExceptionWrapper.
    /// </summary>
    public sealed class SybaseExceptionWrapper : Quest.Toad.Exceptions.IExceptionEventSink, IDisposable
    {
        public SybaseExceptionWrapper()
		{
            // Registering in the constructor means that creating an instance is enough to start
            // receiving exception events, which is all Init does.
            NotificationManager.AddSubscriber(this);
		}

        /// <summary>
        /// Init
        /// </summary>
        public static void Init()
        {
            new SybaseExceptionWrapper();
        }

		/// <summary>
		/// Handle the exception
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="args"></param>
        public void HandleException(object sender, ExceptionEventArgs args)
		{
            // The loop walks a local variable down the TargetInvocationException chain, so a
            // driver error wrapped in a TargetInvocationException is converted as well.
            Exception ex = args.Exception;
            for (; ex is TargetInvocationException && ex.InnerException != null; ex = ex.InnerException)
                ;

            if (ex is AseException || ex is SAException)
			{
				// The outer wrapper is replaced by the unwrapped driver exception, so the type
				// checks below and the inner exception of the new DatabaseException both see the
				// driver error itself.
				args.Exception = ex;
				int errorNumber = 0;
                int lineNumber = 0;
                if (args.Exception is AseException)
                {
                    AseException exAse = (AseException) args.Exception;
                    if (exAse.Errors != null && exAse.Errors.Count > 0)
                    {
                        // Only the first error in the collection is used. For example, an ASE
                        // error with MessageNumber 2 and LineNum 5 yields DatabaseException(…, 2,
                        // 5, 0, null, ase).
                        errorNumber = exAse.Errors[0].MessageNumber;
                        lineNumber = exAse.Errors[0].LineNum;
                    }
                }
                if (args.Exception is SAException)
                {
                    SAException exSA = (SAException)args.Exception;
                    // SQL Anywhere errors supply only NativeError, so lineNumber stays 0 for them.
                    if (exSA.Errors.Count > 0)
                        errorNumber = exSA.Errors[0].NativeError;
                }

                args.Exception = new DatabaseException(Global.GetString("Sybase Database Error"), errorNumber, lineNumber, 0, null, args.Exception);
			}
            else if (args.Exception is AccessViolationException && args.Exception.TargetSite.Name.Equals("get_UpdateCommand", StringComparison.InvariantCultureIgnoreCase))
            {
				// This marks only an access violation raised from a get_UpdateCommand accessor as
				// handled; every other access violation passes through unchanged.
				args.Handled = true;
			}
		}

        public Type HandledType
        {
            get { return null; }
        }

        /// <summary>
        /// Unsubscribe from the notifictaion service
        /// </summary>
        public void Dispose()
        {
            NotificationManager.RemoveSubscriber(this);
        }


    }//class
}
