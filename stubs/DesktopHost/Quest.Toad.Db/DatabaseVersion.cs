// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>A dotted server version ("9.6.3"), compared part by part.</summary>
    public partial class DatabaseVersion : IComparable<DatabaseVersion>, IComparable
    {
        private readonly int[] _parts;

        public DatabaseVersion() : this(0, 0) { }
        public DatabaseVersion(int major, int minor) { _parts = new[] { major, minor }; Text = major + "." + minor; }
        public DatabaseVersion(string text)
        {
            Text = text ?? string.Empty;
            var parts = new List<int>();
            foreach (var piece in Text.Trim().Split('.', ' ', '-', ','))
            {
                int i = 0;
                while (i < piece.Length && char.IsDigit(piece[i])) i++;
                if (i == 0) { if (parts.Count > 0) break; else continue; }
                parts.Add(int.Parse(piece.Substring(0, i)));
                if (i < piece.Length) break;
            }
            if (parts.Count == 0) parts.Add(0);
            _parts = parts.ToArray();
        }

        public string Text { get; private set; }
        public int Major { get { return _parts.Length > 0 ? _parts[0] : 0; } }
        public int Minor { get { return _parts.Length > 1 ? _parts[1] : 0; } }
        public int Build { get { return _parts.Length > 2 ? _parts[2] : 0; } }

        public int CompareTo(DatabaseVersion other)
        {
            if (ReferenceEquals(other, null)) return 1;
            for (int i = 0; i < Math.Max(_parts.Length, other._parts.Length); i++)
            {
                int a = i < _parts.Length ? _parts[i] : 0, b = i < other._parts.Length ? other._parts[i] : 0;
                if (a != b) return a.CompareTo(b);
            }
            return 0;
        }
        public int CompareTo(object obj) { return CompareTo(obj as DatabaseVersion); }
        public override bool Equals(object obj) { return obj is DatabaseVersion && CompareTo((DatabaseVersion)obj) == 0; }
        public override int GetHashCode() { return Major * 397 ^ Minor; }
        public static bool operator <(DatabaseVersion a, DatabaseVersion b) { return Compare(a, b) < 0; }
        public static bool operator >(DatabaseVersion a, DatabaseVersion b) { return Compare(a, b) > 0; }
        public static bool operator <=(DatabaseVersion a, DatabaseVersion b) { return Compare(a, b) <= 0; }
        public static bool operator >=(DatabaseVersion a, DatabaseVersion b) { return Compare(a, b) >= 0; }
        public static bool operator ==(DatabaseVersion a, DatabaseVersion b) { return Compare(a, b) == 0; }
        public static bool operator !=(DatabaseVersion a, DatabaseVersion b) { return Compare(a, b) != 0; }
        private static int Compare(DatabaseVersion a, DatabaseVersion b)
        {
            if (ReferenceEquals(a, null)) return ReferenceEquals(b, null) ? 0 : -1;
            return a.CompareTo(b);
        }
        public override string ToString() { return Text; }
    }
}
