namespace Quest.Toad.DB2.Dov
{
    /// <summary>Detail tab of a database's HADR state.</summary>
    public class HadrDetailViewControl : Quest.Toad.DB2.Dov.SqlTrlViewControl
    {

    }
}
