/*
 * Quotes an object name through the connection's scheme only when that scheme reports that quoting
 * is needed; otherwise the name is returned unchanged.
 */
using Quest.Toad.Db;
using System;
namespace Quest.Toad.SAPHana.Util 
{
	/// <summary>
	/// Quoting of Object names
	/// </summary>
	public class QuotedUtil
	{
		public static string Quote(IConnection connection, string objectName, bool isObjectName)
		{
			if (connection.Scheme.NeedsQuoteInSql(connection, objectName))
			{
				objectName = connection.Scheme.Quote(connection, objectName, isObjectName);
			}
			return objectName;
		}
	}
}
