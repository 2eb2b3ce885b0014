/*
 * Holds the CHECK LOB command options as editable properties. The constructor sets their starting
 * values, and the attributes supply each option's category, label, keyword hint and order.
 * PropertyFilter gates six of the options on the connected server's major version. Exceptions is
 * never gated, so it passes the filter for any connection.
 */
using System.ComponentModel;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Metadata;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.CheckLob
{
    public sealed class CheckLobCmdProp : DB2BaseUtilObject
    {
        /// <summary>
        /// Every option starts off or at zero, so a fresh object carries No for both switches,
        /// Reference share level, and zero for all four counts.
        /// </summary>
        public CheckLobCmdProp()
        {            
            Clone = YesNoEnum.No;
            ShrLevel = CheckLobShrLevelEnum.Reference;
            DrainWait = 0;
            Retry = YesNoEnum.No;
            Retries = 0;
            RetryDelay = 0;
            Exceptions = 0;
        }
        /// <summary>
        /// Returns true for the six version-gated options only when no connection is set or its
        /// major version is at least 9. For example, Major 8 gives false for Clone, while Major 10
        /// or a null connection gives true.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)

        {
            switch(oProp.Name)
            {
                // All six cases repeat the same test, so changing the version threshold means
                // editing each case.
                case "Clone":
                    if (Connection == null || Connection.Version.Major >= 9)
                        return true;
                    return false;
                case "ShrLevel":
                    if (Connection == null || Connection.Version.Major >= 9)
                        return true;
                    return false;
                case "DrainWait":
                    if (Connection == null || Connection.Version.Major >= 9)
                        return true;
                    return false;
                case "Retry":
                    if (Connection == null || Connection.Version.Major >= 9)
                        return true;
                    return false;
                case "Retries":
                    if (Connection == null || Connection.Version.Major >= 9)
                        return true;
                    return false;
                case "RetryDelay":
                    if (Connection == null || Connection.Version.Major >= 9)
                        return true;
                    return false;
            }

            // Any name not listed, such as Exceptions or a base-class property, gets true whatever
            // the version.
            return true;
        }

        /// <summary>
        /// Clone is the only option marked PropertyChange(false); every other option here uses
        /// true.
        /// </summary>
        [GlobalizedCategory("\t General"),
        GlobalizedName("Include clones"),
        GlobalizedDescription("Keyword: CLONE"),
        PropertyOrder(0),
        PropertyChange(false)]
        public YesNoEnum Clone { get; set; }

        [GlobalizedCategory("\t General"),
        GlobalizedName("Share level"),
        GlobalizedDescription("Keyword: SHRLEVEL"),
        PropertyOrder(1),
        PropertyChange(true)]
        public CheckLobShrLevelEnum ShrLevel { get; set; }

        [GlobalizedCategory("\t General"),
        GlobalizedName("Drain wait seconds"),
        GlobalizedDescription("Keyword: DRAIN_WAIT 0 to 1800"),
        PropertyOrder(2),
        PropertyChange(true)]
        public int DrainWait { get; set; }

        [GlobalizedCategory("\t General"),
        GlobalizedName("Retry"),
        GlobalizedDescription("Keyword: RETRY and RETRY_DELAY"),
        PropertyOrder(3),
        PropertyChange(true)]
        public YesNoEnum Retry { get; set; }

        [GlobalizedCategory("\t General"),
        GlobalizedName("\t Retries"),
        GlobalizedDescription("Keyword: RETRY 0 to 255"),
        PropertyOrder(4),
        PropertyChange(true)]
        public int Retries { get; set; }

        [GlobalizedCategory("\t General"),
        GlobalizedName("\t Retry wait seconds"),
        GlobalizedDescription("Keyword: RETRY_DELAY 1 to 1800"),
        PropertyOrder(5),
        PropertyChange(true)]
        public int RetryDelay { get; set; }


        /// <summary>
        /// Order 12 leaves a gap after RetryDelay's 5, and the two-tab category puts this option
        /// outside the General group.
        /// </summary>
        [GlobalizedCategory("\t\t Exception table options"),
        GlobalizedName("Maximum exceptions"),
        GlobalizedDescription("Keyword: EXCEPTIONS"),
        PropertyOrder(12),
        PropertyChange(true)]
        public int Exceptions { get; set; }
    }
}
