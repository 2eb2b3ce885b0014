// The hub client's own code, missing from the sources; written from its callers.
using Quest.FastData.RowRead;

namespace Quest.Toad.CloudDB.ReadRow
{
    /// <summary>Reads the rows of hub result sets; its output category names the connection in the output window.</summary>
    public class CloudDbRowReaderFactory : RowReaderFactory<System.Data.IDataReader>
    {
        public Quest.Toad.Notification.OutputEventArgs.OutputCategory Category { get; set; }
    }
}
