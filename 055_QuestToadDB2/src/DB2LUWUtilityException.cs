/*
 * Sealed DatabaseException that only this assembly can create, passing message and connection to
 * its base.
 */
using Quest.Toad.Db;
using Quest.Toad.Exceptions;

namespace Quest.Toad.DB2
{
	public sealed class DB2LUWUtilityException : DatabaseException
	{
		internal DB2LUWUtilityException(string message, IConnection conn) : base(message, conn) { }
	}
}
