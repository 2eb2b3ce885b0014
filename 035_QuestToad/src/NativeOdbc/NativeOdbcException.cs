/*
 * Sealed exception whose only constructor passes a message string to Exception.
 */
using System;

namespace Quest.Toad.NativeOdbc
{
  public sealed class NativeOdbcException : Exception
  {
    public NativeOdbcException(String message)
      : base(message)
    {
    }
  }
}
