namespace Quest.Toad.DB2.Dov
{
    /// <summary>Detail tab of the federated servers.</summary>
    public class ServersViewControl : Quest.Toad.DB2.Dov.SqlTrlViewControl
    {

    }
}
