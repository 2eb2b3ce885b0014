// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Controls
{
    public partial class ComboBoxItemCollection
    {
        /// <summary>Adds an image combo item (text, value, image index).</summary>
        public int Add(string description, object value, int imageIndex) { return Add(new ImageComboBoxItem(description, value, imageIndex)); }
    }
}
