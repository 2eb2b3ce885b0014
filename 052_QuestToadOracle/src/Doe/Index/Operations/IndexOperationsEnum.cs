/*
 * Six index operations numbered 0 to 5 by position, with Rebuild first as the default.
 */
using System;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Index.Operations
{
    public enum IndexOperationsEnum
    {
        Rebuild = 0,
        Rename,
        MakeUnusable,
        Coalesce,
        ComputeStatistics,
        ShrinkSpace
    }
}
