/*
 * Shows one grid row per database from master.dbo.sysdatabases, with name, id and creation date,
 * sorted by name.
 */
namespace Quest.Toad.SAP.Dov.ASE.Dashboard
{
    /// <summary>Tile listing the server's databases.</summary>
    public class DatabaseListTileControl : SqlGridTileControl
    {
        public DatabaseListTileControl()
            : base("Databases", "select name, dbid, crdate from master.dbo.sysdatabases order by name")
        {
        }
    }
}
