// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.IO;
using System.Linq;
using Quest.FastData;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>Which object lists are cached (a bit mask of the CacheLevel* flags; tables are).</summary>
        public const int CacheLevelTables = 1;
        public const int CacheLevel = CacheLevelTables;

        /// <summary>A path under the user's application data folder for the program.</summary>
        public static string ResolveAppDataPath(string relativePath)
        {
            string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Toad");
            return Path.Combine(root, relativePath.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>A key for a table's column set (its column names), to keep a grid layout per shape of data.</summary>
        public static string ColumnHash(FastTable table)
        {
            if (table == null) return string.Empty;
            string names = string.Join("|", table.Columns.Cast<FastColumn>().Select(c => c.ColumnName).ToArray());
            unchecked
            {
                int hash = 17;
                foreach (char ch in names) hash = hash * 31 + ch;
                return hash.ToString("X8");
            }
        }

    }
}
