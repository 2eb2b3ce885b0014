/*
 * Quotes a name through the connection's scheme only when the scheme says it needs quoting in SQL,
 * and otherwise returns it unchanged.
 */
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Util
{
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
