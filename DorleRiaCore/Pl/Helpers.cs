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
        /// One result per key: both items when both lists have it, else the one with null for
        /// the other side; first-list order, then the second list's own items.
        /// </summary>
        public static IEnumerable<R> CollectPairs<T, K, R>(IEnumerable<T> first, IEnumerable<T> second, Func<T, K> keyFirst, Func<T, K> keySecond, Func<T, T, R> create)
            where T : class
        {
            var firstList = (first ?? Enumerable.Empty<T>()).Where(x => x != null).ToList();
            var secondList = (second ?? Enumerable.Empty<T>()).Where(x => x != null).ToList();
            var secondByKey = new Dictionary<K, T>();
            foreach (var s in secondList)
            {
                var k = keySecond(s);
                if (k != null && !secondByKey.ContainsKey(k))
                    secondByKey.Add(k, s);
            }
            var used = new HashSet<T>();
            var result = new List<R>();
            foreach (var f in firstList)
            {
                var k = keyFirst(f);
                T s;
                if (k != null && secondByKey.TryGetValue(k, out s) && !used.Contains(s))
                {
                    used.Add(s);
                    result.Add(create(f, s));
                }
                else
                    result.Add(create(f, null));
            }
            foreach (var s in secondList)
                if (!used.Contains(s))
                    result.Add(create(null, s));
            return result;
        }

        public static IEnumerable<R> CollectPairs<T, K, R>(IEnumerable<T> first, IEnumerable<T> second, Func<T, K> key, Func<T, T, R> create)
            where T : class
        {
            return CollectPairs(first, second, key, key, create);
        }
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
