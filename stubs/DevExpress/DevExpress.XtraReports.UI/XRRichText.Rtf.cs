// Stand-in for DevExpress XtraReports (not served): the formatted text of a report element.
namespace DevExpress.XtraReports.UI
{
    public partial class XRRichText
    {
        public string Rtf { get; set; }

        /// <summary>The plain text of the formatted text (read from the RTF by WinForms' rich text box).</summary>
        public override string Text
        {
            get
            {
                if (string.IsNullOrEmpty(Rtf))
                    return base.Text;
                using (System.Windows.Forms.RichTextBox box = new System.Windows.Forms.RichTextBox { Rtf = Rtf })
                    return box.Text;
            }
            set { Rtf = null; base.Text = value; }
        }
    }
}
