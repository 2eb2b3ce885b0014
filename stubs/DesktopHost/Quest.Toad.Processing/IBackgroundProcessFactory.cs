// Stand-in for the desktop host's background-process factory.
namespace Quest.Toad.Processing
{
    public partial interface IBackgroundProcessFactory
    {
    }
}
