/*
 * Sealed holder for one database directory entry, with every field kept as a string, including the
 * port and partition numbers; it has no logic, so nothing here parses or checks the values.
 */
namespace Quest.Toad.DB2
{
    public sealed class DatabaseCatalogEntry
    {
        public string HostName { get; set; }
        public string AuthenticationType { get; set; }
        public string AltServerPortNumber { get; set; }
        public string AltServerHostName { get; set; }
        public string PartitionNumber { get; set; }
        public string DirectoryEntryType { get; set; }
        public string Comment { get; set; }
        public string DatabaseReleaseLevel { get; set; }
        public string NodeName { get; set; }
        public string DatabaseName { get; set; }
        public string DatabaseAlias { get; set; }
    }
}
