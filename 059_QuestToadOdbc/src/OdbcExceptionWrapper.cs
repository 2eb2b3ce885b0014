using System;
using System.Data.Odbc;
using System.Reflection;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc
{
	/// <summary>
	/// Handler for ODBC exceptions
	/// </summary>
	public class OdbcExceptionWrapper : IExceptionEventSink, IDisposable
	{
		/// <summary>
		/// Subscribing here keeps the instance registered until Dispose or the finalizer removes
		/// it.
		/// </summary>
		public OdbcExceptionWrapper()
		{
			NotificationManager.AddSubscriber(this);
		}

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~OdbcExceptionWrapper()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // This also runs from the finalizer, so unsubscribing does not depend on the disposing
            // flag.
            NotificationManager.RemoveSubscriber(this);
        }

        // called to force static initialization
        public static void Init() {}

		#region	IExceptionEventSink Members
 
		/// <summary>
		/// Converts ODBC exceptions into database exceptions.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args">
		///     The argument from Toad contains an exception that may be either 
		///     converted or modified.
		/// </param>
		public void HandleException(object sender, ExceptionEventArgs args)
		{
			// This is null when the main connection is not an OdbcToadConnection.
			// DatabaseException receives it as is.
			OdbcToadConnection connection = Global.MainForm.Connection as OdbcToadConnection;

			Exception ex = args.Exception;

			// Unwraps reflection wrappers so that an OdbcException raised through a reflective
			// call is still converted.
			while( ex is TargetInvocationException && ex.InnerException != null )
				ex = ex.InnerException;

			if( ex is OdbcException )
			{
				OdbcException odbc = (OdbcException) ex;
				args.Exception = new DatabaseException(odbc.Message, odbc.ErrorCode, connection);
			}
		}

		public Type HandledType
		{
			get {
				return null;
			}
		}
		#endregion
	}
}
