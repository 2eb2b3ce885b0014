// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System.Globalization;

namespace Devart.Data.Oracle
{
    /// <summary>NLS settings of the client session.</summary>
    public class OracleGlobalization
    {
        private static OracleGlobalization application = new OracleGlobalization();

        public string Language { get; set; } = "AMERICAN";
        public string Territory { get; set; } = "AMERICA";
        public string DateFormat { get; set; } = "DD-MON-RR";
        public string TimeStampFormat { get; set; } = "DD-MON-RR HH.MI.SSXFF AM";
        public string TimeStampTZFormat { get; set; } = "DD-MON-RR HH.MI.SSXFF AM TZR";
        public string NumericCharacters { get; set; } = ".,";
        public string ClientCharacterSet { get; set; } = "AL32UTF8";

        public static OracleGlobalization GetSystemInfo() => (OracleGlobalization)application.MemberwiseClone();

        public static OracleGlobalization GetApplicationInfo() => (OracleGlobalization)application.MemberwiseClone();

        public static void SetApplicationInfo(OracleGlobalization info) => application = (OracleGlobalization)info.MemberwiseClone();
    }

    public static class OracleUtils
    {
        /// <summary>The text of an Oracle value, as the provider shows it.</summary>
        public static string OracleValueToString(object value)
        {
            if (value == null || value is System.DBNull)
                return "";
            return System.Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
