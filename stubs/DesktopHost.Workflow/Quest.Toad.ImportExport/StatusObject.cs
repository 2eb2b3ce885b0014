// Stand-in for the desktop host's export: the outcome of exporting one object.
namespace Quest.Toad.ImportExport
{
    public class StatusObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
    }
}
