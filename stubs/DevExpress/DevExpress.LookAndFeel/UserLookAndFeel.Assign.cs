// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.LookAndFeel
{
    public partial class UserLookAndFeel
    {
        /// <summary>Takes the other look and feel's settings.</summary>
        public void Assign(UserLookAndFeel source)
        {
            if (source == null) return;
            Style = source.Style;
            UseDefaultLookAndFeel = source.UseDefaultLookAndFeel;
            SkinName = source.SkinName;
        }
    }
}
