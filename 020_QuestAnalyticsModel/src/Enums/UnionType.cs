/*
 * Ways to combine row sets, valued 0 to 10 with no aliases, so Intersect and IntersectAll are
 * separate values.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum UnionType
    {
        Union,
        UnionAll,
        Intersect,
        Minus,
        NotExist,
        ConcatenateWithDuplicateElimination,
        ConcatenateWithoutDuplicateElimination,
        Except,
        IntersectAll,
        IntersectCommonDuplicateElimination,
        ReplaceFirstColumn
    }
}
