using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    #region public enum ConstraintTypeEnum : int
    /// <summary>
    /// Same members and values as the SQL Anywhere ConstraintTypeEnum, but a separate type.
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
        CHECK = 3,
    }
    #endregion
}
