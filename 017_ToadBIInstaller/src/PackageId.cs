/*
 * Holds two groups of string constants, each exposed through a read-only static property.
 * PackageNewOldState gives the labels New, Same and Older. PackageIdType gives package-name
 * prefixes, and all but IIS end in an underscore. PackageInfo's version parser looks for the last
 * underscore before the version digits.
 */
namespace ToadBIInstaller
{
    internal static class PackageNewOldState
    {
        /// <summary>
        /// These static backing fields are set only here, at declaration, so every getter in both
        /// classes returns its literal unchanged.
        /// </summary>
        private static string _New = "New";
        public static string New
        {
            get { return _New; }
        }

        private static string _Same = "Same";
        public static string Same
        {
            get { return _Same; }
        }

        private static string _Older = "Older";
        public static string Older
        {
            get { return _Older; }
        }
    };

    internal static class PackageIdType
    {
        private static string _RALLEREX = "ToadIntelligenceCentral_";
        public static string RALLEREX
        {
            get { return _RALLEREX; }
        }

        private static string _TICAC = "ToadIntelligenceCentralAdminConsole_";
        public static string TICAC
        {
            get { return _TICAC; }
        }

        private static string _TDP = "ToadDataPoint_pro_";
        public static string TDP
        {
            get { return _TDP; }
        }

        private static string _DECISON_POINT = "ToadDecisionPointPro_";
        public static string DECISON_POINT
        {
            get { return _DECISON_POINT; }
        }

        /// <summary>
        /// Unlike the other prefixes, this value has no trailing underscore.
        /// </summary>
        private static string _IIS = "IIS";
        public static string IIS
        {
            get { return _IIS; }
        }

        private static string _WEBSERVER = "ToadIntelligenceCentralWebServer_";
        public static string WEBSERVER
        {
            get { return _WEBSERVER; }
        }

        private static string _TOADFORORACLE = "ToadForOracle_";
        public static string TOADFORORACLE
        {
            get { return _TOADFORORACLE; }
        }
    }
}
