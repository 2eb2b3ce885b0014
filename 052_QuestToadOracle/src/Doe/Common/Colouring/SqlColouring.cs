/*
 * Supplies the SQL syntax-colouring definition as XML text, fetched from the shared string store
 * through Global.GetString under "SqlColouring".
 */
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Common.Colouring
{
    /// <summary>
    /// Summary description for SqlColouring.
    /// </summary>
    public sealed class SqlColouring
    {
        public static string GetColouringXml()
        {
            return Global.GetString("SqlColouring");
        }
    }
}
