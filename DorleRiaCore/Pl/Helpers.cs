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
        public T1 n1 { get { return Original; } }
        public T2 n2 { get { return NewState; } }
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
        public static readonly ReadOnlyCollection<T> Instance = new ReadOnlyCollection<T>(new T[0]);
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
        public static IEnumerable<T> JoinEnum<T>(IEnumerable<T> items, T separator)
        {
            return CNSTextHelper.JoinEnum(items, separator);
        }

        public static IEnumerable<T> JoinEnum<T>(IEnumerable<IEnumerable<T>> groups, T separator)
        {
            return CNSTextHelper.JoinEnum(groups, separator);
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

        /// <summary>Adds the item and gives it back.</summary>
        public static T AddEx<T>(this List<T> list, T item)
        {
            list.Add(item);
            return item;
        }

        /// <summary>Runs the action on the object when there is one.</summary>
        public static void If<T>(this T obj, Action<T> action) where T : class
        {
            if (obj != null) action(obj);
        }

        /// <summary>The sequence with one more item at its end.</summary>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> items, T last)
        {
            foreach (var i in items) yield return i;
            yield return last;
        }

        /// <summary>Same length, and the items equal pairwise as the comparison says.</summary>
        public static bool SequenceEqual<T>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, T, bool> equal)
        {
            var a = first.ToList(); var b = second.ToList();
            if (a.Count != b.Count) return false;
            for (int i = 0; i < a.Count; i++) if (!equal(a[i], b[i])) return false;
            return true;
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
        [NonSerialized] private DorleRia.General.Sys.ResourceHelper m_res;

        public DorleRia.General.SysInterfaces.ILogger Logger { get { return m_logger; } set { m_logger = value; } }

        public void Init(DorleRia.General.SysInterfaces.ILogger logger) { m_logger = logger; }

        public void Init(DorleRia.General.SysInterfaces.ILogger logger, System.Reflection.Assembly resourcesAssembly, string resourcesPath)
        {
            m_logger = logger;
            if (resourcesAssembly != null && resourcesPath != null)
                m_res = new DorleRia.General.Sys.ResourceHelper(resourcesAssembly, resourcesPath);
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
        public void LogTrace(string format, params object[] args) { Write("TRACE ", Fmt(format, args)); }
        public void LogWarning(string text) { Write("WARN  ", text); }
        public void LogWarningRes(string key, params object[] args) { Write("WARN  ", Res(key, args)); }
        public void LogError(string text) { Write("ERROR ", text); }
        public void LogError(string format, params object[] args) { Write("ERROR ", Fmt(format, args)); }

        private static string Fmt(string format, object[] args)
        {
            if (args == null || args.Length == 0) return format;
            try { return string.Format(format, args); }
            catch (FormatException) { return format + " " + string.Join(", ", args); }
        }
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
        public static void IsFalse(bool condition) { if (condition) Fail(); }
        public static void IsFalse(bool condition, string message) { if (condition) Fail(message); }
        public static void IsTrue(bool condition) { if (!condition) Fail(); }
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

        /// <summary>The text encrypted, as base64 text.</summary>
        public static string EncryptData(string key, string data)
        {
            return Convert.ToBase64String(EncryptBytes(key, data));
        }

        public static byte[] EncryptBytes(string key, string data)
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

        public static string DecryptData(string key, string base64)
        {
            return DecryptData(key, Convert.FromBase64String(base64));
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

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>A position in a list of key columns whose column was renamed.</summary>
    public struct RenamedColumns
    {
        public int index;
    }

    /// <summary>The status of a pair of nodes: missing on one side, identical, or different.</summary>
    public static class ICNSNodeCompareStatus
    {
        public static PlInterfaces.CompareStatus GetCompareStatus(PlInterfaces.ICNSNode first, PlInterfaces.ICNSNode second)
        {
            if (first == null && second == null) return PlInterfaces.CompareStatus.Identical;
            if (first == null) return PlInterfaces.CompareStatus.New;
            if (second == null) return PlInterfaces.CompareStatus.Deleted;
            return second.NeedAlterTo(first) || second.NeedRecreateTo(first) ? PlInterfaces.CompareStatus.Different : PlInterfaces.CompareStatus.Identical;
        }
    }

    /// <summary>Data sets kept in snapshot files (XML with schema).</summary>
    public static class DataSerializer
    {
        public static System.Data.DataSet DeserializeDataSet(System.IO.Stream stream) { return DorleRia.General.Sys.DataSerializer.DeserializeDataSet(stream); }
        public static void SerializeDataSet(System.IO.Stream stream, System.Data.DataSet ds) { DorleRia.General.Sys.DataSerializer.SerializeDataSet(stream, ds); }
    }
}

namespace DorleRia.General.Sys
{
    /// <summary>The engine's command queue (its worker thread is aborted with this type as state to cancel a compare).</summary>
    public class CommandQueue
    {
    }
}

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>DB2 connection options as the model keeps them.</summary>
    public static class DB2ConnectionOptions
    {
        /// <summary>A copy of the options as the model's ConnectionOptions.</summary>
        public static PlInterfaces.ConnectionOptions ConvertConnectionOptions(PlInterfaces.IConnectionOptions options)
        {
            var co = options as PlInterfaces.ConnectionOptions;
            if (co == null)
                throw new ArgumentException("The connection options are not DB2 connection options.", "options");
            return (PlInterfaces.ConnectionOptions)co.Clone();
        }
    }
}

namespace DorleRia.General.Sys
{
    /// <summary>Marks a member that is kept but must not be called any more.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class DoNotUseAttribute : Attribute
    {
        public DoNotUseAttribute(string reason) { Reason = reason; }
        public string Reason { get; private set; }
    }
}
