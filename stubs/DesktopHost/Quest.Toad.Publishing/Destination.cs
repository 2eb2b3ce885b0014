// Stand-in for the desktop host's publishing: where an object is published.
namespace Quest.Toad.Publishing
{
    public enum Destination
    {
        Internal,
        External,
        // hub client (019):
        MyDB, RALLEREXServer, LocalRepository, LocalStorage,
        // automation (067):
        CloudDb
    }
}
