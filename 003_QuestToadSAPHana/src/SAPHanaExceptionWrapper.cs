using System;
using System.Reflection;
using System.Text;

using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Sap.Data.Hana;

namespace Quest.Toad.SAPHana
{
	public sealed class SAPHanaExceptionWrapper : IExceptionEventSink, IDisposable
	{
		public SAPHanaExceptionWrapper()
		{
			NotificationManager.AddSubscriber(this);
		}
		
		/// <summary>
		/// Just used to call the constructor that in turn creates an
		/// instance of this object and notifies the event sink manager
		/// that it wants to know of exceptions.
		/// </summary>
		public static void Init()
		{
			// The instance is not kept; it stays reachable only through the subscriber list until
			// Dispose removes it.
			new SAPHanaExceptionWrapper();
		}

		#region IExceptionEventSink Members

		public void HandleException(object sender, ExceptionEventArgs args)
		{
			Exception unwrapped = args.Exception;

			// Reflection-invoked calls wrap the real error in TargetInvocationException, so this
			// walks down to the innermost non-reflection exception. The result is not used by the
			// checks below, which test args.Exception itself.
			while (unwrapped is TargetInvocationException && unwrapped.InnerException != null)
			{
				unwrapped = unwrapped.InnerException;
			}

			if (args.Exception is Sap.Data.Hana.HanaException)
			{
				// Stays 0 when the provider reports no error entries, so the wrapped exception
				// then carries code 0.
				int nativeErrorCode = 0;
				int lineNumber = 0;
				if (args.Exception is HanaException)
				{
					var hanaException = (HanaException)args.Exception;
					// Only the first provider error supplies the native code; any further entries
					// are reachable only through the original exception kept as the inner one.
					if(hanaException.Errors.Count > 0)
					{
						nativeErrorCode = hanaException.Errors[0].NativeError;
					}
				}
				// since we are wrapping it just create a new one keeping up the integrity of the old one
				args.Exception = new DatabaseException(
					Global.GetString("SAP Hana Database Error")				// message
					, nativeErrorCode										// error code
					, lineNumber											// lineNumber
					, 0									// columnNumber
					, null
					, args.Exception);										// original exception
			}
			// This is more an indication of how broken this data provider is....
			if (args.Exception is OverflowException)
			{
				string message = Global.GetString("The Adaptive Server ADO.NET Data Provider currently supports a maximum precision of 26 numbers for a decimal type.  The data cannot be displayed.");

				args.Exception = new DatabaseException(
					message, 0
					, null
					);						// message
			}
			// Only an access violation raised from the UpdateCommand getter is marked handled; any
			// other access violation still passes through unhandled.
			if (args.Exception is AccessViolationException && args.Exception.TargetSite.Name.Equals("get_UpdateCommand", StringComparison.InvariantCultureIgnoreCase))
			{
				// This happens and there is nothing that we can do about it.  This was reported to SAP...
				// It would help if SAP moved this into the public API and exported some assem changes. 
				args.Handled = true;
			}
		}
		public Type HandledType
		{
			// Returning null means no single exception type is declared, so every exception
			// reaches HandleException and the type checks happen inside it.
			get { return null; }
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			NotificationManager.RemoveSubscriber(this);
		}

		#endregion
	}
}
