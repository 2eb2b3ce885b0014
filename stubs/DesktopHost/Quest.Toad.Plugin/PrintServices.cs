// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Quest.Toad.Plugin
{
    /// <summary>The application's printing: the print dialog for a document (the caller prints it when confirmed).</summary>
    public static class PrintServices
    {
        public static DialogResult InvokePrintDialog(PrintDocument document)
        {
            using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
            {
                return dialog.ShowDialog();
            }
        }
    }
}
