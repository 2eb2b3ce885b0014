// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace Devart.Data.Oracle
{
    /// <summary>
    /// The client homes this machine has: the KEY_* entries under HKLM\SOFTWARE\ORACLE, then the home
    /// named by the ORACLE_HOME environment variable. TNS_ADMIN, when set, names the folder of
    /// tnsnames.ora for every home, as the Oracle client does.
    /// </summary>
    public class OracleHomeCollection : IEnumerable<OracleHome>
    {
        private readonly List<OracleHome> homes = new List<OracleHome>();

        internal OracleHomeCollection()
        {
            string tnsAdmin = Environment.GetEnvironmentVariable("TNS_ADMIN");
            try
            {
                using (RegistryKey oracle = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ORACLE"))
                {
                    if (oracle != null)
                    {
                        foreach (string keyName in oracle.GetSubKeyNames())
                        {
                            if (!keyName.StartsWith("KEY_", StringComparison.OrdinalIgnoreCase))
                                continue;
                            using (RegistryKey key = oracle.OpenSubKey(keyName))
                            {
                                string path = key?.GetValue("ORACLE_HOME") as string;
                                if (string.IsNullOrEmpty(path))
                                    continue;
                                string name = key.GetValue("ORACLE_HOME_NAME") as string ?? keyName.Substring(4);
                                Add(name, key.GetValue("NLS_LANG") as string, path, tnsAdmin ?? key.GetValue("TNS_ADMIN") as string);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // No registry: the environment still names a home.
            }

            string envHome = Environment.GetEnvironmentVariable("ORACLE_HOME");
            if (!string.IsNullOrEmpty(envHome))
            {
                string name = Environment.GetEnvironmentVariable("ORACLE_HOME_NAME");
                if (string.IsNullOrEmpty(name))
                    name = System.IO.Path.GetFileName(envHome.TrimEnd('/', '\\'));
                Add(name, Environment.GetEnvironmentVariable("NLS_LANG"), envHome, tnsAdmin);
            }
        }

        private void Add(string name, string nlsLang, string path, string tnsPath)
        {
            if (string.IsNullOrEmpty(tnsPath))
                tnsPath = System.IO.Path.Combine(System.IO.Path.Combine(path, "network"), "admin");
            OracleHome home = new OracleHome(name, nlsLang, path, tnsPath);
            if (!homes.Contains(home))
                homes.Add(home);
        }

        public int Count => homes.Count;

        public OracleHome this[int index] => homes[index];

        public OracleHome this[string name] => homes.Find(h => string.Equals(h.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>The first home found; null when the machine has no client.</summary>
        public OracleHome DefaultHome => homes.Count > 0 ? homes[0] : null;

        public IEnumerator<OracleHome> GetEnumerator() => homes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => homes.GetEnumerator();
    }
}
