// Own code: small helpers of the engine core (pairing two lists by key, empty lists, name patterns, debug checks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>Pairs the items of two lists that have the same key (a full outer join).</summary>
    public static class PairCollector
    {
        /// <summary>
        /// One result per key: both items when both lists have it, else the one with the default
        /// (null) for the other side; first-list order, then the second list's own items.
        /// </summary>
        public static IEnumerable<R> CollectPairs<T, K, R>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, K> keyFirst, Func<T, K> keySecond, Func<T, T, R> create)
        {
            var firstList = (first ?? Enumerable.Empty<T>()).Where(x => x != null).ToList();
            var secondList = (second ?? Enumerable.Empty<T>()).Where(x => x != null).ToList();
            var secondByKey = new Dictionary<K, int>();
            for (int i = 0; i < secondList.Count; i++)
            {
                var k = keySecond(secondList[i]);
                if (k != null && !secondByKey.ContainsKey(k))
                    secondByKey.Add(k, i);
            }
            var used = new bool[secondList.Count];
            var result = new List<R>();
            foreach (var f in firstList)
            {
                var k = keyFirst(f);
                int idx;
                if (k != null && secondByKey.TryGetValue(k, out idx) && !used[idx])
                {
                    used[idx] = true;
                    result.Add(create(f, secondList[idx]));
                }
                else
                    result.Add(create(f, default(T)));
            }
            for (int i = 0; i < secondList.Count; i++)
                if (!used[i])
                    result.Add(create(default(T), secondList[i]));
            return result;
        }

        public static IEnumerable<R> CollectPairs<T, K, R>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, K> key, Func<T, T, R> create)
        {
            return CollectPairs(first, second, key, key, create);
        }
    }

    /// <summary>Two values side by side.</summary>
    public class Pair<T1, T2>
    {
        public Pair(T1 first, T2 second) { First = first; Second = second; }
        public T1 First { get; set; }
        public T2 Second { get; set; }
        public T1 Left { get { return First; } set { First = value; } }
        public T2 Right { get { return Second; } set { Second = value; } }
    }

    /// <summary>Two values side by side (the short name some callers use).</summary>
    public class j<T1, T2> : Pair<T1, T2>
    {
        public j(T1 first, T2 second) : base(first, second) { }
    }

    /// <summary>An object's original state and its new state.</summary>
    public class NodePair<T1, T2>
    {
        public NodePair(T1 original, T2 newState) { Original = original; NewState = newState; }
        public T1 Original { get; private set; }
        public T2 NewState { get; private set; }
    }

    /// <summary>A shared empty read-only dictionary.</summary>
    public static class NullDictionary<K, V>
    {
        public static readonly IDictionary<K, V> Instance = new System.Collections.ObjectModel.ReadOnlyDictionary<K, V>(new Dictionary<K, V>());
    }

    /// <summary>Orders string arrays part by part (ordinal), shorter first on a tie.</summary>
    public class ListStringComparer : IComparer<IEnumerable<string>>, IComparer<string[]>
    {
        public int Compare(IEnumerable<string> x, IEnumerable<string> y)
        {
            var a = (x ?? Enumerable.Empty<string>()).ToArray();
            var b = (y ?? Enumerable.Empty<string>()).ToArray();
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
            {
                int c = string.CompareOrdinal(a[i], b[i]);
                if (c != 0) return c;
            }
            return a.Length.CompareTo(b.Length);
        }

        public int Compare(string[] x, string[] y) { return Compare((IEnumerable<string>)x, (IEnumerable<string>)y); }
    }

    /// <summary>A shared empty read-only list.</summary>
    public static class NullList<T>
    {
        public static readonly IList<T> Instance = new ReadOnlyCollection<T>(new T[0]);
    }

    /// <summary>Regular-expression parts for DB2 SQL names and comments.</summary>
    public static class RegexPatterns
    {
        /// <summary>An ordinary or a delimited ("...") identifier.</summary>
        public const string DB2SQLNamePattern = @"(?:""(?:[^""]|"""")+""|[A-Za-z_#@$][A-Za-z0-9_#@$]*)";
        /// <summary>An identifier captured in the group named by {0}.</summary>
        public const string DB2SQLNamePatternLabeled = @"(?<{0}>""(?:[^""]|"""")+""|[A-Za-z_#@$][A-Za-z0-9_#@$]*)";
        /// <summary>[qualifier.]name.</summary>
        public const string DB2SQLFullNamePattern = @"(?:" + DB2SQLNamePattern + @"\s*\.\s*)?" + DB2SQLNamePattern;
        /// <summary>[qualifier.]name with the parts in the groups named by {0} and {1}.</summary>
        public const string DB2SQLFullNamePattern_Labeled = @"(?:(?<{0}>""(?:[^""]|"""")+""|[A-Za-z_#@$][A-Za-z0-9_#@$]*)\s*\.\s*)?(?<{1}>""(?:[^""]|"""")+""|[A-Za-z_#@$][A-Za-z0-9_#@$]*)";
        /// <summary>A line (--) or block (/* */) comment.</summary>
        public const string SQLComments = @"(?:--[^\r\n]*|/\*.*?\*/)";
        /// <summary>A string literal (quotes doubled inside).</summary>
        public const string SingleQuotesPatritioned = @"(?:'[^']*')+";
    }
}

