/*
 * Lists Oracle net service names held in an LDAP directory, using sqlnet.ora and ldap.ora to
 * decide whether and where to search. Callers go through the single shared Instance and the public
 * GetLDAPAliasList, which answers from a cache under a static lock or else runs the private
 * overload. That overload checks NAMES.DIRECTORY_PATH in sqlnet.ora, reads the first
 * DIRECTORY_SERVERS entry and DEFAULT_ADMIN_CONTEXT from ldap.ora, then searches the directory
 * subtree and collects the cn of each matching entry. Parse and search errors are logged, not
 * thrown, and every result, null included, stays cached until RemoveLdapAlliases clears it.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.IO;
using System.Linq;
using System.Net;
using Quest.Toad.SupportBundle;

namespace Quest.Toad.Oracle
{
   public class OraLdap
   {
      private const string MODULE_NAME = "ORACLE_LDAP";

      /// <summary>
      /// Search root; when DEFAULT_ADMIN_CONTEXT is set it is appended after a comma, e.g.
      /// "cn=OracleContext,dc=example,dc=com".
      /// </summary>
      private const string SEARCH_BASE = "cn=OracleContext";
      private const string SEARCH_FILTER = "(objectclass=orclNetService)";

      /// <summary>
      /// Cache keyed by Oracle home and ldap.ora path only, so calls differing just in the
      /// sqlnet.ora path share one entry; values may be null.
      /// </summary>
      private Dictionary<string, string[]> ldapAliases = new Dictionary<string, string[]>();

      /// <summary>
      /// Guards both singleton creation and every cache lookup and insert in the public
      /// GetLDAPAliasList.
      /// </summary>
      private static object syncRoot = new object();

      /// <summary>
      /// Volatile so the unlocked first check in Instance sees a fully constructed object.
      /// </summary>
      private static volatile OraLdap instance;

      private OraLdap()
      {
      }

      public static OraLdap Instance
      {
         get
         {
            // Double-checked locking: the outer check skips the lock once created, the inner one
            // keeps two racing threads from creating two instances.
            if (instance == null)
            {
               lock (syncRoot)
               {
                  if (instance == null)
                  {
                     instance = new OraLdap();
                  }
               }
            }

            return instance;
         }
      }

      public string[] GetLDAPAliasList(string oracleHome, string sqlnetOraPath, string ldapOraPath)
      {
         lock (syncRoot)
         {
            DebugLogging.Debug(MODULE_NAME, "Begin GetLDAPAliasList");
            DebugLogging.Debug(MODULE_NAME, "  oracleHome = {0}", oracleHome ?? string.Empty);
            DebugLogging.Debug(MODULE_NAME, "  sqlnetOraPath = {0}", sqlnetOraPath ?? string.Empty);
            DebugLogging.Debug(MODULE_NAME, "  ldapOraPath = {0}", ldapOraPath ?? string.Empty);

            // string.Format turns a null argument into an empty string, e.g. home "C:\ora" with a
            // null ldap.ora path gives "C:\ora@@@@@".
            string cachekey = string.Format("{0}@@@@@{1}", oracleHome, ldapOraPath);

            if (ldapAliases.ContainsKey(cachekey))
            {
               DebugLogging.Debug(MODULE_NAME, "GetLDAPAliasList returns cached value.");
               return ldapAliases[cachekey];
            }

            // Runs file parsing and the network search while holding the lock, so concurrent
            // callers wait for it.
            string[] res = GetLDAPAliasList(sqlnetOraPath, ldapOraPath);

            // The ContainsKey check under the same lock makes Add safe from duplicate keys; a null
            // result is cached as well, so it is not retried.
            ldapAliases.Add(cachekey, res);

            if (res == null)
            {
               DebugLogging.Debug(MODULE_NAME, "GetLDAPAliasList returns NULL.");
            }
            else
            {
               DebugLogging.Debug(MODULE_NAME, "GetLDAPAliasList returns {0} items.", res.Length);
            }

            return res;
         }
      }

      public void RemoveLdapAlliases()
      {
         ldapAliases.Clear();
      }

      /// <summary>
      /// Returns null when LDAP is not to be used or the config is unusable, and an array, possibly
      /// empty, when a search was attempted.
      /// </summary>
      private string[] GetLDAPAliasList(string sqlnetOraPath, string ldapOraPath)
      {
         bool useLdap = false;

         // A missing sqlnet.ora enables LDAP; a present file without NAMES.DIRECTORY_PATH disables
         // it.
         if (!string.IsNullOrEmpty(sqlnetOraPath) && File.Exists(sqlnetOraPath))
         {
            DebugLogging.Debug(MODULE_NAME, "sqlnet.ora file was found.");
            Dictionary<string, string> sqlNetOraDict = ParseOraConfig(sqlnetOraPath);

            string[] dirPathVal = ReadOraConfigArrayValue(sqlNetOraDict, "NAMES.DIRECTORY_PATH");

            if (dirPathVal != null)
            {
               DebugLogging.Debug(MODULE_NAME, "NAMES.DIRECTORY_PATH found.");
               // For example "(TNSNAMES, LDAP)" splits to ["TNSNAMES", "LDAP"] and matches
               // case-insensitively.
               useLdap = dirPathVal.Contains("ldap", StringComparer.InvariantCultureIgnoreCase);
               DebugLogging.Debug(MODULE_NAME, "NAMES.DIRECTORY_PATH contains LDAP: {0}", useLdap.ToString());
            }
            else
            {
               DebugLogging.Debug(MODULE_NAME, "NAMES.DIRECTORY_PATH was not found. LDAP server won't be used.");
            }
         }
         else
         {
            DebugLogging.Debug(MODULE_NAME, "sqlnet.ora file was not found. We will try to use LDAP server anyway.");
            useLdap = true;
         }


         if (useLdap && !string.IsNullOrEmpty(ldapOraPath) && File.Exists(ldapOraPath))
         {
            DebugLogging.Debug(MODULE_NAME, "ldap.ora file was found.");
            Dictionary<string, string> ldapOraDict = ParseOraConfig(ldapOraPath);

            string[] directoryVal = ReadOraConfigArrayValue(ldapOraDict, "DIRECTORY_SERVERS");

            if (directoryVal != null && directoryVal.Length > 0)
            {
               DebugLogging.Debug(MODULE_NAME, "DIRECTORY_SERVERS found.");
               // Only the first server is tried, e.g. "(ldap1:389:636, ldap2:389)" gives host
               // ldap1, port 389, sslPort 636.
               if (ParseHostAndPort(directoryVal[0], out string host, out int port, out int? sslPort))
               {
                  DebugLogging.Debug(MODULE_NAME, "ParseHostAndPort succeeded. host = {0}, port = {1}, sslPort = {2}", host, port, sslPort.HasValue ? sslPort.ToString() : string.Empty);
                  string defaultAdminContext = ReadOraConfigStringValue(ldapOraDict, "DEFAULT_ADMIN_CONTEXT");
                  if (string.IsNullOrEmpty(defaultAdminContext))
                  {
                     DebugLogging.Debug(MODULE_NAME, "DEFAULT_ADMIN_CONTEXT not found or is empty. Using only a default one.");
                     return SearchLDAPAliasList(host, port, SEARCH_BASE, SearchScope.Subtree, SEARCH_FILTER).ToArray();
                  }
                  else
                  {
                     DebugLogging.Debug(MODULE_NAME, "DEFAULT_ADMIN_CONTEXT found: {0}.", defaultAdminContext);
                     return SearchLDAPAliasList(host, port, string.Format("{0},{1}", SEARCH_BASE, defaultAdminContext), SearchScope.Subtree, SEARCH_FILTER).ToArray();
                  }
               }
               else
               {
                  DebugLogging.Debug(MODULE_NAME, "ParseHostAndPort failed.");
               }
            }
            else
            {
               if (directoryVal == null)
               {
                  DebugLogging.Debug(MODULE_NAME, "DIRECTORY_SERVERS not found. LDAP won't be used.");
               }
               else
               {
                  DebugLogging.Debug(MODULE_NAME, "DIRECTORY_SERVERS list is empty. LDAP won't be used.");
               }
            }
         }
         else
         {
            DebugLogging.Debug(MODULE_NAME, "ldap.ora file was not found. LDAP won't be used.");
         }

         return null;
      }

      /// <summary>
      /// Reads one key=value pair per line into a case-insensitive dictionary; a line without its
      /// own '=' is ignored, so a value spread over several lines keeps only its first line.
      /// </summary>
      private Dictionary<string, string> ParseOraConfig(string configPath)
      {
         DebugLogging.Debug(MODULE_NAME, "Parsing file: {0}", configPath);
         Dictionary<string, string> dict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

         try
         {
            using (StreamReader sr = new StreamReader(configPath))
            {
               string line;

               while ((line = sr.ReadLine()) != null)
               {
                  // A '#' at position 0 drops the whole line; anywhere later it cuts the rest of
                  // the line off.
                  int commentCharIdx = line.IndexOf('#');

                  if (commentCharIdx != 0)
                  {
                     if (commentCharIdx > -1)
                     {
                        line = line.Substring(0, commentCharIdx);
                     }

                     int equalCharIdx = line.IndexOf('=');

                     // The '=' must be neither the first nor the last character, so "=x" and
                     // "KEY=" are skipped.
                     if (equalCharIdx > 0 && equalCharIdx < line.Length - 1)
                     {
                        string key = line.Substring(0, equalCharIdx).Trim();
                        string value = line.Substring(equalCharIdx + 1).Trim();

                        // Surrounding quotes are removed, e.g. "\"dc=example\"" becomes
                        // dc=example.
                        if (key.StartsWith("\"") && key.EndsWith("\""))
                        {
                           key = key.Trim('"');
                        }

                        if (value.StartsWith("\"") && value.EndsWith("\""))
                        {
                           value = value.Trim('"');
                        }

                        // Indexer assignment lets a later duplicate key overwrite an earlier one
                        // instead of throwing.
                        dict[key] = value;
                     }
                  }
               }

               sr.Close();
            }
         }
         catch (Exception ex)
         {
            // Entries read before the failure are still returned.
            DebugLogging.Error(MODULE_NAME, "Ora file parsing failed: {0}", ex.Message);
            DebugLogging.Error(MODULE_NAME, "Stack trace: {0}", ex.StackTrace);
         }

         return dict;
      }

      private string ReadOraConfigStringValue(Dictionary<string, string> configDict, string key, string defaultValue = null)
      {
         if (configDict.TryGetValue(key, out string val))
         {
            return val;
         }

         return defaultValue;
      }

      /// <summary>
      /// "(a, b)" gives ["a", "b"], an unparenthesized value gives one item, a missing key gives
      /// null; "()" gives one empty item, which then fails host parsing.
      /// </summary>
      private string[] ReadOraConfigArrayValue(Dictionary<string, string> configDict, string key)
      {
         string val = ReadOraConfigStringValue(configDict, key);

         if (val != null)
         {
            if (val.StartsWith("(") && val.EndsWith(")"))
            {
               val = val.Substring(1, val.Length - 2);
               return val.Split(',').Select(item => item.Trim()).ToArray();
            }
            else
            {
               return new string[] { val };
            }
         }

         return null;
      }

      /// <summary>
      /// Accepts "host:port" or "host:port:sslPort", e.g. "ldap1:389" leaves sslPort null; one
      /// part, more than three parts or a non-numeric port returns false.
      /// </summary>
      private bool ParseHostAndPort(string val, out string host, out int port, out int? sslPort)
      {
         DebugLogging.Debug(MODULE_NAME, "Trying to parse host and port: {0}", val);
         host = null;
         port = 0;
         sslPort = null;

         if (!string.IsNullOrEmpty(val))
         {
            string[] portionsArr = val.Split(':');

            if (portionsArr.Length >= 2 && portionsArr.Length <= 3)
            {
               host = portionsArr[0];

               if (!int.TryParse(portionsArr[1], out port))
               {
                  return false;
               }

               if (portionsArr.Length == 3)
               {
                  int tmpSslPort;

                  if (!int.TryParse(portionsArr[2], out tmpSslPort))
                  {
                     return false;
                  }

                  sslPort = tmpSslPort;
               }

               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Connects with the parsed host and port and returns the collected names, empty if anything
      /// fails.
      /// </summary>
      private IList<string> SearchLDAPAliasList(string host, int port, string searchBase, SearchScope searchScope, string filter)
      {
         DebugLogging.Debug(MODULE_NAME, "Begin SearchLDAPAliasList");

         List<string> res = new List<string>();

         try
         {
            LdapDirectoryIdentifier identifier = new LdapDirectoryIdentifier(host, port);
            // An empty name and password are used, so no account credentials are sent.
            NetworkCredential credential = new NetworkCredential("", "");

            using (LdapConnection connection = new LdapConnection(identifier, credential, AuthType.Basic))
            {
               // An empty attribute list requests all user attributes in LDAP, which is how cn
               // comes back.
               SearchRequest searchRequest = new SearchRequest(searchBase, filter, searchScope, new string[] { });
               SearchResponse searchResponse = (SearchResponse)connection.SendRequest(searchRequest);

               foreach (SearchResultEntry resultEntry in searchResponse.Entries)
               {
                  // An entry without cn throws here; the catch below ends the loop but keeps names
                  // already added.
                  res.Add(resultEntry.Attributes["cn"][0].ToString());
               }
            }
         }
         catch (Exception ex)
         {
            // The error is logged and the partial or empty list is returned, which the caller then
            // caches.
            DebugLogging.Error(MODULE_NAME, "SearchLDAPAliasList failed: {0}", ex.Message);
            DebugLogging.Error(MODULE_NAME, "Stack trace: {0}", ex.StackTrace);
         }


         DebugLogging.Debug(MODULE_NAME, "SearchLDAPAliasList returns {0} items.", res.Count);

         return res;
      }
   }
}
