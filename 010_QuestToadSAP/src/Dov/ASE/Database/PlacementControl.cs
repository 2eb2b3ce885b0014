namespace Quest.Toad.SAP.Dov.ASE.Database
{
    /// <summary>
    /// The database's placement tab: the devices and segments its space is on, as the node's
    /// query lists them.
    /// </summary>
    public class PlacementControl : Quest.Toad.Dov.BaseGridViewControl
    {
    }
}
