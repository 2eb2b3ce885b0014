/*
 * Exposes an IDbConnection whose work is done by a ConnectionImplementation known only by an
 * integer id. Most public members pass a delegate for one of the Actual* methods to
 * Toad64Client.Instance.Invoke. That method finds the implementation with GetImplementation, locks
 * on it and makes the call. Creating the connection, a transaction or a command returns an object
 * id, which the caller wraps in a proxy object. CreateCommand(int) wraps an existing id without
 * any call.
 */
using System;
using System.Data;
using System.Threading;
using Quest.Toad.Db.ConnectionProxy.Implementation;

namespace Quest.Toad.Db.ConnectionProxy
{

  [Serializable]
  public abstract class ProxyConnection
  {
    /// <summary>
    /// Handlers receive their arguments as one object array. Callers pass that array as the single
    /// element of the Invoke argument array, which is why arguments appear as new object[] { new
    /// object[] { ... } }.
    /// </summary>
    public delegate object CallHandler(object[] parameters);
    public delegate object EmptyCallHandler();

    protected ProxyConnection()
    {
    }
  }

  /// <summary>
  /// TConnection is the derived class itself, which lets CreateCommand cast this to TConnection
  /// when handing the connection to CreateCommandObject.
  /// </summary>
  [Serializable]
  public abstract class ProxyConnection<TConnection, TCommand, TParameter> : 
    ProxyConnection, IProxyConnection, IDbConnection, IDisposable
    where TConnection : ProxyConnection<TConnection, TCommand, TParameter>
    where TCommand : ProxyConnectionCommand<TParameter>
    where TParameter : ProxyConnectionParameter
  {
    /// <summary>
    /// Marked NonSerialized, so a deserialized copy has it false and its finalizer returns without
    /// disposing. Only instances built by a constructor set it.
    /// </summary>
    [NonSerialized]
    bool _original;
    /// <summary>
    /// -1 means no implementation has been created, and Dispose skips the remote call unless the id
    /// is zero or more.
    /// </summary>
    int connectionId = -1;
    internal ConnectionImplementation GetImplementation()
    {
      return (ConnectionImplementation)ConnectionImplementation.GetObject(connectionId);
    }

    protected IDbConnection GetActualConnection()
    {
      return GetImplementation().ActualConnection;
    }

    protected ProxyConnection(string connectionType, string connectionString)
    {
      this._original = true;
      // The created implementation's ObjectId comes back through Invoke and becomes the id that
      // every later call resolves.
      connectionId = (int)Toad64Client.Instance.Invoke(new CallHandler(this.ActualCreateConnection), new object[] { new object[] { connectionType, connectionString } });
    }
    internal ProxyConnection(int objectId)
    {
      this._original = true;
      this.connectionId = objectId;
    }

    /// <summary>
    /// Derived classes wrap a command id in their own command proxy, and both CreateCommand
    /// overloads go through it.
    /// </summary>
    protected abstract TCommand CreateCommandObject(int objectId, TConnection proxyConnection);

    object ActualCreateConnection(object[] parameters)
    {
      ConnectionImplementation result = new ConnectionImplementation((string)parameters[0], (string)parameters[1]);
      return result.ObjectId;
    }

    /// <summary>
    /// Hook run inside the lock right after the implementation opens. It receives the underlying
    /// connection so a derived class can prepare it.
    /// </summary>
    protected virtual void ActualInitializeConnection(IDbConnection impl)
    {
    }

    bool disposed = false;

    /// <summary>
    /// The disposed flag turns repeat calls into no-ops. Only the explicit path (disposing true)
    /// reaches the implementation; the finalizer path just sets the flag.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        if (disposing && connectionId >= 0)
          Toad64Client.Instance.Invoke(new ThreadStart(this.ActualDispose), null);
        disposed = true;
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object)this);
    }

    ~ProxyConnection()
    {
      if (!this._original)
        return;
      this.Dispose(false);
    }

    void ActualDispose()
    {
      if (disposed)
        return;
      lock (LockObject)
      {
        try
        {
          var lockObj = GetImplementation();
          lockObj.Dispose();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Returns the connection's implementation object, so the Actual* calls that lock on it
    /// serialize on that same instance.
    /// </summary>
    protected object LockObject
    {
      get
      {
        return GetImplementation();
      }
    }

    /// <summary>
    /// CallerMemberName fills name when a property getter calls GetProperty(), so the property's
    /// own name is looked up on the implementation.
    /// </summary>
    protected virtual object GetProperty([System.Runtime.CompilerServices.CallerMemberName] string name = null)
    {
      return Toad64Client.Instance.Invoke(new CallHandler(this.ActualGetProperty), new object[] { new object[] { name } });
    }

    object ActualGetProperty(object[] pars)
    {
      lock (LockObject)
      {
        var LockObj = GetImplementation();
        return LockObj.GetProperty((string)pars[0]);
      }
    }

    /// <summary>
    /// Property setters pass only the value; the property's own name is the one set.
    /// </summary>
    protected void SetProperty(object value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
    {
        SetProperty(name, value);
    }

    /// <summary>
    /// Overload that derived classes can override. The value travels with the name and is applied
    /// by ActualSetProperty, which returns null to satisfy CallHandler.
    /// </summary>
    protected virtual void SetProperty(string name, object value)
    {
      Toad64Client.Instance.Invoke(new CallHandler(this.ActualSetProperty), new object[] { new object[] { name, value } });
    }

    object ActualSetProperty(object[] pars)
    {
      lock (LockObject)
      {
        var lockObj = GetImplementation();
        lockObj.SetProperty((string)pars[0], pars[1]);
        return null;
      }
    }

    public IDbTransaction BeginTransaction()
    {
      return new ProxyConnectionTransaction((int)Toad64Client.Instance.Invoke(new CallHandler(this.ActualBeginTransaction), new object[] { new object[0] }), this);
    }

    public IDbTransaction BeginTransaction(IsolationLevel il)
    {
      return new ProxyConnectionTransaction((int)Toad64Client.Instance.Invoke(new CallHandler(this.ActualBeginTransaction), new object[] { new object[] { il } }), this);
    }
    /// <summary>
    /// parameters.Length tells the overloads apart: BeginTransaction() sends an empty array, and
    /// BeginTransaction(il) sends one element holding the isolation level. The returned id is
    /// wrapped in a ProxyConnectionTransaction by the caller.
    /// </summary>
    object ActualBeginTransaction(object[] parameters)
    {
      lock (LockObject)
      {
        var lockObj = GetImplementation();
        TransactionImplementation transaction;
        if (parameters.Length == 1)
          transaction = (TransactionImplementation)lockObj.BeginTransaction((IsolationLevel)parameters[0]);
        else
          transaction = (TransactionImplementation)lockObj.BeginTransaction();
        return transaction.ObjectId;
      }
    }

    public void Close()
    {
      Toad64Client.Instance.Invoke(new ThreadStart(this.ActualClose), null);
    }

    void ActualClose()
    {
      lock (LockObject)
      {
        var lockObj = GetImplementation();
        lockObj.Close();
      }
    }

    public void ChangeDatabase(string databaseName)
    {
      Toad64Client.Instance.Invoke(new CallHandler(this.ActualChangeDatabase), new object[] { new object[] { databaseName } });
    }

    object ActualChangeDatabase(object[] parameters)
    {
      lock (LockObject)
      {
        var lockObj = GetImplementation();
        lockObj.ChangeDatabase((string)parameters[0]);
        return null;
      }
    }

    IDbCommand IDbConnection.CreateCommand()
    {
      return (IDbCommand)this.CreateCommand();
    }

    /// <summary>
    /// Works in two steps: the implementation creates the command and returns its id, then the
    /// derived class wraps that id in TCommand.
    /// </summary>
    public TCommand CreateCommand()
    {
      int objectId = (int)Toad64Client.Instance.Invoke(new EmptyCallHandler(this.ActualCreateCommand), null);
      return this.CreateCommandObject(objectId, ((TConnection)this));
    }

    public IProxyConnectionCommand CreateCommand(int objectId)
    {
      return (IProxyConnectionCommand)this.CreateCommandObject(objectId, ((TConnection)this));
    }

    object ActualCreateCommand()
    {
      lock (LockObject)
      {
        var lockObj = GetImplementation();
        var result = (CommandImplementation)lockObj.CreateCommand();
        return result.ObjectId;
      }
    }

    public void Open()
    {
      Toad64Client.Instance.Invoke(new ThreadStart(this.ActualOpen), null);
    }

    void ActualOpen()
    {
      var lobj = GetImplementation();
      lock (LockObject)
      {
        lobj.Open();
        this.ActualInitializeConnection(lobj.ActualConnection);
      }
    }

    public string ConnectionString
    {
      get
      {
        return (string)Toad64Client.Instance.Invoke(new EmptyCallHandler(this.GetActualConnectionString), null);
      }
      set
      {
        Toad64Client.Instance.Invoke(new CallHandler(this.SetActualConnectionString), new object[] { new object[] { value } });
      }
    }
    object SetActualConnectionString(object[] parameters)
    {
      lock (LockObject)
      {
        var lockObj = GetImplementation();
        lockObj.ConnectionString = (string)parameters[0];
        return null;
      }
    }
    object GetActualConnectionString()
    {
      lock (LockObject)
      {
        var lockObj = GetImplementation();
        return lockObj.ConnectionString;
      }
    }

    public int ConnectionTimeout
    {
      get
      {
        return (int)Toad64Client.Instance.Invoke(new EmptyCallHandler(this.GetActualConnectionTimeout), null);
      }
    }

    object GetActualConnectionTimeout()
    {
      lock (LockObject)
      {
        var lockObj = GetImplementation();
        return lockObj.ConnectionTimeout;
      }
    }

    public string Database
    {
      get
      {
        return (string)Toad64Client.Instance.Invoke(new EmptyCallHandler(this.GetActualDatabase), null);
      }
    }

    object GetActualDatabase()
    {
      lock (LockObject)
      {
        var lockObj = GetImplementation();
        return lockObj.Database;
      }
    }

    public ConnectionState State
    {
      get
      {
        // Results cross Invoke as object and are unboxed here, as in the other property getters.
        return (ConnectionState)Toad64Client.Instance.Invoke(new EmptyCallHandler(this.GetActualState), null);
      }
    }

    object GetActualState()
    {
      lock (LockObject)
      {
        var lockObj = GetImplementation();
        return lockObj.State;
      }
    }
  }
}
