/*
 * Defines the query object for caching facility resources. The constructor appends CF/RESOURCES to
 * the connection's type location and attaches one shared Sql instance, whose query returns ID,
 * name and value rows, the layout that CachingFacilityResourcesInfo.Read groups by ID.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public class CachingFacilityResourcesInfoTrl : SqlTrl
    {
        public CachingFacilityResourcesInfoTrl(IConnection connection)
            : base(connection.TypeTrl.Location + ("CF/RESOURCES"), connection)
        {
            this.Sql = _sql;
        }

        private static Sql _sql = new Sql(
            typeof(CachingFacilityResourcesInfoTrl),
            "CachingFacilityResources",
            "Caching Facility Resources",
            @"SELECT ID,name,value
                                            FROM SYSIBMADM.ENV_CF_SYS_RESOURCES",
            "DB2",
            "10.0");
    }
}
