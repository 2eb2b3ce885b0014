// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;

namespace Quest.Toad.FTP
{
    /// <summary>Opens an FTP session to a host with a user and password, telling the user when it fails.</summary>
    public class EDTFTPConnect
    {
        /// <summary>The open session, or null when the connection could not be made.</summary>
        public ToadFTPConnection Connect(string hostName, string userID, string password)
        {
            ToadFTPConnection ftp = new ToadFTPConnection
            {
                ServerAddress = hostName,
                ServerPort = 21,
                UserName = userID,
                Password = password,
                Timeout = 30000
            };
            try
            {
                ftp.Connect();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FTP", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            return ftp;
        }
    }
}
