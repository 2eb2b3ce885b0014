namespace Quest.Toad.DB2.Dov.Parameters
{
    /// <summary>Detail tab of the database configuration parameters.</summary>
    public class DBParametersViewControl : Quest.Toad.DB2.Dov.SqlTrlViewControl
    {

    }
}
