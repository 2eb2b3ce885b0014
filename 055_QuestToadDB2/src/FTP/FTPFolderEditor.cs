using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Quest.Toad.FTP;

namespace Quest.Toad.DB2.FTP
{
    /// <summary>
    /// Picks a server folder for a property of an object that holds an FTP context: the context's
    /// session is opened from its host, user and password when it is not open, the chosen folder
    /// is remembered in the context and returned.
    /// </summary>
    public class FTPFolderEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IFTPContext ftpContext = context == null ? null : context.Instance as IFTPContext;
            if (ftpContext == null)
                return value;

            if (ftpContext.FTPConnection == null || !ftpContext.FTPConnection.IsConnected)
                ftpContext.FTPConnection = new EDTFTPConnect().Connect(ftpContext.FTPHostName, ftpContext.FTPUserID, ftpContext.FTPPassword);
            if (ftpContext.FTPConnection == null || !ftpContext.FTPConnection.IsConnected)
                return value;

            string start = value as string;
            if (string.IsNullOrEmpty(start))
                start = ftpContext.FTPSelectedDirectory;
            using (FTPFolderBrowserDialog dialog = new FTPFolderBrowserDialog(ftpContext.FTPConnection, start, false))
            {
                DialogResult result = dialog.ShowDialog();
                ftpContext.FTPConnection = dialog.FTPConnection;
                if (result != DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedPath))
                    return value;
                ftpContext.FTPSelectedDirectory = dialog.SelectedPath;
                return dialog.SelectedPath;
            }
        }
    }
}
