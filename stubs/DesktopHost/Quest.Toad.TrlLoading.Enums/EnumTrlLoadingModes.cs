// Stand-in for the desktop host's Quest.Toad.TrlLoading: how a TRL object is loaded.
namespace Quest.Toad.TrlLoading.Enums
{
    public enum EnumTrlLoadingModes
    {
        Default = 0,
        Immediate = 1,
        Deferred = 2
    }
}
