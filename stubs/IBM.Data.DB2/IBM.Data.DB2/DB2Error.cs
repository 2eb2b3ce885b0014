// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
namespace IBM.Data.DB2
{
    public partial class DB2Error
    {
        public DB2Error(string message, string sqlState, int nativeError) { Message = message; SQLState = sqlState; NativeError = nativeError; }
        public string Message { get; private set; }
        public string SQLState { get; private set; }
        public int NativeError { get; private set; }
    }
}
