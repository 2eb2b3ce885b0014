// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
namespace IBM.Data.DB2
{
    public delegate void DB2InfoMessageEventHandler(object sender, DB2InfoMessageEventArgs e);
}
