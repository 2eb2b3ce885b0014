// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.FastData
{
    /// <summary>A table of rows that an adapter fills.</summary>
    public partial interface IFastTable
    {
        FastColumnCollection Columns { get; }
        FastRowCollection Rows { get; }
    }
}
