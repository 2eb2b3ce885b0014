/*
 * Subscribes to the application's exception notifications and rewrites Teradata-related exceptions
 * before they are shown. It unwraps reflection wrappers first. A failed load of the Teradata
 * provider assembly becomes a DatabaseException asking the user to install the provider. A
 * TdException becomes a DatabaseException with a generic localized message. The original exception
 * is passed to the new one, and other exceptions are left untouched. Init creates an instance, and
 * its constructor registers it with NotificationManager; Dispose or the finalizer unregisters it.
 */
using System;
using System.IO;
using System.Reflection;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Teradata.Client.Provider;

namespace Quest.Toad.Teradata
{
  internal class TeradataExceptionWrapper : IExceptionEventSink, IDisposable
  {
    public TeradataExceptionWrapper() => NotificationManager.AddSubscriber(this);

    public static void Init() => new TeradataExceptionWrapper();

    public void HandleException(object sender, ExceptionEventArgs args)
    {
      try
      {
        Exception exc = args.Exception;
        // Reflection calls wrap the real error in TargetInvocationException, so the loop strips
        // every such layer. It stops at the first non-wrapper, or at a wrapper with no inner
        // exception.
        while (exc is TargetInvocationException && exc.InnerException != null)
          exc = exc.InnerException;
        string msg = exc.Message;
        // All three tests must hold: a FileNotFoundException whose message names the
        // Teradata.Client.Provider assembly and contains the load-failure wording.
        if (exc is FileNotFoundException && !string.IsNullOrEmpty(msg) && (msg.Contains("Teradata.Client.Provider") && msg.Contains("Could not load file or assembly")))
        {
          msg = Global.GetString("Please install .Net Data Provider for Teradata.");
          args.Exception = (Exception) new DatabaseException(msg, -1, (IConnection) null, args.Exception);
          return;
        }
        // Anything that is neither a missing provider nor a TdException keeps its original
        // args.Exception.
        if (!isItTdException(exc))
          return;
        msg = Global.GetString("Teradata exception");
        args.Exception = (Exception) new DatabaseException(msg, -1, (IConnection) null, args.Exception);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Returns null rather than a specific exception type.
    /// </summary>
    public Type HandledType
    {
      get
      {
        return (Type) null;
      }
    }

    /// <summary>
    /// Any exception raised during the type test is swallowed and reported as false.
    /// </summary>
    private bool isItTdException(Exception exc)
    {
      try
      {
        return exc is TdException;
      }
      catch
      {
      }
      return false;
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
    }

    ~TeradataExceptionWrapper()
    {
      this.Dispose(false);
    }

    /// <summary>
    /// The disposing flag is ignored, so disposal and finalization do the same unsubscription.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      NotificationManager.RemoveSubscriber(this);
    }
  }
}
