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
    }
}
