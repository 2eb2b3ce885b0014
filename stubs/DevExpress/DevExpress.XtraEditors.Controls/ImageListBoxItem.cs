// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>An item of an image list box: a value and an image index.</summary>
    public partial class ImageListBoxItem
    {
        public ImageListBoxItem() { ImageIndex = -1; }
        public ImageListBoxItem(object value) : this(value, -1) { }
        public ImageListBoxItem(object value, int imageIndex) { Value = value; ImageIndex = imageIndex; }
        public ImageListBoxItem(object value, string description, int imageIndex) { Value = value; Description = description; ImageIndex = imageIndex; }
        public object Value { get; set; }
        public string Description { get; set; }
        public int ImageIndex { get; set; }
        public override string ToString() { return Description ?? System.Convert.ToString(Value); }
    }
}
