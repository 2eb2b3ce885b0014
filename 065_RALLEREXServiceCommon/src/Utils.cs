using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using RALLEREXService.Common.Config;
using RALLEREXService.Common.Exception;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace RALLEREXService.Common
{
    /// <summary>
    /// Provide a set methods that which used for common purpose
    /// </summary>
    public static class Utils
    {

        /// <summary>
        /// Verify the target objects name is a valid
        /// </summary>
        /// <param name="objectName"></param>
        /// <returns>True if the object name is valid</returns>
        public static bool ValidateIdentifier(string objectName)
        {
            if (objectName == null)
            {
                return false;
            }
            // At least one letter, digit or dot must come first. Underscores are allowed only
            // after that, and spaces or backquotes never match. The name is trimmed before it is
            // tested.
            const string PATTERN = @"^([A-Za-z0-9\.]+){1}[A-Za-z0-9_\.]*$";
            return Regex.Match(objectName.Trim(), PATTERN, RegexOptions.IgnoreCase).Success;
        }

        /// <summary>
        /// Format artifact key with database name and the object name    
        /// </summary>
        /// <param name="databaseName">the db's name which object belongs to</param>
        /// <param name="objectName">repository object name</param>
        /// <returns>The formated artifact key value</returns>
        public static string FormatArtifactKey(string databaseName, string objectName)
        {
            // For example, ("db", "t1") gives `db`.`t1`. The parts are not escaped here;
            // SanitizeStringForQuery does that.
            return string.Format(CultureInfo.InvariantCulture, "`{0}`.`{1}`", databaseName, objectName);
        }

        /// <summary>
        /// Lower-cases a username of at most 16 chars.
        /// Longer usernames are returned unchanged.
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static string TruncateWindowsUsername ( string userName )
        {
            if(userName == null) {
                return null;
            }
            // Exactly 16 characters are still lower-cased; only 17 or more are returned untouched.
            if(userName.Length > 16)
            {
                // Return unchanged. These usernames might be DN usernames whose checking is taken care later.
                return userName;
            }
            else
            {
                // ToLower uses the current culture, so some letters can lower-case differently
                // from one locale to another.
                return userName.ToLower();
            }

        }

        /// <summary>
        /// try parse o to int return the default value if o is null or o is not a int
        /// </summary>
        /// <returns>
        /// Return defaultvalue if o is null or o is not a int.
        /// Otherwise return value that o2i(o)
        /// </returns>
        /// <param name="value"></param>
        /// <param name="defaultvalue"></param>
        public static int TryObjectToInt(object value, int defaultvalue)
        {
            if (value == null)
            {
                return defaultvalue;
            }
            // Any object is tried through its ToString. For example, a boxed long that is larger
            // than int.MaxValue falls back to defaultvalue.
            var strValue = value.ToString();
            if (string.IsNullOrEmpty(strValue))
            {
                return defaultvalue;
            }
            int intValue = 0;
            if (int.TryParse(strValue, out intValue))
            {
                return intValue;
            }
            return defaultvalue;
        }

        /// <summary>
        /// Get the milliseconds from current time to midnight
        /// </summary>
        public static long MilliSecsToMidnight
        {
            get
            {
                DateTime now = DateTime.Now;
                int hour = 0;
                int min = 0;
                // This counts the whole seconds left until the next midnight and ignores
                // milliseconds. At 23:59:59 the three terms are all 0, so the result is 0.
                hour = 24 - now.Hour - 1;
                min = 60 - now.Minute - 1;
                return (60 - now.Second - 1 + min * 60 + hour * 3600) * 1000;
            }
        }


        /// <summary>
        /// Contain the hostname and all ports number
        /// </summary>
        /// <returns> The string contain hostname and port number.</returns>
        public static string GetRALLEREXWebAppHost()
        {
            string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string hostName = Dns.GetHostName();
            // If the machine has no DNS domain, domainName is empty. EndsWith("") is then true, so
            // the bare host name is returned.
            if (!hostName.EndsWith(domainName, StringComparison.OrdinalIgnoreCase))
            {
                hostName += "." + domainName;
            }
            return hostName;
        }

        /// <summary>
        /// Contain the all ports number
        /// </summary>
        /// <returns> The string contain port number.</returns>
        public static string GetRALLEREXWebAppPort()
        {
            List<String> ports = GetWebAppPorts();
            if (ports.Count > 0)
            {
                // The first port follows the order built in GetWebAppPorts: any-host ports first,
                // then host-name ports, then IP ports.
                return ports[0];
            }

            // An empty string means no port was found. The config file itself being missing throws
            // before this point.
            return "";
        }

        public static string GetRALLEREXWebAppPorts()
        {
            List<String> ports = GetWebAppPorts();
            return string.Join(",", ports);
        }

        private static string GetWebAppConfigFile()
        {
            string webAppConfigFile = string.Empty;
            // The 64-bit registry view is opened directly, so a 32-bit process still reads the
            // 64-bit key.
            RegistryView view = RegistryView.Registry64;
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            {
                RegistryKey rk = localKey.OpenSubKey(@"SOFTWARE\Quest Software\Toad Intelligence Central");
                if (rk == null)
                {
                    throw new RALLEREXException("Toad Intelligence Central Web Server is not installed.", System.Net.HttpStatusCode.NotFound);
                }
                // The config file is looked for under the install path, at
                // webserver\appsettings.json.
                webAppConfigFile = (string)rk.GetValue("InstallPath") + "\\webserver\\appsettings.json";
                if (!File.Exists(webAppConfigFile))
                {
                    throw new RALLEREXException(webAppConfigFile + "doesn't exist.", System.Net.HttpStatusCode.NotFound);
                }
            }
            return webAppConfigFile;
        }

        private static List<String> GetWebAppPorts()
        {
            string webAppConfigFile = GetWebAppConfigFile();
            List<String> allPorts = new List<String>();
            List<String> anyPorts = new List<String>();
            List<String> hostnamePorts = new List<String>();
            List<String> ipaddrPorts = new List<String>();
            string jsonPort = string.Empty;

            using (StreamReader f = File.OpenText(webAppConfigFile))
            using (JsonTextReader r = new JsonTextReader(f))
            {
                // A top-level "Port" value counts as a port on every interface. Spaces are removed
                // so that it matches the form the regex gives.
                JObject webAppConfig = (JObject)JToken.ReadFrom(r);
                JToken webAppPort = webAppConfig["Port"];
                if (webAppPort != null)
                {
                    jsonPort = webAppPort.ToString();
                    jsonPort = jsonPort.Replace(" ", "");
                    anyPorts.Add(jsonPort);
                }
            }

            // The whole file is scanned as text, so every "Url": "http(s)://host:port" entry is
            // found wherever it is nested. The match times out after 5 seconds.
            Regex reUrlHostPort = new Regex("\"Url\"\\s*:\\s*\"\\s*http(s)?://(?<hostname>[\\*a-z0-9\\-\\._~%]+):(?<port>[0-9]+)\\s*\"", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(5000));
            MatchCollection mcUrlHosts = reUrlHostPort.Matches(File.ReadAllText(webAppConfigFile));
            for (int i = 0; i < mcUrlHosts.Count; i++)
            {
                string jsonHost = mcUrlHosts[i].Result("${hostname}");
                string jsonHostPort = mcUrlHosts[i].Result("${port}");
                int portNum;
                if (!string.IsNullOrEmpty(jsonHost) && 
                    (int.TryParse(jsonHostPort, out portNum)))
                {
                    // A "*" host listens on every interface, so it ranks with the top-level Port.
                    if ("*".Equals(jsonHost))
                    {
                        anyPorts.Add(jsonHostPort);
                    }
                    else
                    {
                        IPAddress ip;
                        if (IPAddress.TryParse(jsonHost, out ip))
                        {
                            ipaddrPorts.Add(jsonHostPort);
                        }
                        else
                        {
                            hostnamePorts.Add(jsonHostPort);
                        }
                    }
                }
            }
            // The order here decides which port GetRALLEREXWebAppPort reports. Ports that appear more
            // than once are not removed.
            allPorts.AddRange(anyPorts);
            allPorts.AddRange(hostnamePorts);
            allPorts.AddRange(ipaddrPorts);
            return allPorts;
        }

        /// <summary>
        /// Get the date time value.
        /// </summary>
        /// <param name="reader">The date reader.</param>
        /// <param name="index">The index.</param>
        /// <param name="defaultValue">The default value</param>
        /// <returns>The date time value</returns>
        public static DateTime GetDateTimeValue(IDataReader reader, int index, DateTime defaultValue)
        {
            if (reader == null)
            {
                return defaultValue;
            }

            // A null reader gives defaultValue. A DB NULL also gives defaultValue instead of
            // throwing from GetDateTime.
            if (!reader.IsDBNull(index))
            {
                return reader.GetDateTime(index);
            }

            return defaultValue;
        }

        /// <summary>
        /// Get the date time string.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="index">The index.</param>
        /// <param name="defaultValue">The date time.</param>
        /// <returns>The date time string.</returns>
        public static string GetDateTimeString(IDataReader reader, int index, DateTime? defaultValue = null)
        {
            if (reader == null)
            {
                return "";
            }

            if (reader.IsDBNull(index))
            {
                return FormatDateTime(TimeFormat, defaultValue);
            }

            DateTime defaultTime;
            // The column is read as text and parsed, so a column that is not a string type throws
            // in GetString. The result is always formatted with TimeFormat.
            if (DateTime.TryParse(reader.GetString(index), out defaultTime))
            {
                return FormatDateTime(TimeFormat, defaultTime);
            }

            return FormatDateTime(TimeFormat, defaultValue);
        }

        /// <summary>
        /// Get the string value.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="index">The index.</param>
        /// <returns>The string value.</returns>
        public static string GetStringValue(IDataReader reader, int index)
        {
            // Be aware that a null reader gives "" while a DB NULL gives null.
            if (reader == null)
            {
                return "";
            }

            if (!reader.IsDBNull(index))
            {
                return reader.GetString(index);
            }

            return null;
        }

        /// <summary>
        /// Get string value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The string value.</returns>
        public static string GetStringValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// Get the string empty value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The string empty value.</returns>
        public static string GetStringEmptyValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

            return string.Empty;
        }

        /// <summary>
        /// String Equals Ignore Case
        /// </summary>
        public static bool StringEqualsIgnoreCase(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sanitize a string with separation chars.
        /// </summary>
        /// <param name="inputString">The string to be sanitized.</param>
        /// <returns>Sanitized string with separation chars.</returns>
        public static string SanitizeStringForQuery(string inputString)
        {
            // Doubling the backquotes keeps a name inside one quoted identifier. For example, a`b
            // becomes `a``b`, and null becomes ``.
            return "`" + (inputString == null ? null : inputString.Replace("`", "``")) + "`";
        }

        /// <summary>
        /// Formats a <c>DateTime</c> value to correct portable format.
        /// </summary>
        /// <param name="format">String used to format time.</param>
        /// <param name="time">The nullable <c>DateTime</c> parameter.</param>
        public static string FormatDateTime(string format, DateTime? time)
        {
            if (time.HasValue)
            {
                return time.Value.ToString(format, DateTimeFormatInfo.InvariantInfo);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the int value.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="index">The index.</param>
        /// <returns>The int value.</returns>
        public static int GetIntValue(IDataReader reader, int index)
        {
            if (reader == null)
            {
                return 0;
            }

            if (!reader.IsDBNull(index))
            {
                return reader.GetInt32(index);
            }

            return 0;
        }

        /// <summary>
        /// Get the string empty value.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="index">The index.</param>
        /// <returns>The string value.</returns>
        public static string GetStringEmptyValue(IDataReader reader, int index)
        {
            if (reader == null)
            {
                return "";
            }

            if (!reader.IsDBNull(index))
            {
                return reader.GetString(index);
            }

            return string.Empty;
        }

        /// <summary>
        /// The default size of the file stream
        /// </summary>
        public static readonly int DefaultBufferSize = 4096;

        /// <summary>
        /// Get temporary file's stream.
        /// </summary>
        /// <returns>A <c>File Stream</c> of the temporary file.</returns>
        public static FileStream GetTempFileStream()
        {
            return GetTempFileStream(DefaultBufferSize);
        }

        /// <summary>
        /// Get temporary file's stream.
        /// </summary>
        /// <param name="bufferSize">Sets the buffer size of the <c>FileStream</c>. Default is set to <c>Utils.DefaultBufferSize</c>.</param>
        /// <returns>A <c>File Stream</c> of the temporary file.</returns>
        public static FileStream GetTempFileStream(int bufferSize)
        {
            if (!Directory.Exists(DBConfig.RALLEREXTempFolderPath))
            {
                Directory.CreateDirectory(DBConfig.RALLEREXTempFolderPath);
            }

            // The random name and CreateNew never open an existing file. The file is deleted once
            // the stream is closed.
            return new FileStream(Path.Combine(DBConfig.RALLEREXTempFolderPath, Path.GetRandomFileName()),
                                  FileMode.CreateNew,
                                  FileAccess.ReadWrite,
                                  FileShare.None,
                                  bufferSize,
                                  FileOptions.DeleteOnClose);
        }

        /// <summary>
        /// The date and time format
        /// </summary>
        public static readonly string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// The CSV reserved chars
        /// </summary>
        static char[] CSVReservedChars = new char[] { '"', ',', '\r', '\n' };

        /// <summary>
        /// Sanitize a string for CSV processing.
        /// </summary>
        /// <param name="input">The string to be sanitized.</param>
        /// <returns>Sanitized string that can safely be written to a CSV file.</returns>
        public static string SanitizeStringForCSV(string input)
        {
            // The input must not be null. For example, a"b,c becomes "a""b,c".
            if (input.IndexOfAny(CSVReservedChars) != -1)
            {
                input = input.Replace("\"", "\"\"");
                input = "\"" + input + "\"";
            }

            return input;
        }

        /// <summary>
        /// Convert the null value to 'null' for DBParameter.
        /// </summary>
        /// <param name="input">The string need to be converted.</param>
        /// <returns>'null' if input is blank</returns>
        public static string GetDBParametersValue(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                return input;
            }
            else
            {
                // This returns the four-letter text "null", not a null reference.
                return "null";
            }
        }

        /// <summary>
        /// This method strips and returns true if the incoming string matches SQL injections.  It uses regex to detect injections.
        /// </summary>
        /// <param name="sql">The incoming string</param>
        /// <returns>true if sql should be blocked; false otherwise</returns>
        public static bool IsStripSQLInjection(string sql)
        {
            if (!string.IsNullOrEmpty(sql))
            {
                string BadStuff1 = @"((\%27)|(\'))(\-\-)";
                string BadStuff2 = @"((\%27)|(\'))\s*((\%6F)|o|(\%4F))((\%72)|r|(\%52))";
                string BadStuff3 = @"\s+exec(\s|\+)+(s|x)p\w+";
                // The keyword is matched in any case, as a whole word followed by whitespace, so
                // "delete " is caught but "last_update " is not.
                string BadStuff4 = @"\b(INSERT|UPDATE|ALTER|DELETE|UPDATE|DROP|CREATE|TRUNCATE)\s";

                return (Regex.IsMatch(sql, BadStuff1) || Regex.IsMatch(sql, BadStuff2) || Regex.IsMatch(sql, BadStuff3) || Regex.IsMatch(sql, BadStuff4, RegexOptions.IgnoreCase));
            }
            return false;
        }

        /// <summary>
        /// This method is used to verify the content type, to avoid cross site request forgeries
        /// https://www.owasp.org/index.php/Cross-Site_Request_Forgery_(CSRF)
        /// </summary>
        /// <param name="incoming">incoming content type</param>
        /// <param name="expected">expected content type</param>
        /// <returns>true if the incoming content type matches the expected content type</returns>
        public static bool VerifyContentType ( string incoming, string expected )
        {
            if( string.IsNullOrWhiteSpace(incoming) )
            {
                return false;
            }
            else
            {
                // This is a substring test, so "application/json; charset=utf-8" matches
                // "application/json". The expected value must not be null.
                return incoming.ToUpperInvariant().Contains(expected.ToUpperInvariant());
            }
        }

        /// <summary>
        /// The string replacement to avoid XSS attacks when returning json.
        /// </summary>
        /// <param name="input">The original input</param>
        /// <returns>The escaped string</returns>
        public static string EscapeJsonString(string input)
        {
            if (input == null)
            {
                return "";
            }
            // Backslashes are doubled first, so the later replaces only see text that has already
            // been escaped. The \b, \n, \r and \t replaces look for the control characters.
            return input.Replace("\\", "\\\\")
                .Replace("\"", "\\\"")
                .Replace("\b", "\\b")
                .Replace("\n", "\\n")
                .Replace("\r", "\\r")
                .Replace("\t", "\\t");
        }

        //#################### Domain Functions ####################

        enum COMPUTER_NAME_FORMAT
        {
            ComputerNameNetBIOS,
            ComputerNameDnsHostname,
            ComputerNameDnsDomain,
            ComputerNameDnsFullyQualified,
            ComputerNamePhysicalNetBIOS,
            ComputerNamePhysicalDnsHostname,
            ComputerNamePhysicalDnsDomain,
            ComputerNamePhysicalDnsFullyQualified
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern bool GetComputerNameEx(COMPUTER_NAME_FORMAT NameType,
            [Out] StringBuilder lpBuffer, ref uint lpnSize);

        /*
         * Returns the DNS domain this computer is joined to.
         * If not joined to a domain: Returns an empty string
         */

        public static string GetJoinedDomain()
        {
            // The buffer holds 260 characters. The return value is not checked, so a name that
            // does not fit gives an empty string.
            uint nSize = 260;
            StringBuilder sb = new StringBuilder((int)nSize);
            GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameDnsDomain, sb, ref nSize);
            return sb.ToString();
        }        
    }
}
