/*
 * Defines the option sets for the REPAIR utility as enums: object type, repair type, locate
 * action, DBD action, table locate option, frequency, profile and set status. Each member carries
 * a GlobalizedNameAttribute string and an explicit integer value starting at 0. Because the
 * numbers are explicit, they stay fixed whatever the declaration order. The types share no state
 * and call nothing.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Repair
{
    /// <summary>
    /// Story: 83745 REPAIR utility
    /// Task:  120318 RepairLocateDBD
    /// </summary>
    public enum RepairDbdTypeEnum
    {
        /// <summary>
        /// Values are explicit and consecutive from 0, so default(RepairDbdTypeEnum), as in an
        /// uninitialised field, is Diagnose.
        /// </summary>
        [GlobalizedNameAttribute("Diagnose")]
        Diagnose = 0,
        [GlobalizedNameAttribute("Drop")]
        Drop = 1,
        [GlobalizedNameAttribute("Rebuild")]
        Rebuild = 2,
        [GlobalizedNameAttribute("Test")]
        Test = 3
    }

    /// <summary>
    /// Story: 83745 REPAIR utility
    /// Task:  120316 RepairTablespaceSet / RepairTablespaceSetCopy / RepairIndexspaceSet / RepairIndexspaceSetCopy
    /// </summary>
    public enum RepairFrequencyEnum
    {
        /// <summary>
        /// Members and numbers match RunstatsFrequencyEnum, so a cast between the two maps Most,
        /// Both and Least to their namesakes; for example,
        /// (RunstatsFrequencyEnum)RepairFrequencyEnum.Least gives Least, value 2.
        /// </summary>
        [GlobalizedNameAttribute("Most")]
        Most = 0,
        [GlobalizedNameAttribute("Both")]
        Both = 1,
        [GlobalizedNameAttribute("Least")]
        Least = 2
    }

    /// <summary>
    /// Story: 83745 REPAIR utility
    /// Task:  120318 RepairLocateDBD
    /// </summary>
    public enum RepairLocateActionTypeEnum
    {
        /// <summary>
        /// ReplaceReset's attribute string is "Replace reset", with a space, so here the attribute
        /// text and the member name differ.
        /// </summary>
        [GlobalizedNameAttribute("Verify")]
        Verify = 0,
        [GlobalizedNameAttribute("Replace")]
        Replace = 1,
        [GlobalizedNameAttribute("Replace reset")]
        ReplaceReset = 2,
        [GlobalizedNameAttribute("Delete")]
        Delete = 3,
        [GlobalizedNameAttribute("Dump")]
        Dump = 4
    }

    /// <summary>
    /// Story: 83745 REPAIR utility
    /// Task:  120315 REPAIR SET
    /// </summary>
    public enum RepairProfileEnum
    {
        /// <summary>
        /// Same members and numbers as RunstatsProfileEnum, so a cast between them keeps each name;
        /// None is 6, not 0, so the default value of this type is Set.
        /// </summary>
        [GlobalizedNameAttribute("Set")]
        Set = 0,
        [GlobalizedNameAttribute("Unset")]
        Unset = 1,
        [GlobalizedNameAttribute("Set Only")]
        SetOnly = 2,
        [GlobalizedNameAttribute("Update")]
        Update = 3,
        [GlobalizedNameAttribute("Update Only")]
        UpdateOnly = 4,
        [GlobalizedNameAttribute("Use")]
        Use = 5,
        [GlobalizedNameAttribute("None")]
        None = 6,
    }

    /// <summary>
    /// Story: 83745 REPAIR utility
    /// Task:  120318 RepairLocateDBD
    /// </summary>
    public enum RepairObjLocateTableOptionEnum
    {
        [GlobalizedNameAttribute("Page")]
        Page = 0,
        [GlobalizedNameAttribute("RID")]
        Rid = 1,
        [GlobalizedNameAttribute("Key")]
        Key = 2
    }

    /// <summary>
    /// Story: 83745 REPAIR utility
    /// Task:  120318 RepairLocateDBD
    /// </summary>
    public enum RepairObjectTypeEnum
    {
        [GlobalizedNameAttribute("Tablespace")]
        Tablespace = 0,
        [GlobalizedNameAttribute("Index")]
        Index = 1,
        [GlobalizedNameAttribute("Indexspace")]
        Indexspace = 2
    }

    /// <summary>
    /// Unlike the other enums here, this one has no summary, and every attribute string equals its
    /// member name; values run 0 through 9 in declaration order.
    /// </summary>
    public enum RepairSetStatusEnum
    {
        [GlobalizedNameAttribute("NOCOPYPEND")]
        NOCOPYPEND = 0,
        [GlobalizedNameAttribute("NORCVRPEND")]
        NORCVRPEND = 1,
        [GlobalizedNameAttribute("NOAUXCHKP")]
        NOAUXCHKP = 2,
        [GlobalizedNameAttribute("NOAUXWARN")]
        NOAUXWARN = 3,
        [GlobalizedNameAttribute("NORBDPEND")]
        NORBDPEND = 4,
        [GlobalizedNameAttribute("NOCHECKPEND")]
        NOCHECKPEND = 5,
        [GlobalizedNameAttribute("NOAREORPENDSTAR")]
        NOAREORPENDSTAR = 6,
        [GlobalizedNameAttribute("NOAREORPEND")]
        NOAREORPEND = 7,
        [GlobalizedNameAttribute("RBDPEND")]
        RBDPEND = 8,
        [GlobalizedNameAttribute("PSRBDPEND")]
        PSRBDPEND = 9,
    }

    /// <summary>
    /// Story: 83745 REPAIR utility
    /// Task:  120313 REPAIR
    /// </summary>
    public enum RepairTypeEnum
    {
        /// <summary>
        /// The first two members carry an Object prefix, but their attribute strings are just "Set"
        /// and "Locate"; Catalog, at 4, is the highest value.
        /// </summary>
        [GlobalizedNameAttribute("Set")]
        ObjectSet = 0,
        [GlobalizedNameAttribute("Locate")]
        ObjectLocate = 1,
        [GlobalizedNameAttribute("Level ID")]
        LevelId = 2,
        [GlobalizedNameAttribute("Versions")]
        Versions = 3,
        [GlobalizedNameAttribute("Catalog")]
        Catalog = 4
    }
}
