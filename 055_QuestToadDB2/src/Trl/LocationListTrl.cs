/*
 * Lists the locations from SYSIBM.LOCATIONS on DB2 for z/OS, with one child locator per location
 * name. Init must run before construction so the shared query exists.
 */
using System;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Db;
namespace Quest.Toad.DB2.Trl
{
  internal sealed class LocationListTrl : SqlTrl
  {
    private static Sql sqlLocationList;

    public LocationListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
    {
      sql = sqlLocationList;
    }

    public LocationListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
    {
    }

    public static void Init()
    {
      sqlLocationList = new Sql
        (typeof(LocationListTrl), "Locations", "Locations",
        @"
select SYSIBM.RTRIM(Location) as Location
  from SysIbm.Locations
   for fetch only with UR"
        , "DB2ZOS", "8.1");
    }

    /// <summary>
    /// Strips trailing blanks and encodes the name before appending it to this locator's path, so
    /// special characters stay part of the name.
    /// </summary>
    protected override ITrl CreateTrl(FastRow row)
    {
      return new BaseTrl(this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), this.Connection);
    }
  }
}
