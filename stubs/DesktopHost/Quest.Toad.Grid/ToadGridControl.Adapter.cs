// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grid
{
    public partial class ToadGridControl
    {
        /// <summary>The adapter the grid's edits are saved through.</summary>
        public Quest.FastData.IFastDataAdapter Adapter { get; set; }
    }
}
