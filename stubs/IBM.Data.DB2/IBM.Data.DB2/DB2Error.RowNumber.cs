// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
namespace IBM.Data.DB2
{
    public partial class DB2Error
    {
        /// <summary>The row of a multi-row operation the error belongs to (-1: not row-related).</summary>
        public int RowNumber { get; set; } = -1;
    }
}
