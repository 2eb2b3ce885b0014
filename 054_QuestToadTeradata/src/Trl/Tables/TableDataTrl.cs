/*
 * Shows a table's rows. CreateAdapter builds either a row count or a full SELECT over the table's
 * quoted database and table names. Show reuses the previous control when it is already the table
 * data view.
 */
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata.Trl.Tables
{
  /// <summary>
  /// The rows of a table, read with SELECT on its quoted database and table names.
  /// </summary>
  public sealed class TableDataTrl : DataTabShowTrl, ITrlShowExtended
  {
    public TableDataTrl(string location, IConnection conn)
      : base(location, conn)
    {
      Name = Global.GetString("Data");
    }

    protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
    {
      TrlScheme scheme = Connection.Scheme;
      // The database and table names are quoted one at a time and then joined with a dot.
      string table = scheme.Quote(Connection, Parser.Schema, true) + "." + scheme.Quote(Connection, Parser.DatabaseObject, true);
      string sql = (countOnly ? "SELECT COUNT(*) FROM " : "SELECT * FROM ") + table;
      return ((Connection)Connection).Adapter(connection, sql);
    }

    public override Control Show(Control previous)
    {
      // Any control of another type is replaced with a new TableDataViewControl.
      TableDataViewControl control = previous as TableDataViewControl ?? new TableDataViewControl();
      control.Trl = this;
      return control;
    }
  }
}
