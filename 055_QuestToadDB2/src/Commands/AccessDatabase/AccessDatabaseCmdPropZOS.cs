/*
 * Settings object for an access database command on z/OS. It holds the connection it was built
 * with and a Mode choice whose three values carry display names for a property grid. Its property
 * filter reads the connection's major version to decide whether a property named Clone is kept,
 * and passes every other property.
 */
using System.ComponentModel;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Commands.AccessDatabase
{
    public sealed class AccessDatabaseCmdPropZOS : DB2BaseUtilObject
    {
        public enum ModeEnum
        {
            [GlobalizedName("Force the physical opening of page set/partition")] OPEN,
            [GlobalizedName("Remove group buffer pool dependency")] NGBPDEP,
            [GlobalizedName("Externalize real-time statistics and optimizer recommendations")] STATS
        }

        /// <summary>
        /// Stores the connection that PropertyFilter later reads for its version check, so a null
        /// connection here would make filtering Clone throw.
        /// </summary>
        public AccessDatabaseCmdPropZOS(IConnection connection)
        {
            Connection = connection;
        }

        /// <summary>
        /// Until set, Mode is OPEN, the enum's first member and default value.
        /// </summary>
        [GlobalizedCategory("\t General"), GlobalizedName("Mode"), GlobalizedDescription("\t MODE"),
         PropertyOrder(1)]
        public ModeEnum Mode { get; set; }

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return PropertyFilter(oProp.Name);
        }

        /// <summary>
        /// Returns false only for Clone on a connection whose major version is below 9; for
        /// example, version 8 drops it while 9 or 11 keeps it. Every other name returns true.
        /// </summary>
        private bool PropertyFilter(string name)
        {
            switch (name)
            {
                case "Clone":
                    if (Connection.Version.Major >= 9)
                        return true;
                    else
                        return false;
                default:
                    return true;
            }
        }
    }
}
