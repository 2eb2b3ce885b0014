// Stand-in for the desktop host's application settings: the folder file dialogs start in.
namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        public string FileOpenDirectory { get; set; }
    }
}
