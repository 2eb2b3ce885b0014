// Stand-in for the desktop host's documents that fetch a limited number of rows.
namespace Quest.Toad.Gui.Module
{
    public interface IRowLimit
    {
        int ReadRows { get; set; }
        int? ExplicitlySetFetchRows { get; set; }
    }
}
