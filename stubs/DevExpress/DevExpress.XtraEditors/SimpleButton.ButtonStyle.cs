// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class SimpleButton
    {
        private BorderStyles buttonStyle;

        /// <summary>The border style of the button; the flat styles draw it flat.</summary>
        public BorderStyles ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                FlatStyle = value == BorderStyles.Flat || value == BorderStyles.HotFlat || value == BorderStyles.UltraFlat || value == BorderStyles.NoBorder
                    ? System.Windows.Forms.FlatStyle.Flat : System.Windows.Forms.FlatStyle.Standard;
            }
        }
    }
}
