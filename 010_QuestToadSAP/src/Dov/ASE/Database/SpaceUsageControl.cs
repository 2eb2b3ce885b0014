namespace Quest.Toad.SAP.Dov.ASE.Database
{
    /// <summary>
    /// The database's space usage tab: data and log space used and free, as the node's query
    /// lists them.
    /// </summary>
    public class SpaceUsageControl : Quest.Toad.Dov.BaseGridViewControl
    {
    }
}
