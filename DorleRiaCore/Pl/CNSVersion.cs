// Own code: a DB2 server version (major.minor.build) with the versions the model checks against.
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>A server version (major, minor, modification level).</summary>
    [Serializable]
    public class CNSVersion : ICNSVersion, IComparable<ICNSVersion>
    {
        /// <summary>
        /// Shared instances that the model checks server versions against. A missing part counts as
        /// 0, so V9_7 is 9.7.0.
        /// </summary>
        public static readonly CNSVersion V8_0 = new CNSVersion(8, 0), V8_1_1 = new CNSVersion(8, 1, 1), V8_2_2 = new CNSVersion(8, 2, 2),
            V9_0 = new CNSVersion(9, 0), V9_1 = new CNSVersion(9, 1), V9_5 = new CNSVersion(9, 5), V9_7 = new CNSVersion(9, 7),
            V10_0 = new CNSVersion(10, 0), V10_5 = new CNSVersion(10, 5), V10_5_4 = new CNSVersion(10, 5, 4);

        public CNSVersion() : this(0, 0, 0) { }
        /// <summary>
        /// Goes through Parse, so "9.7" gives 9.7.0 and text that is not a number gives 0.0.0
        /// instead of an exception.
        /// </summary>
        public CNSVersion(string version) { var v = Parse(version); Major = v.Major; Minor = v.Minor; Build = v.Build; }
        /// <summary>
        /// System.Version reports an unset build as -1, and Math.Max turns that into 0. A null
        /// Version gives 0.0.0.
        /// </summary>
        public CNSVersion(Version version) : this(version == null ? 0 : version.Major, version == null ? 0 : version.Minor, version == null ? 0 : Math.Max(0, version.Build)) { }
        public CNSVersion(int major) : this(major, 0, 0) { }
        public CNSVersion(int major, int minor) : this(major, minor, 0) { }
        public CNSVersion(int major, int minor, int build) { Major = major; Minor = minor; Build = build; }

        public int Major { get; private set; }
        public int Minor { get; private set; }
        public int Build { get; private set; }
        /// <summary>"major.minor.build"; setting it parses the text.</summary>
        public string Value
        {
            // Always writes three parts, so a version set from "9.7" reads back as "9.7.0".
            get { return Major + "." + Minor + "." + Build; }
            set { var v = Parse(value); Major = v.Major; Minor = v.Minor; Build = v.Build; }
        }

        public int CompareTo(ICNSVersion other)
        {
            // Any version ranks above null.
            if (other == null) return 1;
            int c = Major.CompareTo(other.Major);
            if (c != 0) return c;
            c = Minor.CompareTo(other.Minor);
            if (c != 0) return c;
            // ICNSVersion has no Build, so the build level is compared only when other is also a
            // CNSVersion. Against another implementation, 10.5.4 and 10.5.0 compare as equal.
            var o = other as CNSVersion;
            return o == null ? 0 : Build.CompareTo(o.Build);
        }

        /// <summary>
        /// A string is parsed first, so comparing with "10.5" works. Any other object that is not
        /// an ICNSVersion becomes null and so gives 1.
        /// </summary>
        public int CompareTo(object obj) { return obj is string ? CompareTo(Parse((string)obj)) : CompareTo(obj as ICNSVersion); }
        /// <summary>
        /// Equality follows CompareTo, so it ignores Build when the other value is an ICNSVersion
        /// that is not a CNSVersion.
        /// </summary>
        public override bool Equals(object obj) { var v = obj as ICNSVersion; return v != null && CompareTo(v) == 0; }
        /// <summary>
        /// Packs the three parts into one number. For example, 10.5.4 gives 100000 + 500 + 4 =
        /// 100504.
        /// </summary>
        public override int GetHashCode() { return Major * 10000 + Minor * 100 + Build; }
        public override string ToString() { return Major + "." + Minor + "." + Build; }

        /// <summary>"9.7" or "10.5.4" (missing parts are 0).</summary>
        public static CNSVersion Parse(string s)
        {
            // A null string reads as "0", so Parse(null) gives 0.0.0.
            var parts = (s ?? "0").Split('.');
            int[] n = new int[3];
            for (int i = 0; i < parts.Length && i < 3; i++) int.TryParse(parts[i], out n[i]);
            return new CNSVersion(n[0], n[1], n[2]);
        }

        private static int Cmp(ICNSVersion a, ICNSVersion b)
        {
            // Two nulls compare as equal, and a null left side ranks below any version.
            if (ReferenceEquals(a, null)) return ReferenceEquals(b, null) ? 0 : -1;
            // When a is not a CNSVersion, the comparison runs from b's side and its sign is
            // flipped, so a negative result still means a ranks lower.
            return a is CNSVersion ? ((CNSVersion)a).CompareTo(b) : -((CNSVersion)b).CompareTo(a);
        }

        public static bool operator >=(CNSVersion a, CNSVersion b) { return Cmp(a, b) >= 0; }
        public static bool operator <=(CNSVersion a, CNSVersion b) { return Cmp(a, b) <= 0; }
        public static bool operator >(CNSVersion a, CNSVersion b) { return Cmp(a, b) > 0; }
        public static bool operator <(CNSVersion a, CNSVersion b) { return Cmp(a, b) < 0; }
        public static bool operator >=(ICNSVersion a, CNSVersion b) { return Cmp(a, b) >= 0; }
        public static bool operator <=(ICNSVersion a, CNSVersion b) { return Cmp(a, b) <= 0; }
        public static bool operator >(ICNSVersion a, CNSVersion b) { return Cmp(a, b) > 0; }
        public static bool operator <(ICNSVersion a, CNSVersion b) { return Cmp(a, b) < 0; }
        public static bool operator >=(CNSVersion a, ICNSVersion b) { return Cmp(a, b) >= 0; }
        public static bool operator <=(CNSVersion a, ICNSVersion b) { return Cmp(a, b) <= 0; }
        public static bool operator >(CNSVersion a, ICNSVersion b) { return Cmp(a, b) > 0; }
        public static bool operator <(CNSVersion a, ICNSVersion b) { return Cmp(a, b) < 0; }
        /// <summary>
        /// The string goes through Parse, so v &gt;= "9.7" means the same as v &gt;= 9.7.0.
        /// </summary>
        public static bool operator >=(CNSVersion a, string b) { return Cmp(a, Parse(b)) >= 0; }
        public static bool operator <=(CNSVersion a, string b) { return Cmp(a, Parse(b)) <= 0; }
        public static bool operator >(CNSVersion a, string b) { return Cmp(a, Parse(b)) > 0; }
        public static bool operator <(CNSVersion a, string b) { return Cmp(a, Parse(b)) < 0; }
    }
}
