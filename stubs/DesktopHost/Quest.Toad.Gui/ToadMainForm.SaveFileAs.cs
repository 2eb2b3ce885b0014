// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui
{
    public partial class ToadMainForm
    {
        /// <summary>Save As for a document: asks for the file and saves the document to it.</summary>
        public virtual void SaveFileAs(DocumentForm document)
        {
            using (var dlg = new System.Windows.Forms.SaveFileDialog { Filter = document.FilterForSave })
            {
                if (dlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) return;
                document.FileName = dlg.FileName;
                document.DoFileSaveAs(dlg.FileName); // a document that gives its file its own extension keeps that name
            }
        }
    }
}
