// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class Document
    {
        /// <summary>Texts printed above and below each page.</summary>
        public string HeaderText { get; set; }
        public string FooterText { get; set; }

        /// <summary>Parses the text again (colouring and outlining follow the text itself here).</summary>
        public void Reparse() { }
    }
}
