// Own code: the panel that picks a cataloged DB2 database (alias, login, schema): the catalog panel with the
// schema that authorizes unqualified names.
namespace DorleRia.General.UI
{
    public class DB2ConnectCatalog : OraConnectDBCatalog
    {
        public string DefaultSchemaAuth { get; set; } = string.Empty;
    }
}
