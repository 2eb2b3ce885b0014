// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraLayout
{
    public partial class LayoutControlGroup
    {
        private bool enabled = true;

        /// <summary>Enables or disables the controls of the group's items (and of its inner groups).</summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; SetEnabled(this, value); }
        }

        private static void SetEnabled(LayoutGroup group, bool value)
        {
            foreach (BaseLayoutItem item in group.Items)
            {
                LayoutControlItem ci = item as LayoutControlItem;
                if (ci != null && ci.Control != null) ci.Control.Enabled = value;
                LayoutGroup inner = item as LayoutGroup;
                if (inner != null) SetEnabled(inner, value);
            }
        }
    }
}
