using Quest.Toad.Db;
using Quest.Toad.Exceptions;

namespace Quest.Toad.DB2
{
	/// <summary>
	/// A z/OS utility (run through the DSNUTILU stored procedure) ended with errors; raised with the
	/// connection it ran on, so it can be handled as a DatabaseException.
	/// </summary>
	public sealed class DB2ZOSUtilityException : DatabaseException
	{
		internal DB2ZOSUtilityException(string message, IConnection conn) : base(message, conn) { }
	}
}
