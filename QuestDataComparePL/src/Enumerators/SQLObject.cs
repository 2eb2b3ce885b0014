namespace Quest.DataCompare.PL.Enumerators
{
    /// <summary>The kinds of object the compare engine loads; the upper-case names are the older spellings of the same kinds.</summary>
    public enum SQLObject
    {
        Unknown = 0,
        Server,
        Database,
        User,
        Table,
        View,
        Column,
        Index,
        ForeignKey,
        Trigger,
        TTABLE = Table,
        TVIEWS = View,
        INDEX = Index,
        FOREIGNKEY = ForeignKey
    }
}
