/*
 * Shows a table's properties in a property view. The query takes the schema and object name as
 * parameters. After loading, a journal flag column is inserted and filled for each row through
 * ConvertUtils. An empty result is left without that column. Show reuses or creates the property
 * control and binds it to this node.
 */
using System.Text;
using Quest.FastData;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.ProductInfo;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.Trl.Utils;
using Quest.Toad.Teradata.SQLs;

namespace Quest.Toad.Teradata.Trl.Tables
{
  [InitStep(InitPriority.Low1)]
  public sealed class TablePropertiesTrl : TdBaseSqlTrl, ITrlShowExtended
  {
    private static Sql TableInfoSql = new Sql(typeof(TablePropertiesTrl), "TableProperties",
       "Get information for a table");


    #region constructor

    public TablePropertiesTrl(string uri, IConnection conn)
      : base(uri, conn)
    {
      Sql = TableInfoSql;
      // The schema and the object name, taken from this node's location, are passed as the query's
      // parameters in that order.
      Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
      Name = Global.GetString("Properties");
    }

    #endregion constructor

    protected override void OnQueryDone(object sender)
    {
      FastTable table = FastTable;
      table.BeginLoadData();
      try
      {
        // With no rows, the journal column is not added. The finally block still accepts changes
        // and ends loading.
        if (table.Rows.Count == 0)
          return;

        // The column is inserted once before the loop, so that SetJournalFlag can write to it for
        // every row.
        ConvertUtils.InsertJournalFlag(table);

        foreach (var row in table.Rows)
        {
          ConvertUtils.SetJournalFlag(row);
        }
      }
      finally
      {
        table.AcceptChanges();
        table.EndLoadData();
      }
    }

    public static void Init()
    {
      TableInfoSql.Add(SelectStatements.TablePropertiesSql, "Teradata", "6.0");
    }

    #region ITrlShowExtended Members

    public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
    {
      BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
      control.Trl = this;
      return control;
    }

    /// <summary>
    /// The parameterless overload passes null, so CheckControl has no earlier control to reuse.
    /// </summary>
    public System.Windows.Forms.Control Show()
    {
      return Show(null);
    }

    #endregion  
  }
}
