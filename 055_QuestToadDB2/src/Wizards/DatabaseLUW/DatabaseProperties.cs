using Quest.Toad.DB2.Doe.Tablespace;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Wizards.DatabaseLUW
{
    /// <summary>
    /// The CREATE DATABASE options of the database wizard: the instance (node) and its version,
    /// the database name, automatic storage, default page and extent size, segments, RESTRICTIVE
    /// and the comment. The version tells which options the instance supports.
    /// </summary>
    public sealed class DatabaseProperties
    {
        public DatabaseProperties(string instance, string version, string databaseName)
        {
            Instance = instance;
            Version = version;
            DatabaseName = databaseName;
            IsAutoStorageEnabled = IsV91Plus;
            Pagesize = TSPageSize._4KB;
        }

        public string Instance { get; set; }

        public string Version { get; set; }

        public string DatabaseName { get; set; }

        public bool IsAutoStorageEnabled { get; set; }

        public TSPageSize Pagesize { get; set; }

        /// <summary>DFT_EXTENT_SZ as typed (pages).</summary>
        public string Extentsize { get; set; }

        /// <summary>NUMSEGS: directories an SMS tablespace's data is spread over.</summary>
        public int Numsegs { get; set; }

        /// <summary>RESTRICTIVE: no default privileges to PUBLIC.</summary>
        public bool Restictive { get; set; }

        public string Comment { get; set; }

        public bool IsV82Plus { get { return AtLeast(8, 2, 0); } }

        public bool IsV822Plus { get { return AtLeast(8, 2, 2); } }

        public bool IsV91Plus { get { return AtLeast(9, 1, 0); } }

        public bool IsV95Plus { get { return AtLeast(9, 5, 0); } }

        private bool AtLeast(int major, int minor, int build)
        {
            if (string.IsNullOrEmpty(Version))
                return false;
            DatabaseVersion version = new DatabaseVersion(Version);
            if (version.Major != major)
                return version.Major > major;
            if (version.Minor != minor)
                return version.Minor > minor;
            return version.Build >= build;
        }
    }
}
