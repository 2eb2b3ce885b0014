// Own code: a syntax editor document of the compare view: it knows the compared documents it belongs to and
// measures text as the editor counts it.
using ActiproSoftware.SyntaxEditor;

namespace DorleRia.General.UI
{
    public class SEDocumentAdv : Document
    {
        public ComparedDocsSE ComparedDocs { get; set; }

        /// <summary>The length of the text once in the editor (line breaks count as one character).</summary>
        public static int GetStringLengthInSE(ref string sText)
        {
            if (sText == null)
                return 0;
            sText = sText.Replace("\r\n", "\n");
            return sText.Length;
        }
    }
}
