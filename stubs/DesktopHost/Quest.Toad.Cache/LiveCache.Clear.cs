// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Cache
{
    public static partial class LiveCache
    {
        /// <summary>Drops every cached entry.</summary>
        public static void Clear() { lock (_data) _data.Clear(); }
    }
}
