using Quest.Toad.ControlsEx;

namespace Quest.Toad.DB2
{
    /// <summary>Binary editor for z/OS columns: the hex editor, kept with the connection whose EBCDIC CCSIDs the data uses.</summary>
    public class DB2ZOSBlobEditControl : BlobEditControl
    {
        private readonly DB2ToadConnection connection;

        public DB2ZOSBlobEditControl(DB2ToadConnection connection)
        {
            this.connection = connection;
        }
    }
}
