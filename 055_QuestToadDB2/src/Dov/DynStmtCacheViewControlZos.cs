namespace Quest.Toad.DB2.Dov
{
    /// <summary>Detail tab of the z/OS dynamic statement cache: the cached statements.</summary>
    public class DynStmtCacheViewControlZos : Quest.Toad.DB2.Dov.SqlTrlViewControl
    {

    }
}
