namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>Kinds of LUW tables the catalog queries tell apart (SYSCAT.TABLES.TYPE T, U, V, S).</summary>
    public enum UDBTableKind
    {
        Base = 0,
        TYPED = 1,
        View = 2,
        Staging = 3,
    }

    /// <summary>Kinds of LUW views (untyped, typed).</summary>
    public enum UDBViewKind
    {
        View = 0,
        Typed = 1,
    }
}
