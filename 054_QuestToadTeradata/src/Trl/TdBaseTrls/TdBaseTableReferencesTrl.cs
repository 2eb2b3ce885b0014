using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Teradata.SQLs;

namespace Quest.Toad.Teradata.Trl.TdBaseTrls
{
  /// <summary>
  /// Referential constraints of a table from DBC.All_RI_ChildrenV, one row per key column; the
  /// parent list reads the tables this one references, the child list the tables referencing it.
  /// </summary>
  [InitStep(InitPriority.Low1)]
  public class TdBaseTableReferencesTrl : TdBaseSqlTrl
  {
    protected static Sql ListTablesParents = new Sql(typeof(TdBaseTableReferencesTrl), "ListTablesParents",
      "Provide the references of a table to its parent tables.");
    protected static Sql ListTablesChildren = new Sql(typeof(TdBaseTableReferencesTrl), "ListTablesChildren",
      "Provide the references of child tables to a table.");

    /// <summary>
    /// Set when the statement failed; the data then holds the message instead of references.
    /// </summary>
    protected bool hasError;

    public TdBaseTableReferencesTrl(string trl, IConnection connection)
      : base(trl, connection)
    {
      Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
    }

    public static void Init()
    {
      ListTablesParents.Add(SelectStatements.GetParentsSql, "Teradata", "6.0");
      ListTablesChildren.Add(SelectStatements.GetChildsSql, "Teradata", "6.0");
    }

    protected override void QueryDone_EventHandler(object sender, EventArgs e)
    {
      hasError = Exception != null;
      base.QueryDone_EventHandler(sender, e);
    }

    /// <summary>
    /// The relation's name: the index name, or "RI_" and the index number when it has none.
    /// </summary>
    protected static string getName(FastRow row)
    {
      string name = row["IndexName"] == null ? null : row["IndexName"].ToString().Trim();
      if (string.IsNullOrEmpty(name))
        name = "RI_" + row["IndexID"].ToString().Trim();
      return name;
    }
  }
}
