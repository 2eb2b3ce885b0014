// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Utils
{
    /// <summary>Serialized images of an image collection (from a form's resources).</summary>
    public class ImageCollectionStreamer
    {
    }
}
