/*
 * Copy utility options for copy type, parallelism, scope and share level, each member shown
 * through GlobalizedName text. CopyObjCopyTypeEnum and CopyObjParallelEnum list the same members
 * in the same order as LoadObjCopyTypeEnum and LoadObjParallelEnum, so their values line up.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Copy
{
    public enum CopyObjCopyTypeEnum
    {
        [GlobalizedName("Yes")]
        Yes,

        [GlobalizedName("No")]
        No,

        [GlobalizedName("Change limit any")]
        ChangeLimitAny,

        [GlobalizedName("Change limit")]
        ChangeLimit
    }

    public enum CopyObjParallelEnum
    {
        [GlobalizedName("None")]
        None,

        [GlobalizedName("Copy determined")]
        CopyDetermined,

        [GlobalizedName("Object Limit")]
        ObjectLimit
    }

    public enum CopyScopeEnum
    {
        [GlobalizedName("All")]
        All,

        [GlobalizedName("Pending")]
        Pending
    }

    public enum CopyShrLevelEnum
    {
        [GlobalizedName("Reference")]
        Reference,

        [GlobalizedName("Change")]
        Change
    }
}
