using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.SA.Table
{
    /// <summary>
    /// Mirrors the ASE constraint types with the same values.
    /// </summary>
    public enum ConstraintTypeEnum : int
    {
        /// <summary>
        /// Primary Key
        /// </summary>
        [GlobalizedNameAttribute("Primary Key")]
        PRIMARYKEY = 0,
        /// <summary>
        /// Foreign Key
        /// </summary>
        [GlobalizedNameAttribute("Foreign Key")]
        FOREIGNKEY = 1,
        /// <summary>
        /// Unique
        /// </summary>
        [GlobalizedNameAttribute("Unique")]
        UNIQUE = 2,
        /// <summary>
        /// Check
        /// </summary>
        [GlobalizedNameAttribute("Check")]
        CHECK = 3
    }
}
