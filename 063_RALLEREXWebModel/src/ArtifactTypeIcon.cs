/*
 * Holds an icon's raw bytes together with a string naming its type.
 */
namespace RALLEREX.Web.Model
{
    public class ArtifactTypeIcon
    {
        public byte[] Icon { get; set; }
        public string IconType { get; set; }
    }
}
