// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Utils
{
    public partial class ImageCollection
    {
        private ImageCollectionStreamer imageStream;

        /// <summary>Images loaded from a form's resources: the collection takes the images they hold.</summary>
        public ImageCollectionStreamer ImageStream
        {
            get { return imageStream; }
            set { imageStream = value; if (value != null) Images.AddRange(value.Images); }
        }
    }
}
