/*
 * Builds one relation for each foreign key that points at this table, from the rows of the
 * children query. Consecutive rows that share the constraint name, ChildDB and ChildTable form one
 * relation, and each of those rows adds one parent/child key column pair. A key's rows must
 * therefore arrive next to each other. An error, a missing result or an empty result gives an
 * empty array.
 */
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Teradata.Trl.TdBaseTrls;

namespace Quest.Toad.Teradata.Trl.Tables
{
  /// <summary>
  /// Tables referencing this one: one relation per child constraint, from this table's key
  /// columns to the child's.
  /// </summary>
  public class TableChildTrl : TdBaseTableReferencesTrl
  {
    public TableChildTrl(string trl, IConnection connection)
      : base(trl, connection)
    {
      Sql = ListTablesChildren;
    }

    internal TrlRelation[] GetChildren()
    {
      List<TrlRelation> relations = new List<TrlRelation>();
      FastTable table = Data as FastTable;
      if (hasError || table == null || table.Rows.Count == 0)
        return relations.ToArray();

      // The parent parser names this table and never changes; the child parser is re-pointed at
      // each child table in turn.
      TrlParser parentTrlParser = new TrlParser(this);
      parentTrlParser.Extra = null;
      TrlParser childTrlParser = new TrlParser(this);
      childTrlParser.Extra = null;
      ITrl tableTrl = new TableTrl(parentTrlParser.Trl, Connection);

      // There is no increment here because the inner loop moves i past the whole run. For example,
      // rows (FK1,T,A→X), (FK1,T,B→Y), (FK2,U,A→Z) give FK1 with A,B→X,Y, then FK2 with A→Z.
      for (int i = 0; i < table.Rows.Count; )
      {
        FastRow row = table.Rows[i];
        TrlCollection parentColumnTrls = new TrlCollection();
        TrlCollection childColumnTrls = new TrlCollection();
        string name = getName(row);
        string childDatabase = row["ChildDB"].ToString();
        string childTable = row["ChildTable"].ToString();
        childTrlParser.Schema = childDatabase;
        childTrlParser.DatabaseObject = childTable;
        ITrl childTableTrl = new TableTrl(childTrlParser.Trl, Connection);
        for (;
            i < table.Rows.Count && name == getName(table.Rows[i]) &&
              childDatabase == table.Rows[i]["ChildDB"].ToString() &&
              childTable == table.Rows[i]["ChildTable"].ToString();
            i++)
        {
          parentColumnTrls.Add(new BaseTrl(parentTrlParser.Trl + "/COLUMNS/" +
                                           TrlParser.Encode(table.Rows[i]["ParentKeyColumn"].ToString())));
          childColumnTrls.Add(new BaseTrl(childTrlParser.Trl + "/COLUMNS/" +
                                          TrlParser.Encode(table.Rows[i]["ChildKeyColumn"].ToString())));
        }
        // A run with an empty name is still consumed, so the loop moves on, but it adds no
        // relation.
        if (string.IsNullOrEmpty(name))
          continue;
        relations.Add(new TrlRelation(name, tableTrl, parentColumnTrls.ToArray(), childTableTrl, childColumnTrls.ToArray()));
      }
      return relations.ToArray();
    }
  }
}
