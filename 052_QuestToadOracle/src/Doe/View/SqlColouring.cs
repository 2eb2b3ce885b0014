/*
 * Returns the string Global.GetString gives for the key "SqlColouring".
 */
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.View
{
    public sealed class SqlColouring
    {
        public static string GetColouringXml()
        {
            return Global.GetString("SqlColouring");
        }
    }
}
