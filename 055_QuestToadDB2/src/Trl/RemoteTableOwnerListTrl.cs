/*
 * Lists the distinct creators of tables, views, MQ tables and aliases in the catalog of a remote
 * z/OS location. It uses the same catalog-name parameter and type filter as RemoteTableListTrl. No
 * CreateTrl override exists here, so turning rows into locators is left to SqlTrl. Init must run
 * before construction.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl
{
  internal sealed class RemoteTableOwnerListTrl : SqlTrl
  {
    private static Sql sqlRemoteTableOwners;

    public string RemoteLocation { get; set; }

    public RemoteTableOwnerListTrl(string trl, TrlParser parser, IConnection conn, string remoteLocation)
      : base(trl, conn)
    {
      RemoteLocation = remoteLocation;
      // For example location "LOC1" yields "LOC1.SYSIBM.SYSTABLES ", which is substituted into the
      // FROM clause.
      this.Parameters = new object[] { remoteLocation + ".SYSIBM.SYSTABLES " };
      sql = RemoteTableOwnerListTrl.sqlRemoteTableOwners;
    }

    public RemoteTableOwnerListTrl(string trl, IConnection conn, string remoteLocation)
      : this(trl, new TrlParser(trl), conn, remoteLocation)
    {
    }

    public static void Init()
    {
      // RTRIM and DISTINCT together list each creator only once, without trailing blanks.
      sqlRemoteTableOwners = new Sql(typeof(RemoteTableListTrl), "RemoteTableOwners", "Remote Table Owners",

        @"select distinct SYSIBM.RTRIM(Creator) as Creator  
 from {{Quote(?)}}  
where Type in ('T', 'V', 'M', 'A')
  for fetch only with UR", "DB2ZOS", "8.1");

    }
  }
}
