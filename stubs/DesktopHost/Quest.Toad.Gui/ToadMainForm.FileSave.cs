// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui
{
    public partial class ToadMainForm
    {
        /// <summary>Asks where to save the document; null when the user cancels.</summary>
        public string RequestFileName(DocumentForm document)
        {
            using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog())
            {
                dialog.FileName = document.FileName;
                dialog.Filter = "All files (*.*)|*.*";
                dialog.OverwritePrompt = true;
                return dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>Saves the document under its file name (asking for one when it has none).</summary>
        public void SaveFile(DocumentForm document)
        {
            string file = string.IsNullOrEmpty(document.FileName) ? RequestFileName(document) : document.FileName;
            if (!string.IsNullOrEmpty(file))
                document.DoFileSave(file);
        }
    }
}
