namespace Quest.Toad.DB2.Dov.Parameters
{
    /// <summary>Detail tab of the database configuration parameters of all partitions, side by side.</summary>
    public class DBParametersSideBySideViewControl : Quest.Toad.DB2.Dov.SqlTrlViewControl
    {
    }
}
