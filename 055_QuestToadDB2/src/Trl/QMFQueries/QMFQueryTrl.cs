/*
 * Represents a single QMF query node with three children: a query list for its schema, its
 * properties and its SQL text.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.QMFQueries
{
  public sealed class QMFQueryTrl : DB2ObjectTrl
  {
    public QMFQueryTrl(string trl, IConnection conn) : base(trl, conn)
    {
      ImageIndex = 867;
    }

    protected internal override TrlCollection CreateTlrCollection()
    {
      // The list child gets a location with type QMFQUERY in the same schema and no object name,
      // so it points at the schema level rather than at this query.
      TrlParser parser = new TrlParser(Location);
      TrlCollection col = new TrlCollection();
      parser.Schema = Parser.Schema;
      parser.DatabaseObject = null;
      parser.Type = "QMFQUERY";
      col.Add(new QMFQueryListTrl(parser.Trl, parser, Connection));
      col.Add(new QMFQueryPropertyTrl(Location + "/PROPERTIES", Connection));
      col.Add(new QMFQuerySQLTrl(Location + "/SQL", Connection));
      return col;
    }

    public override string Description
    {
      get { return Global.GetString("Query {0}.{1}", Parser.Schema, Parser.DatabaseObject); }
      set { }
    }
  }
}
