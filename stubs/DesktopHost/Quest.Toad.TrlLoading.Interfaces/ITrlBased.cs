// Stand-in for the desktop host's Quest.Toad.TrlLoading: an object bound to a TRL location.
namespace Quest.Toad.TrlLoading.Interfaces
{
    public interface ITrlBased
    {
        string BaseLocation { get; set; }
    }
}
