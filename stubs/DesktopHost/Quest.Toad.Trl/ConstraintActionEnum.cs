// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Trl
{
    public enum ConstraintActionEnum
    {
        [GlobalizedName("No Action")] NoAction,
        [GlobalizedName("Restrict")] Restrict,
        [GlobalizedName("Cascade")] Cascade,
        [GlobalizedName("Set Null")] SetNull,
        [GlobalizedName("Set Default")] SetDefault,
        /// <summary>No clause is written.</summary>
        [GlobalizedName("Omit")] Omit,
        [GlobalizedName("No Action")] NO_ACTION = NoAction,
        [GlobalizedName("Restrict")] RESTRICT = Restrict,
        [GlobalizedName("Cascade")] CASCADE = Cascade,
        [GlobalizedName("Set Null")] SET_NULL = SetNull,
        [GlobalizedName("Set Default")] SET_DEFAULT = SetDefault,
        [GlobalizedName("Omit")] OMIT = Omit
    }
}
