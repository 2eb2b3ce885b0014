// Stand-in for the desktop host's export: one exported table and the file it went to.
using Quest.FastData;

namespace Quest.Toad.ImportExport
{
    public class ExportObjectData : StatusObject
    {
        public FastTable Table { get; set; }
        public string FinalFileName { get; set; }
    }
}
