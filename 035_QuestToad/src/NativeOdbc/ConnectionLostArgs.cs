/*
 * Carries a connection and a reconnect flag in read-only fields, set once by an internal
 * constructor.
 */
using System;
using System.Data;

namespace Quest.Toad.NativeOdbc
{

  public class ConnectionLostArgs
  {
    public readonly IDbConnection Connection;
    public readonly Boolean Reconnect;
    
    internal ConnectionLostArgs( IDbConnection connection, Boolean reconnect )
    {
      Connection = connection;
      Reconnect = reconnect;
    }
  }
}
