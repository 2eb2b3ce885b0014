// Stand-in for DevExpress XtraRichEdit (not served): the text of a range.
namespace DevExpress.XtraRichEdit.API.Native
{
    public partial class Document
    {
        public string GetText(DocumentRange range)
        {
            string text = m_box.Text.Replace("\r\n", "\n");
            int start = System.Math.Min(range.Start.ToInt(), text.Length);
            return text.Substring(start, System.Math.Min(range.Length, text.Length - start));
        }
    }
}
