// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grid
{
    public partial class GridSettings
    {
        /// <summary>A date and time as the grid shows it (the general format).</summary>
        public string DateTimeToDisplay(object value) { return DateTimeToDisplay(value, null); }
    }
}
