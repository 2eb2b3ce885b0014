using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.Sys;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>
    /// Helpers shared by the engine's common classes: its resource strings, comparison of
    /// comparable values and the temporary files that snapshots and loaders write.
    /// </summary>
    public static class CommonPLHelper
    {
        private static readonly List<string> s_tempFiles = new List<string>();

        /// <summary>The engine's strings live with the model's resources.</summary>
        public static ResourceHelper ResHelper
        {
            get { return DorleRia.Schema.DB2.DBModel.PLHelper.ResHelper; }
        }

        /// <summary>
        /// Two nulls are equal, a null and a value are not; values that can compare themselves
        /// (IsEquals) decide, anything else by Equals.
        /// </summary>
        public static bool ICNSComparableEquals(this object oSource, object oTarget, ICNSPLSettings plSettings = null)
        {
            if (oSource == null || oTarget == null)
                return oSource == null && oTarget == null;
            MethodInfo mi = oSource.GetType().GetMethod("IsEquals", new[] { typeof(object), typeof(ICNSPLSettings) });
            if (mi != null && mi.ReturnType == typeof(bool))
                return (bool)mi.Invoke(oSource, new object[] { oTarget, plSettings });
            return oSource.Equals(oTarget);
        }

        /// <summary>Lists (or sorted lists, by value) of the same length whose items are equal pairwise.</summary>
        public static bool ICNSComparableListsEquals(this System.Collections.IEnumerable source, System.Collections.IEnumerable target, ICNSPLSettings plSettings = null)
        {
            if (source == null || target == null)
                return source == null && target == null;
            var a = Values(source);
            var b = Values(target);
            if (a.Count != b.Count)
                return false;
            for (int i = 0; i < a.Count; i++)
                if (!ICNSComparableEquals(a[i], b[i], plSettings))
                    return false;
            return true;
        }

        private static List<object> Values(System.Collections.IEnumerable items)
        {
            var values = new List<object>();
            var dict = items as System.Collections.IDictionary;
            if (dict != null)
            {
                foreach (var v in dict.Values) values.Add(v);
                return values;
            }
            foreach (var i in items)
            {
                var t = i == null ? null : i.GetType();
                if (t != null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
                    values.Add(t.GetProperty("Value").GetValue(i, null));
                else
                    values.Add(i);
            }
            return values;
        }

        private static readonly string s_tempDir = Path.Combine(Path.GetTempPath(), "DorleRia");
        private static bool s_exitHooked;

        /// <summary>
        /// A new empty file in the engine's temporary folder. The file lives until the process ends
        /// (a later session's ClearTempFiles removes it if the process could not).
        /// </summary>
        public static string GenerateTempFileName()
        {
            Directory.CreateDirectory(s_tempDir);
            string path = Path.Combine(s_tempDir, System.Diagnostics.Process.GetCurrentProcess().Id + "_" + Guid.NewGuid().ToString("N") + ".tmp");
            File.Create(path).Dispose();
            lock (s_tempFiles)
            {
                s_tempFiles.Add(path);
                if (!s_exitHooked)
                {
                    s_exitHooked = true;
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) => DeleteOwnTempFiles();
                }
            }
            return path;
        }

        /// <summary>
        /// Removes temporary files that earlier sessions left behind. Files of this process stay:
        /// loaded models and project snapshots still read them.
        /// </summary>
        public static void ClearTempFiles()
        {
            if (!Directory.Exists(s_tempDir)) return;
            string own = System.Diagnostics.Process.GetCurrentProcess().Id + "_";
            foreach (string path in Directory.GetFiles(s_tempDir, "*.tmp"))
            {
                if (Path.GetFileName(path).StartsWith(own, StringComparison.Ordinal)) continue;
                try
                {
                    if (File.GetLastWriteTimeUtc(path) < DateTime.UtcNow.AddHours(-1))
                        File.Delete(path);
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }

        private static void DeleteOwnTempFiles()
        {
            lock (s_tempFiles)
            {
                foreach (string path in s_tempFiles)
                {
                    try { File.Delete(path); }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
                s_tempFiles.Clear();
            }
        }
    }
}
