/*
 * Describes one artifact column: field, display name, required flag, type and unsigned size.
 */
namespace RALLEREX.Web.Model
{
    public class ArtifactColumn
    {
        public string field { get; set; }
        public string name { get; set; }
        public bool required { get; set; }
        public string type { get; set; }
        public ulong size { get; set; }
    }
}
