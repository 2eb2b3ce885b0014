/*
 * Lists the tables, views, MQ tables and aliases in the catalog of a remote z/OS location, and
 * builds a typed child locator for each one. The remote location name is joined to
 * SYSIBM.SYSTABLES to form the text fed into the query's template placeholder. CreateTrl picks the
 * locator class from the catalog type code. Init must run before construction.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Alias;
using Quest.Toad.DB2.Trl.MQTable;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.Trl;
namespace Quest.Toad.DB2.Trl
{
  internal sealed class RemoteTableListTrl : SqlTrl
  {
    private static Sql sqlRemoteTableList;

    /// <summary>
    /// Holds the location name given at construction; it is not read back inside this class.
    /// </summary>
    public string RemoteLocation { get; set; }

    public RemoteTableListTrl(string trl, IConnection conn, string remoteLocation)
      : base(trl, conn)
    {
      RemoteLocation = remoteLocation;
      // With location "LOC1" the parameter is "LOC1.SYSIBM.SYSTABLES ", with its trailing blank,
      // and it is placed in the FROM clause through the Quote template.
      this.Parameters = new object[] { remoteLocation + ".SYSIBM.SYSTABLES " };
      sql = RemoteTableListTrl.sqlRemoteTableList;
    }

    public static void Init()
    {
      RemoteTableListTrl.sqlRemoteTableList = new Sql(typeof(RemoteTableListTrl), "RemoteTableList", "Remote Table List",
        @"select Name, type as db2type   
 from {{Quote(?)}}  
where Type in ('T', 'V', 'M', 'A')
  for fetch only with UR", "DB2ZOS", "8.1");
    }

    /// <summary>
    /// The query aliases the column as db2type; unquoted DB2 identifiers fold to upper case, so the
    /// row is read as "DB2TYPE".
    /// </summary>
    protected override ITrl CreateTrl(FastRow row)
    {
      switch (row["DB2TYPE"].ToString())
      {
        case "V":
          return new ViewTrl(this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
        case "M":
          return new MQTableTrl(this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
        case "T":
          return new TableTrl(this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
        case "A":
          return new AliasTrl(this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
      }

      // Any other type code falls back to a table locator; the name is trimmed and encoded as in
      // the branches above.
      return new TableTrl(this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
    }
  }
}
