// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    public static partial class MapValidation
    {
        /// <summary>The edition options of the running program (no edition with extra features here).</summary>
        public static ToadOptions CurrToadOptions { get; } = new ToadOptions();
    }
}
