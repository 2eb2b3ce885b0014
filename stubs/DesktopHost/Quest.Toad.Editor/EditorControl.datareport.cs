// Stand-in for the desktop host's SQL editor: loading text and the modified flag.
using System.IO;

namespace Quest.Toad.Editor
{
    public partial class EditorControl
    {
        public bool IsModified { get; set; }

        public void LoadString(string text)
        {
            Text = text ?? string.Empty;
        }

        public void DoFileOpen(string fileName)
        {
            LoadString(File.ReadAllText(fileName, FileEncoding(fileName)));
        }
    }
}
