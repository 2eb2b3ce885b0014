// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class Document
    {
        /// <summary>Adds the text at the end of the document.</summary>
        public void AppendText(string text) { _box.AppendText(text ?? string.Empty); }
    }
}