namespace DorleRia.General.SysInterfaces
{
    using System.Diagnostics;

    /// <summary>Debug checks of the engine: on in debug builds, silent otherwise.</summary>
    public static class AssertConfig
    {
#if DEBUG
        public static bool SwitchOn { get { return true; } }
#else
        public static bool SwitchOn { get { return false; } }
#endif
        public static readonly NSAssert NSDebug = new NSAssert();
    }

    public class NSAssert
    {
        /// <summary>Reports the message when checks are on and the condition holds.</summary>
        public void False(bool switchOn, bool condition, string message)
        {
            if (switchOn && condition)
                Trace.TraceWarning(message);
        }

        public void True(bool switchOn, bool condition, string message)
        {
            False(switchOn, !condition, message);
        }
    }

    public static class AssertError
    {
        public static string SetMessageFormat(string format, params object[] args)
        {
            return args == null || args.Length == 0 ? format : format + ": " + string.Join(", ", args);
        }
    }
}

namespace DorleRia.General.Sys
{
    /// <summary>Copies of collections.</summary>
    public static class CollectionHelper
    {
        public static System.Collections.IDictionary CloneDictionary(System.Collections.IDictionary source)
        {
            if (source == null) return null;
            var copy = (System.Collections.IDictionary)Activator.CreateInstance(source.GetType());
            foreach (System.Collections.DictionaryEntry de in source) copy.Add(de.Key, de.Value);
            return copy;
        }

        public static List<T> CloneList<T>(List<T> source)
        {
            return source == null ? null : new List<T>(source);
        }
    }
}

namespace DorleRia.Schema.Common.Pl
{
    using System.Data;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using DorleRia.Schema.Common.PlInterfaces;

    /// <summary>Sequence helpers of the engine.</summary>
    public static class PlEnumerable
    {
        /// <summary>The sequence with one more item at its end.</summary>
        public static IEnumerable<T> Concat<T>(IEnumerable<T> items, T last)
        {
            foreach (var i in items) yield return i;
            yield return last;
        }

        public static IEnumerable<T> JoinEnum<T>(IEnumerable<T> items, T separator)
        {
            return CNSTextHelper.JoinEnum(items, separator);
        }

        /// <summary>True when the value is one of the given ones.</summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        /// <summary>The texts of the items joined with the separator.</summary>
        public static StringBuilder JoinToSB<T>(this IEnumerable<T> items, string separator, Func<T, string> text)
        {
            var sb = new StringBuilder();
            foreach (var i in items)
            {
                if (sb.Length > 0) sb.Append(separator);
                sb.Append(text(i));
            }
            return sb;
        }

        /// <summary>The reader's rows one by one (the reader moves on as the sequence does).</summary>
        public static IEnumerable<IDataRecord> Enumerate(this IDataReader reader)
        {
            while (reader.Read()) yield return reader;
        }

        /// <summary>The nodes of one kind.</summary>
        public static IEnumerable<ICNSNode> GetItems(this NodeCollection nodes, SQLObject type)
        {
            return nodes.Where(n => n != null && n.ItemType == type);
        }
    }

    /// <summary>Objects kept in snapshot parts (binary serialization).</summary>
    public static class BinaryReaderExt
    {
        public static object Read(BinaryReader reader, TypeCode typeCode)
        {
            switch (typeCode)
            {
                case TypeCode.String: return reader.ReadString();
                case TypeCode.Int32: return reader.ReadInt32();
                case TypeCode.Int64: return reader.ReadInt64();
                case TypeCode.Boolean: return reader.ReadBoolean();
                default: return new BinaryFormatter().Deserialize(reader.BaseStream);
            }
        }

        public static void Write(this BinaryWriter writer, object value)
        {
            writer.Flush();
            new BinaryFormatter().Serialize(writer.BaseStream, value);
            writer.BaseStream.Flush();
        }
    }

    /// <summary>Facts about object kinds that the loaders and filters ask.</summary>
    public static class SQLObjectExt
    {
        /// <summary>Routines, types, variables and conditions can live inside a module (LUW).</summary>
        public static bool CanBeInsideModule(this SQLObject type, DBInd indDB)
        {
            switch (type)
            {
                case SQLObject.Procedure:
                case SQLObject.Function:
                case SQLObject.Variable:
                    return indDB != DBInd.ZOS;
            }
            return false;
        }

        /// <summary>Objects with versions: z/OS packages and native procedures.</summary>
        public static bool CanHaveVersion(this SQLObject type, DBInd indDB)
        {
            return type == SQLObject.Package || (indDB == DBInd.ZOS && type == SQLObject.Procedure);
        }

