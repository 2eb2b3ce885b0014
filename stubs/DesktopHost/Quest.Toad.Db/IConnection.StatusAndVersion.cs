// Stand-in for the desktop host's connection interface: the members the workflow engine calls.
namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        bool Connected { get; }
        void Connect();
        Provider Provider { get; }
        string ClientVersion { get; }
        int ImageIndex { get; }
    }
}
