// Stand-in for the desktop host's publishing: how a datasource authenticates.
namespace Quest.Toad.Publishing
{
    public enum KeyType
    {
        CloudDb,
        Password,
        PrivateKey
    }
}
