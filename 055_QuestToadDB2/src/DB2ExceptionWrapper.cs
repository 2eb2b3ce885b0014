using System;
using System.Reflection;
using IBM.Data.DB2;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2
{
	/// <summary>
	/// Turns errors of the DB2 client into DatabaseException (with the SQLCODE of the first error)
	/// before the desktop reports them.
	/// </summary>
	public sealed class DB2ExceptionWrapper : IExceptionEventSink, IDisposable
	{
		public DB2ExceptionWrapper()
		{
			NotificationManager.AddSubscriber(this);
		}

		/// <summary>
		/// The instance registers itself with the notification manager in its constructor and stays
		/// subscribed for the life of the application.
		/// </summary>
		public static void Init()
		{
			new DB2ExceptionWrapper();
		}

		public void HandleException(object sender, ExceptionEventArgs args)
		{
			Exception ex = args.Exception;
			while (ex is TargetInvocationException && ex.InnerException != null)
				ex = ex.InnerException;

			DB2Exception db2Ex = ex as DB2Exception;
			if (db2Ex != null)
			{
				// The SQLCODE of the first error is kept; its SQLSTATE stays with the client's
				// exception, which becomes the inner exception.
				int errorNumber = 0;
				if (db2Ex.Errors != null && db2Ex.Errors.Count > 0)
					errorNumber = db2Ex.Errors[0].NativeError;
				args.Exception = new DatabaseException(DB2Captions.DB2DatabaseError, errorNumber, sender as Quest.Toad.Db.IConnection, db2Ex);
			}
		}

		public Type HandledType
		{
			get { return null; }
		}

		/// <summary>
		/// Unsubscribe from the notification service
		/// </summary>
		public void Dispose()
		{
			NotificationManager.RemoveSubscriber(this);
		}
	}
}
