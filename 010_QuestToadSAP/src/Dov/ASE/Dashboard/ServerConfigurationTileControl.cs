namespace Quest.Toad.SAP.Dov.ASE.Dashboard
{
    /// <summary>Tile with the server's configuration parameters and their current values.</summary>
    public class ServerConfigurationTileControl : SqlGridTileControl
    {
        public ServerConfigurationTileControl()
            : base("Server Configuration",
                   "select convert(varchar(35), c.name) as name, cc.value from master.dbo.sysconfigures c, master.dbo.syscurconfigs cc where c.config = cc.config order by c.name")
        {
        }
    }
}
