// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Utils
{
    public partial class ImageCollection
    {
        /// <summary>Images loaded from a form's resources (kept as given).</summary>
        public ImageCollectionStreamer ImageStream { get; set; }
    }
}
