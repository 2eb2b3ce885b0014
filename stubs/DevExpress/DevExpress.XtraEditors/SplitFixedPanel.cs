// Stand-in for DevExpress XtraEditors (not served): only the members the parts call.
namespace DevExpress.XtraEditors
{
    /// <summary>Which panel of a split container keeps its size; converts to the WinForms value the container uses.</summary>
    public struct SplitFixedPanel
    {
        private readonly System.Windows.Forms.FixedPanel value;
        private SplitFixedPanel(System.Windows.Forms.FixedPanel value) { this.value = value; }
        public static readonly SplitFixedPanel None = new SplitFixedPanel(System.Windows.Forms.FixedPanel.None);
        public static readonly SplitFixedPanel Panel1 = new SplitFixedPanel(System.Windows.Forms.FixedPanel.Panel1);
        public static readonly SplitFixedPanel Panel2 = new SplitFixedPanel(System.Windows.Forms.FixedPanel.Panel2);
        public static implicit operator System.Windows.Forms.FixedPanel(SplitFixedPanel panel) { return panel.value; }
    }
}
