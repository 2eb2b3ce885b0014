// Stand-in for the desktop host's publishing: what is published to the hub.
namespace Quest.Toad.Publishing
{
    public enum ObjectType
    {
        Dataset,
        View,
        Snapshot,
        Table,
        File
    }
}
