// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial interface ITrlColumnList
    {
        /// <summary>The column nodes of the table or view.</summary>
        TrlCollection GetColumnTrls();
    }
}
