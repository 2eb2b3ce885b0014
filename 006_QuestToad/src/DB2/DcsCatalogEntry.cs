/*
 * Holds the six text fields of one DCS catalog entry as plain settable properties, with no checks
 * or defaults.
 */
namespace Quest.Toad.DB2
{
    public sealed class DcsCatalogEntry
    {

        public string ReleaseLevel { get; set; }

        public string Comment { get; set; }


        public string Parameters { get; set; }

        public string ApplicationRequestorName { get; set; }

        public string TargetDatabaseName { get; set; }

        public string LocalDatabaseName { get; set; }

    }

}
