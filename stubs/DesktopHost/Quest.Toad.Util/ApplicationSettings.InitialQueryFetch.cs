// Stand-in for the desktop host's options: rows fetched first by an editor query.
namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        /// <summary>Rows an editor query fetches at first.</summary>
        public int InitialQueryFetchSqlEditor { get; set; } = 500;
    }
}
