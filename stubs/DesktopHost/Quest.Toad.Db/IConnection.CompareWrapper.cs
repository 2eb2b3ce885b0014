// Stand-in for the desktop host's connection interface: the members the DB2 compare wrapper calls (Connection has them).
namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        string StatementTerminator { get; set; }
        bool CanOpenCompareForConnection { get; }
    }
}
