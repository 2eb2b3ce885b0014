/*
 * Reads and appends server entries in an ini-style file under the directory named by an
 * environment variable, which is read once when the class is first used. GetInterfaceServerList
 * walks the file top to bottom, tracking the current [section] name and a table of $name=value
 * substitutions, and turns each query line into a QueryEntry. AddEntryToInterfaceFile uses that
 * list to avoid adding a section name that already exists. When the variable is unset or the file
 * is missing, the list comes back empty and nothing is written.
 */
using System.Collections.Generic;
using System.Linq;

using System;
using System.IO;

using Quest.Common.Util.Extensions;

namespace Quest.Toad.SAPHana.Util
{
    public static class SqlInterface
    {
        private static readonly string _sapHanaEnv = Environment.GetEnvironmentVariable("TOAD_SAP_HANA");

        public static string FilePath
        {
            get
            {
                // With the variable set to C:\Db the path is C:\Db\ini\sql.ini.
                return string.IsNullOrEmpty(_sapHanaEnv)
                    ? string.Empty : _sapHanaEnv + @"\ini\sql.ini";
            }
        }

        public static List<QueryEntry> GetInterfaceServerList()
        {
            List<QueryEntry> servers = new List<QueryEntry>();
            Dictionary<string, string> substituteDictionary = new Dictionary<string, string>();
            // Any exception while reading, including a query line with no host field, ends the
            // read and returns the entries collected so far.
            try
            {
                if (!string.IsNullOrEmpty(_sapHanaEnv) && File.Exists(FilePath))
                {
                    string line;
                    string currentServerName = string.Empty;
                    using (StreamReader sr = File.OpenText(FilePath))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.StartsWith("["))
                            {
                                // All leading '[' and trailing ']' characters are removed, and the
                                // name applies to every query line that follows until the next
                                // section.
                                currentServerName = line.TrimStart('[').TrimEnd(']');
                            }
                            if (line.StartsWith("$"))
                            {
                                try
                                {
                                    // Splitting on every '=' keeps only the text between the first
                                    // and second '=' as the value, and the first definition of a
                                    // key wins. The key keeps its "$", so "$srv=TCP,db01,30015" is
                                    // stored under "$srv".
                                    string[] keyValuePair = line.Split('=');
                                    if (keyValuePair.Length >= 2 && !substituteDictionary.ContainsKey(keyValuePair[0]))
                                    {
                                        substituteDictionary.Add(keyValuePair[0], keyValuePair[1]);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (line.StartsWith("query", StringComparison.InvariantCultureIgnoreCase))
                            {
                                QueryEntry serverEntry = new QueryEntry();
                                // Takes the text after the first '='. If that text without
                                // trailing ';' matches a substitution key, the stored value
                                // replaces it, so "query=$srv;" expands to TCP,db01,30015.
                                string entry = line.Substring(line.IndexOf("=") + 1);

                                if (substituteDictionary.ContainsKey(entry.TrimEnd(';')))
                                    entry = substituteDictionary[entry.TrimEnd(';')];

                                string[] serviceObj = entry.Split(',');
                                if (serviceObj.Length >= 1)
                                {
                                    serverEntry.ServerName = currentServerName;
                                    string networkDriver = serviceObj[0];
                                    // A line whose driver is not one of the five enum names,
                                    // compared without case, is skipped entirely.
                                    if (!networkDriver.In(new[] { "NLMSNMP", "NLWNSCK", "NLNWLINK", "TCP", "SPX" }, StringComparison.InvariantCultureIgnoreCase))
                                        continue;
                                    serverEntry.NetworkDriver = (QueryEntry.NetworkDriverEnum)Enum.Parse(typeof(QueryEntry.NetworkDriverEnum), networkDriver, true);
                                    serverEntry.Host = serviceObj[1];
                                    // Defaults to 5000 when the third field is missing or empty,
                                    // while a non-numeric third field makes TryParse set 0.
                                    // "query=TCP,db01,30015" under [PROD] gives ServerName PROD,
                                    // driver TCP, host db01 and port "30015".
                                    Int32 port = 5000;
                                    if (serviceObj.Length >= 3 && !string.IsNullOrEmpty(serviceObj[2]))
                                    {
                                        Int32.TryParse(serviceObj[2], out port);
                                    }
                                    serverEntry.Port = port.ToString();
                                }
                                servers.Add(serverEntry);
                            }
                        }
                    }
                }
            }
            catch
            {

            }

            return servers;
        }

        public static void AddEntryToInterfaceFile(string serverName, string hostName, string port)
        {
            if (string.IsNullOrEmpty(_sapHanaEnv))
            {
                return;
            }

            if (!File.Exists(FilePath))
            {
                return;
            }

            // Re-reads the whole file and compares section names ignoring case.
            var serverList = GetInterfaceServerList();

            if (serverList.Any(entry => entry.ServerName.Equals(serverName, StringComparison.InvariantCultureIgnoreCase)))
            {
                return;
            }

            // Writes a blank line, the section header, and master and query lines over TCP, e.g.
            // [PROD], master=TCP,db01,30015 and query=TCP,db01,30015, in the format
            // GetInterfaceServerList reads back.
            StreamWriter file = File.AppendText(FilePath);
            file.WriteLine(string.Empty);
            file.WriteLine($@"[{serverName}]");
            file.WriteLine(string.Format(@"master=TCP,{0},{1}", hostName, port));
            file.WriteLine(string.Format(@"query=TCP,{0},{1}", hostName, port));
            file.Flush();
            file.Close();
        }
    }
}
