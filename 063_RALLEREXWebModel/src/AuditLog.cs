/*
 * Holds a stream of audit data with its MIME type and file name.
 */
using System.IO;

namespace RALLEREX.Web.Model
{
    public class AuditLog
    {
        public Stream data { get; set; }
        public string mime_type { get; set; }
        public string file_name { get; set; }
    }
}
