// Stand-in for ActiproSoftware SyntaxEditor (not served): only the members the parts call, over the WinForms control that does the job.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class Document
    {
        /// <summary>The number of characters in the document.</summary>
        public int Length { get { return _box.TextLength; } }

        /// <summary>Replaces length characters at offset with text.</summary>
        public void ReplaceText(DocumentModificationType type, int offset, int length, string text)
        {
            string current = _box.Text;
            offset = System.Math.Max(0, System.Math.Min(offset, current.Length));
            length = System.Math.Max(0, System.Math.Min(length, current.Length - offset));
            _box.Text = current.Substring(0, offset) + (text ?? string.Empty) + current.Substring(offset + length);
        }
    }
}
