/*
 * Builds relations from query rows in which this table is the child side and ParentDB and
 * ParentTable name the parent side. GetParent walks the rows and merges each run of consecutive
 * rows that share the same name, parent database and parent table into one TrlRelation. Each
 * merged row contributes a pair of child and parent key column locations. An error or an empty
 * result yields an empty array.
 */
using System.Collections.Generic;
using Quest.FastData;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Diagramming;
using Quest.Toad.Loading;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Trl.ConstraintDefinitions;
using Quest.Toad.Trl.TableDefinitions;
using Quest.Toad.Dov;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.Utils;


namespace Quest.Toad.Teradata.Trl.Tables
{
  /// <summary>
  /// TableParentTrl gets referenced by information
  /// </summary>
  public class TableParentTrl : TdBaseTableReferencesTrl
  {
    #region constructor

    public TableParentTrl(string trl, IConnection connection)
      : base(trl, connection)
    {
      Sql = ListTablesParents;
    }
    #endregion constructor

    #region internals

    internal TrlRelation[] GetParent()
    {
      List<TrlRelation> relations = new List<TrlRelation>();

      // After a query error, no relations are reported and an empty array is returned.
      if (hasError)
      {
        return relations.ToArray();
      }

      FastTable table = Data as FastTable;

      if (table.Rows.Count == 0)
        return relations.ToArray();

      // The two parsers are built from this node with Extra cleared. The child parser keeps this
      // table's schema and name. The parent parser has its schema and object overwritten for each
      // group.
      TrlParser childTrlParser = new TrlParser(this);
      childTrlParser.Extra = null;

      TrlParser parentTrlParser = new TrlParser(this);
      parentTrlParser.Extra = null;

      ITrl tableTrl = new TableTrl(childTrlParser.Trl, Connection);

      // The outer loop has no increment, because the inner loop advances i across the whole group.
      // Row i always matches its own key, so each pass consumes at least one row.
      for (int i = 0; i < table.Rows.Count; )
      {
        FastRow row = table.Rows[i];
        TrlCollection childColumnTrls = new TrlCollection();
        TrlCollection parentColumnTrls = new TrlCollection();

        string name = getName(row);
        string parentDatabase = row["ParentDB"].ToString();
        string parentTable = row["ParentTable"].ToString();

        parentTrlParser.Schema = parentDatabase;
        parentTrlParser.DatabaseObject = parentTable;

        ITrl parentTableTrl = new TableTrl(parentTrlParser.Trl, Connection);


        // Groups only run over adjacent rows. For example, rows (FK1, DB1, T1, a→x), (FK1, DB1,
        // T1, b→y), (FK2, DB2, T2, c→z) give FK1 with child columns [a, b] and parent columns [x,
        // y], then FK2 with [c] and [z]. Rows of one key that are split by other rows would
        // produce separate relations.
        for (;
            i < table.Rows.Count && name == getName(table.Rows[i]) &&
              parentDatabase == table.Rows[i]["ParentDB"].ToString() &&
              parentTable == table.Rows[i]["ParentTable"].ToString();
            i++)
        {
          childColumnTrls.Add(new BaseTrl(childTrlParser.Trl + "/COLUMNS/" +
                                          TrlParser.Encode(table.Rows[i]["ChildKeyColumn"].ToString())));
          parentColumnTrls.Add(new BaseTrl(parentTrlParser.Trl + "/COLUMNS/" +
                                           TrlParser.Encode(table.Rows[i]["ParentKeyColumn"].ToString())));
        }

        // A group with an empty name has its rows consumed but produces no relation.
        if (parentTableTrl == null || string.IsNullOrEmpty(name))
        {
          continue;
        }

        TrlRelation trlRelation = new TrlRelation(name, parentTableTrl, parentColumnTrls.ToArray(),
                                     tableTrl, childColumnTrls.ToArray());
        relations.Add(trlRelation);
      }

      return relations.ToArray();
    }

    #endregion internals
  }
}
