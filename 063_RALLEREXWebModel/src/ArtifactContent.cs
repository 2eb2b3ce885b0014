/*
 * Carries a content stream with its MIME type and file name.
 */
using System.IO;

namespace RALLEREX.Web.Model
{
    public class ArtifactContent
    {
        public Stream data { get; set; }
        public string mime_type { get; set; }
        public string file_name { get; set; }
    }
}
