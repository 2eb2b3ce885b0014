/*
 * Reads the hub's build version, platform, timestamp and architecture from its version view into a
 * single ServerProperties object, with the aliases mapping the columns by name.
 */
using System.Linq;
using RALLEREXService.DBConnector;
using RALLEREXService.Entity.Version;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL
{
    public class VersionDAL : BaseDAL, IVersionDAL
    {
        public ServerProperties LoadServerProperties()
        {
            var sql = "select build_version as BuildVersion, " +
                "build_platform as BuildPlatform, " +
                "build_timestamp as BuildTimestamp, " +
                "build_arch as BuildArch " +
                "from hub_get_version";
            return DBHelper.QueryOne<ServerProperties>(sql, null);
        }
    }
}
