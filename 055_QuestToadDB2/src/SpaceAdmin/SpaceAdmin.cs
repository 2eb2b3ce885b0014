/*
 * Declares two parameterless delegates for applying and cancelling changes, plus enums for space
 * units, object modes and object status.
 */
using System;

namespace Quest.Toad.DB2.SpaceAdmin
{
    public delegate void ApplyChanges();
    public delegate void CancelChanges();

    /// <summary>
    /// KBytes, at 5, is a separate value from Kilobytes, at 1.
    /// </summary>
    public enum SpaceAdminUnitEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Bytes")]
        Bytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Kilobytes")]
        Kilobytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Megabytes")]
        Megabytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Gigabytes")]
        Gigabytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Pages")]
        Pages,
        // names the DB2 plug-in uses
        KBytes,
    }

    /// <summary>
    /// The values are set explicitly to 0, 1 and 2.
    /// </summary>
    public enum ObjMode
    {
        Table =0,
        Index=1,
        Container=2
    }

    /// <summary>
    /// None is 0, so an unset status reads as None.
    /// </summary>
    public enum ObjectStatusEnum
    {
        None,
        New,
        Existing,
        Removed
    };

}