        /// <summary>Objects named under a schema (not the database-level objects such as schemas, spaces, roles).</summary>
        public static bool IsSecondLevel(this SQLObject type)
        {
            switch (type)
            {
                case SQLObject.Database:
                case SQLObject.Schema:
                case SQLObject.Tablespace:
                case SQLObject.Unknown:
                case SQLObject.None:
                    return false;
            }
            string name = type.ToString().ToUpperInvariant();
            return !(name.Contains("BUFFERPOOL") || name.Contains("STOGROUP") || name.Contains("STORAGEGROUP") || name.Contains("ROLE")
                || name.Contains("USER") || name.Contains("GROUP") || name.Contains("SERVER") || name.Contains("WRAPPER") || name.Contains("WORKLOAD")
                || name.Contains("SERVICECLASS") || name.Contains("THRESHOLD") || name.Contains("TRUSTEDCONTEXT") || name.Contains("AUDITPOLICY"));
        }

        /// <summary>The kind's display name (the model's switcher names it when it can).</summary>
        public static string GetTypeName(this SQLObject type)
        {
            return CNSSwitcher.Instance.GetTypeName(type);
        }
    }

    /// <summary>Writes the engine's log lines to the host's logger.</summary>
    [Serializable]
    public class CNSPLLogger : ICNSPLLogger
    {
        [NonSerialized] private DorleRia.General.SysInterfaces.ILogger m_logger;
        [NonSerialized] private ResourceHelper m_res;

        public DorleRia.General.SysInterfaces.ILogger Logger { get { return m_logger; } }

        public void Init(DorleRia.General.SysInterfaces.ILogger logger) { m_logger = logger; }

        public void Init(DorleRia.General.SysInterfaces.ILogger logger, System.Reflection.Assembly resourcesAssembly, string resourcesPath)
        {
            m_logger = logger;
            if (resourcesAssembly != null && resourcesPath != null)
                m_res = new ResourceHelper(resourcesAssembly, resourcesPath);
        }

        private string Res(string key, object[] args)
        {
            return m_res == null ? (args == null || args.Length == 0 ? key : key + " " + string.Join(" ", args)) : m_res.GetResString(key, args);
        }

        private void Write(string level, string text)
        {
            if (m_logger != null) m_logger.Log(level + text);
            else Trace.WriteLine(level + text);
        }

        public void LogInfo(string text) { Write("INFO  ", text); }
        public void LogInfo(string format, params object[] args) { Write("INFO  ", args == null || args.Length == 0 ? format : string.Format(format, args)); }
        public void LogInfoRes(string key) { Write("INFO  ", Res(key, null)); }
        public void LogTrace(string text) { Write("TRACE ", text); }
        public void LogWarning(string text) { Write("WARN  ", text); }
        public void LogWarningRes(string key, params object[] args) { Write("WARN  ", Res(key, args)); }
        public void LogError(string text) { Write("ERROR ", text); }
        public void LogErrorRes(string key, params object[] args) { Write("ERROR ", Res(key, args)); }
        public string GetResString(string key) { return Res(key, null); }
        public void LogException(Exception ex) { Write("ERROR ", ex == null ? string.Empty : ex.ToString()); }

        public void LogDataRecord(IDataRecord row)
        {
            if (row == null) return;
            var sb = new StringBuilder();
            for (int i = 0; i < row.FieldCount; i++)
                sb.Append(i == 0 ? string.Empty : ", ").Append(row.GetName(i)).Append('=').Append(row.IsDBNull(i) ? "NULL" : Convert.ToString(row.GetValue(i)));
            Write("DATA  ", sb.ToString());
        }
    }
}

namespace DorleRia.General.SysInterfaces
{
    public static class AssertionExt
    {
        /// <summary>Checks the engine's invariants when debug checks are on (nothing to check here).</summary>
        public static void AssertionTest(this bool switchOn) { }
    }

    public static class Assert
    {
        public static void Fail() { System.Diagnostics.Trace.TraceWarning("Assertion failed."); }
        public static void Fail(string message) { System.Diagnostics.Trace.TraceWarning(message); }
    }
}

namespace DorleRia.General.Sys
{
    using System.Data;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>Encrypts the passwords kept in project files with the project's key (AES, key from SHA-256 of the key text).</summary>
    public static class CryptoHelper
    {
        private static byte[] Key(string key) { using (var sha = SHA256.Create()) return sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty)); }

        public static byte[] EncryptData(string key, string data)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key(key);
                aes.GenerateIV();
                using (var ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(data ?? string.Empty);
                        cs.Write(bytes, 0, bytes.Length);
                    }
                    return ms.ToArray();
                }
            }
        }

        public static string DecryptData(string key, byte[] data)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key(key);
                var iv = new byte[16];
                Array.Copy(data, iv, 16);
                aes.IV = iv;
                using (var ms = new MemoryStream(data, 16, data.Length - 16))
                using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var r = new StreamReader(cs, Encoding.UTF8))
                    return r.ReadToEnd();
            }
        }
    }

    /// <summary>Data sets kept in snapshot files (XML with schema).</summary>
    public static class DataSerializer
    {
        public static DataSet DeserializeDataSet(Stream stream)
        {
            var ds = new DataSet();
            ds.ReadXml(stream, XmlReadMode.ReadSchema);
            return ds;
        }

        public static void SerializeDataSet(Stream stream, DataSet ds)
        {
            ds.WriteXml(stream, XmlWriteMode.WriteSchema);
        }
    }
}
