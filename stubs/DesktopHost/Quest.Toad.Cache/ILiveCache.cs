// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Cache
{
    /// <summary>A cached result that can be locked while it is changed.</summary>
    public partial interface ILiveCache
    {
        void Release();
    }
}
