// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Utils
{
    public partial class ImageCollection
    {
        /// <summary>The images of a WinForms image list as a collection.</summary>
        public static implicit operator ImageCollection(System.Windows.Forms.ImageList list)
        {
            var c = new ImageCollection();
            if (list != null) foreach (System.Drawing.Image i in list.Images) c.Images.Add(i);
            return c;
        }
    }
}
