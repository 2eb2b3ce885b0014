// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    public partial class ToadOptions
    {
        // The DB2 editions' licensed modules: none is licensed in the stand-in host (no edition key is read).
        /// <summary>Whether the edition includes the DB2 LUW DBA module.</summary>
        public bool Db2LuwDba { get; private set; }
        /// <summary>Whether the edition includes the DB2 z/OS DBA module.</summary>
        public bool Db2ZOSDba { get; private set; }
        /// <summary>Whether the edition includes DB2 LUW SQL analysis.</summary>
        public bool DB2LUWSQLAnalysis { get; private set; }
        /// <summary>Whether the edition is DB2 z/OS Xpert.</summary>
        public bool DB2ZOSXpert { get; private set; }
        /// <summary>Whether the edition includes the DB2 LUW / z/OS core modules (dashboard, compare).</summary>
        public bool DB2LUWCore { get; private set; }
        public bool DB2ZOSCore { get; private set; }
    }
}
