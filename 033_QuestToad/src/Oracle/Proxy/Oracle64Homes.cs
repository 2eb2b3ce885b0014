/*
 * Obtains Oracle home information from the 64-bit side. On a 64-bit OS, GetOracleHomes and
 * GetDefaultOracleHome hand the private Actual* methods to Toad64Client.Instance.Invoke. Those
 * methods read OracleConnection.Homes and package each home into the serializable
 * OracleHomeTransfer. Back on this side, each transfer rebuilds an OracleHome through the
 * non-public four-string constructor. An InvalidOperationException, whether thrown directly or as
 * the inner exception of a TargetInvocationException, yields null or an empty list. On a 32-bit OS
 * the same results are returned without any call being made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Devart.Data.Oracle;
using Quest.NamedPipeRPC;
using Quest.Toad.Db.ConnectionProxy;

namespace Quest.Toad.Oracle.Proxy
{
    public static class Oracle64Homes
    {
        /// <summary>
        /// Looked up once, when the class is initialized. If OracleHome has no such non-public
        /// field, this is null, and GetTnsPath falls back to building a directory path.
        /// </summary>
        private static readonly FieldInfo OracleHome_TnsPathField = typeof(OracleHome).GetField("d", BindingFlags.Instance | BindingFlags.NonPublic);

        public static string GetTnsPath(this OracleHome home)
        {
            if (OracleHome_TnsPathField != null)
            {
                return (string)OracleHome_TnsPathField.GetValue(home);
            }

            if (string.IsNullOrEmpty(home.Path))
            {
                return null;
            }

            // For example, a home at C:\oracle\product gives C:\oracle\product\network\admin. That
            // path is returned only if the directory exists; otherwise the result is null.
            var tnsPath = Path.Combine(home.Path, "network\\admin");
            if (Directory.Exists(tnsPath))
            {
                return tnsPath;
            }

            return null;
        }

        public static OracleHome GetDefaultOracleHome()
        {
            if (Environment.Is64BitOperatingSystem)
            {
                try
                {
                    // The delegate is passed to Toad64Client.Instance.Invoke with no arguments,
                    // and the result is cast back to the transfer type before the OracleHome is
                    // rebuilt.
                    return ((OracleHomeTransfer)Toad64Client.Instance.Invoke(new ActualGetDefaultOracleHomeDelegate(ActualGetDefaultOracleHome), null)).OracleHome;
                }
                catch (TargetInvocationException e)
                {
                    // Any other inner exception is rethrown, still wrapped in the
                    // TargetInvocationException.
                    if (!(e.InnerException is InvalidOperationException))
                        throw;
                }
                catch (InvalidOperationException)
                {
                }
            }

            return null;
        }

        private static OracleHomeTransfer ActualGetDefaultOracleHome()
        {
            return new OracleHomeTransfer(OracleConnection.Homes.DefaultHome);
        }

        public static List<OracleHome> GetOracleHomes()
        {
            var homes = new List<OracleHome>();
            if (Environment.Is64BitOperatingSystem)
            {
                try
                {
                    // Each transfer in the returned list is turned back into an OracleHome, in the
                    // order the list gives.
                    foreach (var item in (List<OracleHomeTransfer>)Toad64Client.Instance.Invoke(new ActualGetOracleHomesDelegate(ActualGetOracleHomes), null))
                    {
                        homes.Add(item.OracleHome);
                    }
                }
                catch (TargetInvocationException e)
                {
                    if (!(e.InnerException is InvalidOperationException))
                        throw;
                }
                catch (InvalidOperationException)
                {
                }
            }

            return homes;
        }

        private static List<OracleHomeTransfer> ActualGetOracleHomes()
        {
            var homeList = new List<OracleHomeTransfer>();
            foreach (OracleHome item in OracleConnection.Homes)
            {
                homeList.Add(new OracleHomeTransfer(item));
            }

            return homeList;
        }

        private delegate OracleHomeTransfer ActualGetDefaultOracleHomeDelegate();

        private delegate List<OracleHomeTransfer> ActualGetOracleHomesDelegate();

        [Serializable]
        private class OracleHomeTransfer
        {
            private string NlsLang;
            private string Name;
            private string TnsNames;
            private string Path;

            public OracleHomeTransfer(OracleHome home)
            {
                NlsLang = home.NlsLang;
                Name = home.Name;
                Path = home.Path;
                // The TNS path is computed where the transfer is built, with GetTnsPath above, so
                // the field-or-directory logic runs on that side.
                TnsNames = home.GetTnsPath();
            }

            public OracleHome OracleHome
            {
                get
                {
                    var tp = typeof(OracleHome);
                    var con = tp.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[]{ typeof(string), typeof(string), typeof(string), typeof(string) }, null);
                    // The argument order Name, NlsLang, Path, TnsNames must match the parameter
                    // order of the non-public constructor. Each read of this property builds a new
                    // OracleHome.
                    return (OracleHome)con.Invoke(new object[]{ Name, NlsLang, Path, TnsNames });
                }
            }
        }
    }
}
