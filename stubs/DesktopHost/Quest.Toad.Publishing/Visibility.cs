// Stand-in for the desktop host's publishing: who can see a published object.
namespace Quest.Toad.Publishing
{
    public enum Visibility
    {
        Private,
        Public,
        Shared
    }
}
