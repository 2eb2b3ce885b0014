namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// NotSpecified is used for direct mapping in a hub dataset, where no join applies.
    /// </summary>
    public enum JoinType
    {
        InnerJoin,
        LeftOuterJoin,
        RightOuterJoin,
        FullOuterJoin,
        NotSpecified, //used in the case of direct mapping in the hub DataSet.
        Inner,
        Intersect,
        None,
        Outer,
        OuterJoin
    }
}
