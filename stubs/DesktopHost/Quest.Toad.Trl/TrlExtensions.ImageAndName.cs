// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public static partial class TrlExtensions
    {
        /// <summary>The node's image in the shared image list (its ITrlImages index; 0 when it has none).</summary>
        public static int ImageIndex(this ITrl trl)
        {
            ITrlImages images = trl as ITrlImages;
            return images != null ? images.ImageIndex : 0;
        }

        /// <summary>The object's own name as its locator gives it (else the node name).</summary>
        public static string ObjectName(this ITrl trl)
        {
            string name = trl.Parser == null ? null : trl.Parser.DatabaseObject;
            return string.IsNullOrEmpty(name) ? trl.Name : name;
        }
    }
}
