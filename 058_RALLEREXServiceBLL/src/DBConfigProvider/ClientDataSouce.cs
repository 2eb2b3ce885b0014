/*
 * Builds ODBC connection settings for Oracle and can resolve a TNS alias. When the TDP XML marks
 * the connection as "client", the Host value is treated as an alias. GetTnsNamesOraclePath picks
 * an Oracle home from the registry whose oci.dll is reachable through PATH. GetAliasesSortedList
 * splits that home's TNSNAMES.ORA into top-level entries, and GetSettingValue pulls HOST, PORT and
 * SERVICE_NAME out of the chosen entry. TnsSettingKeys computes this once per instance, and the
 * Server, PortNumber and DBName overrides prefer its values, which then feed URI.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using RALLEREXService.Common;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;
using Microsoft.Win32;

namespace RALLEREXService.BLL.DBConfigProvider
{
    public class OracleDataSource : DBProviderBLL
    {
        //TNSNames

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Cache behind TnsSettingKeys: null means not yet computed, and an empty list means no TNS
        /// values apply.
        /// </summary>
        private SortedList _tnsSettingKeys;

        /// <summary>
        /// Format template in which {0} becomes the alias; layout whitespace is ignored through
        /// IgnorePatternWhitespace. Balancing groups do the work: each "(" pushes Open, each ")"
        /// pops it and records in Settings the text between that pair, and (?(Open)(?!)) fails the
        /// match if a parenthesis stays open. For "db=(D=(A=(HOST=h)(PORT=1)))" Settings gets
        /// "HOST=h", "PORT=1" and "A=(HOST=h)(PORT=1)"; the last one still contains "(" and is
        /// dropped later.
        /// </summary>
        private static readonly string _TNS_Pattern = @"{0}(\s+)?=(\s+)?\(
            [^\(\)]*
            (
                        (
                                    (?<Open>\()
                                    [^\(\)]*
                        )+
                        (
                                    (?<Settings-Open>\))
                                    [^\(\)]*
                        )+
            )*
            (?(Open)(?!))
        \)";

        /// <summary>
        /// Only these setting names are taken from a TNS entry, compared against the uppercased
        /// key.
        /// </summary>
        private static List<string> _KeysName = new List<string>() { "HOST", "PORT", "SERVICE_NAME" };

        public override DBProviderType DBType
        {
            get
            {
                return DBProviderType.Oracle;
            }
        }

        public override string ProviderType
        {
            get
            {
                return "ODBC" + HubBitVersion;
            }
        }
        public override string ConnectionType
        {
            get
            {
                return "Oracle";
            }
        }

        protected override string Driver
        {
            get
            {
                var driver = base.Driver;
                if (!string.IsNullOrEmpty(driver))
                {
                    return driver;
                }
                // Used only when the base class supplies no driver name.
                return "Oracle in OraClient12Home1";
            }
        }

        protected override string URI
        {
            get
            {
                // Uses the overridden Server, PortNumber and DBName, so any TNS values end up in
                // the dbq part as host:port/service.
                return string.Format("odbc:DRIVER={0}; dbq={1}:{2}/{3};",
                    Driver, Server, PortNumber, DBName);
            }
        }

        protected override string PortNumber
        {
            get
            {
                // Precedence: PORT from the TNS entry, then the base value, then Oracle's default
                // listener port 1521.
                if (TnsSettingKeys.ContainsKey("PORT"))
                {
                    return TnsSettingKeys["PORT"].ToString();
                }
                var portNumber = base.PortNumber;
                if (!string.IsNullOrEmpty(portNumber))
                {
                    return portNumber;
                }
                return "1521";
            }
        }

        protected override string Server
        {
            get
            {
                // A HOST from the TNS entry wins over the base value; DBName below treats
                // SERVICE_NAME the same way.
                if (TnsSettingKeys.ContainsKey("HOST"))
                {
                    return TnsSettingKeys["HOST"].ToString();
                }
                return base.Server;
            }
        }

        protected override string DBName
        {
            get
            {
                if (TnsSettingKeys.ContainsKey("SERVICE_NAME"))
                {
                    return TnsSettingKeys["SERVICE_NAME"].ToString();
                }
                return base.DBName;
            }
        }

        private SortedList TnsSettingKeys
        {
            get
            {
                if (_tnsSettingKeys == null)
                {
                    // The empty list is stored before any check, so later reads return it without
                    // repeating the lookup, even when nothing was found. XmlTdp must therefore be
                    // filled before the first read.
                    _tnsSettingKeys = new SortedList();

                    var hasConnType = GetElement(XmlTdp, "ConnectionType");
                    if (hasConnType != null && hasConnType.Value.ToLower() == "client")
                    {
                        var host = GetElement(XmlTdp, "Host");
                        if (host == null)
                        {
                            return _tnsSettingKeys;
                        }

                        // Lowercased because GetAliasesSortedList stores alias names in lower
                        // case.
                        var tnsKey = host.Value.ToLower();
                        // An empty path yields an empty alias list, so a missing TNSNAMES.ORA ends
                        // in the warning below.
                        var path = GetTnsNamesOraclePath();
                        var aliasesSortedList = GetAliasesSortedList(path);
                        if (!aliasesSortedList.ContainsKey(tnsKey))
                        {
                            log.WarnFormat("Can not find out TNSNames '{0}' in '{1}'", tnsKey, path);
                            return _tnsSettingKeys;
                        }

                        // The stored entry text begins with the alias itself, which the pattern in
                        // GetSettingValue expects.
                        _tnsSettingKeys = GetSettingValue(tnsKey, aliasesSortedList[tnsKey].ToString());
                    }
                }
                return _tnsSettingKeys;
            }
        }

        private static string GetTnsNamesOraclePath()
        {
            // Maps each ORACLE_HOME_NAME from the registry to its ORACLE_HOME. A failure at any
            // later step yields an empty string instead of a path.
            Dictionary<string, string> system_oraclehomeList = new Dictionary<string, string>();

            //1.From registry
            //Can not use:HKEY_LOCAL_MACHINE\SOFTWARE\Oracle\ORACLE_HOME_NAME, because you can install many Oracle store in same path.
            RegistryKey keyOracle = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ORACLE");
            if (keyOracle == null)
            {
                log.InfoFormat("Can not get TNSNames oracle path from registry!");
                return string.Empty;
            }
            try
            {
                foreach (string subkeyName in keyOracle.GetSubKeyNames())
                {
                    object _ORACLE_HOME_NAME = keyOracle.OpenSubKey(subkeyName).GetValue("ORACLE_HOME_NAME");
                    object _ORACLE_HOME = keyOracle.OpenSubKey(subkeyName).GetValue("ORACLE_HOME");
                    // Subkeys that lack either value, or hold a non-string value, are ignored.
                    if (_ORACLE_HOME_NAME != null && _ORACLE_HOME_NAME is string
                        && _ORACLE_HOME != null && _ORACLE_HOME is string)
                    {
                        try
                        {
                            system_oraclehomeList.Add((string)_ORACLE_HOME_NAME, (string)_ORACLE_HOME);
                        }
                        catch
                        {
                            // Add threw because this home name was seen before. An empty home
                            // keeps the earlier mapping. Otherwise the newer home replaces it only
                            // if some PATH entry is that home or its bin folder and holds oci.dll.
                            if ((string)_ORACLE_HOME == string.Empty)
                            {
                                continue;
                            }
                            //There still are two OracleHome same _ORACLE_HOME_NAME, so make sure the _ORACLE_HOME_NAME we want.
                            string path = System.Environment.GetEnvironmentVariable("PATH");
                            KeyValuePair<string, string> first = new KeyValuePair<string, string>();
                            try
                            {
                                while (path != "" && first.Key == null)
                                {
                                    int separatorIndex = path.IndexOf(";");
                                    string tempPath;
                                    if (separatorIndex >= 0)
                                    {
                                        tempPath = path.Substring(0, separatorIndex).Trim();
                                        path = path.Substring(separatorIndex + 1, path.Length - separatorIndex - 1);
                                    }
                                    else
                                    {
                                        tempPath = path.Trim();
                                        path = "";
                                    }
                                    if (tempPath != "")
                                    {
                                        if (IsExistsOracleClientDll(tempPath, (string)_ORACLE_HOME))
                                        {
                                            system_oraclehomeList.Remove((string)_ORACLE_HOME_NAME);
                                            try
                                            {
                                                system_oraclehomeList.Add((string)_ORACLE_HOME_NAME, (string)_ORACLE_HOME);
                                            }
                                            catch
                                            {
                                                //Should be not happened there two oracle homes still same ORACLE_HOME_NAME
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                //do nothing
                            }
                        }
                    }
                }
            }
            finally
            {
                keyOracle.Close();
            }

            //2.Matching to what system path we want.
            string remainingPath = System.Environment.GetEnvironmentVariable("PATH");
            KeyValuePair<string, string> result = new KeyValuePair<string, string>();
            try
            {
                // Second pass: PATH entries are tried in order, and the first entry that reaches
                // any mapped home's oci.dll picks that home, so the earliest client on PATH wins.
                // Entries are split on ';', trimmed, and skipped when empty.
                while (remainingPath != "" && result.Key == null)
                {
                    int separatorIndex = remainingPath.IndexOf(";");
                    string tempPath;
                    if (separatorIndex >= 0)
                    {
                        tempPath = remainingPath.Substring(0, separatorIndex).Trim();
                        remainingPath = remainingPath.Substring(separatorIndex + 1, remainingPath.Length - separatorIndex - 1);
                    }
                    else
                    {
                        tempPath = remainingPath.Trim();
                        remainingPath = "";
                    }
                    if (tempPath != "")
                    {
                        foreach (KeyValuePair<string, string> kv in system_oraclehomeList)
                        {
                            if (IsExistsOracleClientDll(tempPath, kv.Value))
                            {
                                result = kv;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.InfoFormat("Can not get TNSNames oracle path:" + ex.Message);
                return string.Empty;
            }
            if (result.Key != null)
            {
                // Trailing backslashes and whitespace are cut before appending, so the home
                // C:\ora\ gives C:\ora\NETWORK\ADMIN\TNSNAMES.ORA.
                string availableOraclehome = result.Value.TrimEnd("\\ \t\r\n".ToCharArray()) + @"\NETWORK\ADMIN\TNSNAMES.ORA";
                if (System.IO.File.Exists(availableOraclehome))
                {
                    log.InfoFormat("Found out TNSNames oracle file:" + availableOraclehome);
                    return availableOraclehome;
                }
                else
                {
                    log.InfoFormat("Can not get TNSNames oracle file:" + availableOraclehome);
                }
            }
            log.InfoFormat("Can not get TNSNames oracle path!");
            return string.Empty;
        }

        private static bool IsExistsOracleClientDll(string checkPath, string oraHomePath)
        {
            // True when checkPath equals the home or its bin folder, compared case-insensitively
            // with or without a trailing backslash, and oci.dll exists there. The last two clauses
            // handle homes stored with a trailing backslash: the home C:\ora\ matches the entry
            // C:\ora\bin through oraHomePath + "bin".
            if (
                    (
                        (string.Compare(checkPath, oraHomePath + @"\bin", true) == 0 || string.Compare(checkPath, oraHomePath + @"\bin\", true) == 0)
                        && System.IO.File.Exists(oraHomePath + @"\bin\oci.dll")
                    )
                    ||
                    (
                        (string.Compare(checkPath, oraHomePath, true) == 0 || string.Compare(checkPath, oraHomePath + @"\", true) == 0)
                        && System.IO.File.Exists(oraHomePath + @"\oci.dll")
                    )
                    ||
                    (
                        (string.Compare(checkPath, oraHomePath + @"bin", true) == 0 || string.Compare(checkPath, oraHomePath + @"bin\", true) == 0)
                        && System.IO.File.Exists(oraHomePath + @"bin\oci.dll")
                    )
                    ||
                    (
                        (string.Compare(checkPath, oraHomePath, true) == 0 || string.Compare(checkPath, oraHomePath + @"\", true) == 0)
                        && System.IO.File.Exists(oraHomePath + "oci.dll")
                    )
                )
            {
                return true;
            }
            return false;
        }

        // Read file content and return string
        private static string ReadFileStream(string tnsNamesOraPath)
        {
            // A missing file or any read error gives an empty string, which GetAliasesSortedList
            // treats as no aliases.
            if (!System.IO.File.Exists(tnsNamesOraPath))
            {
                return string.Empty;
            }
            try
            {
                string txt;
                using (System.IO.StreamReader stream = new System.IO.StreamReader(tnsNamesOraPath))
                {
                    txt = stream.ReadToEnd();
                }

                return txt;
            }
            catch
            {
                return string.Empty;
            }
        }

        private static SortedList GetAliasesSortedList(string tnsNamesOraPath)
        {
            // Result maps each lowercased alias to its full entry text, and holds only entries
            // that declare SERVICE_NAME or SID.
            SortedList resultSl = new SortedList();
            string txt = ReadFileStream(tnsNamesOraPath);
            if (string.IsNullOrEmpty(txt))
            {
                return resultSl;
            }

            //remove comments
            txt = System.Text.RegularExpressions.Regex.Replace(txt, "#.+?(\\z|\\n)", "", RegexOptions.Compiled);

            // A key is a run of characters other than '=', parentheses and whitespace that is
            // followed by non-word characters and '='. lb and rb match single parentheses.
            // Counting depth keeps only keys at depth zero, which are the alias names, and skips
            // nested names such as HOST. Each alias is stored under its character offset, so
            // resultSl is ordered by position in the file.
            Regex regexTNSALL = new Regex(@"(#.+?(\z|\n))|(?<key>[^=\(\)\t\r\n ]+(?=\W*=))|(?<lb>\()|(?<rb>\))",
                RegexOptions.Compiled | RegexOptions.Singleline);
            //Get all key and position in text
            int bracketsCount = 0;
            MatchCollection tnsMatchs = regexTNSALL.Matches(txt);
            foreach (Match curMatch in tnsMatchs)
            {
                try
                {
                    if (curMatch.Groups["lb"].Success)
                    {
                        bracketsCount++;
                    }
                    else if (curMatch.Groups["rb"].Success)
                    {
                        bracketsCount--;
                    }
                    else if (bracketsCount == 0 && curMatch.Groups["key"].Success)
                    {
                        resultSl.Add(curMatch.Groups["key"].Index, curMatch.Groups["key"].Value);
                    }
                }
                catch (Exception)
                {
                    //skip
                }
            }

            // get key and value
            SortedList returnSl = new SortedList();
            // Each entry runs from its alias up to the next alias, or to the end of the file for
            // the last one. For "a=(..)\nb=(..)" the value of a is "a=(..)", including its own
            // name.
            for (int i = 0; i < resultSl.Count; i++)
            {
                try
                {
                    string tnsName = resultSl.GetByIndex(i).ToString().ToLower();
                    string tnsValue;
                    if (i < resultSl.Count - 1)
                    {
                        tnsValue = txt.Substring((int)(resultSl.GetKey(i)), (int)(resultSl.GetKey(i + 1)) - (int)(resultSl.GetKey(i))).Trim();
                    }
                    else
                    {
                        tnsValue = txt.Substring((int)(resultSl.GetKey(i))).Trim();
                    }

                    // The \W requires a non-word character, such as "(", just before the keyword.
                    // When an alias appears twice, the first entry that passes is kept.
                    if (Regex.IsMatch(tnsValue, @"\W(service_name|sid)\s*=", RegexOptions.IgnoreCase | RegexOptions.Singleline)
                        && !returnSl.ContainsKey(tnsName))
                    {
                        returnSl.Add(tnsName, tnsValue);
                    }
                }
                catch (Exception)
                {
                    //skip
                }
            }

            return returnSl;
        }

        private static SortedList GetSettingValue(string tnsName, string tnsValue)
        {
            // The alias arrives lowercased while the entry text keeps its case, so IgnoreCase is
            // what lets the alias part of the pattern match.
            string pattern = string.Format(_TNS_Pattern, tnsName);

            Regex regExp = new Regex(pattern
                    , RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

            MatchCollection matchs = regExp.Matches(tnsValue);

            SortedList result = new SortedList();
            foreach (var match in matchs)
            {
                foreach (var cap in ((Match)match).Groups["Settings"].Captures)
                {
                    // A leaf capture such as "PORT=1521" splits into key and value. An enclosing
                    // capture yields a value that starts with "(", which the test below rejects.
                    string[] setting = ((Capture)cap).Value.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    string key = setting[0].ToUpper().Trim();
                    string value = setting[1].Trim();

                    if (!value.Contains("(") && _KeysName.Contains(key) && !result.ContainsKey(key))
                    {
                        // Only the first value of a key is kept, for example in an entry with
                        // several addresses.
                        result.Add(key, value);
                        log.InfoFormat("Get TNSNames '{0}'='{1}'", key, value);
                    }
                }
            }

            // An empty result leaves the base configuration values in force; the raw entry is
            // logged for diagnosis.
            if (result.Count == 0)
            {
                log.Warn("Can not find out any TNSNames setting values.");
                log.Warn(tnsValue);
            }

            return result;
        }

    }

    public class SharePointDataSource : DBProviderBLL
    {

    }
}
