using Quest.Toad.FTP;

namespace Quest.Toad.DB2.FTP
{
    // Context for an FTP connection.
    public interface IFTPContext
    {
        /// <summary>
        /// The comment on each property says what it holds; FTPConnection is the open connection
        /// built from these values.
        /// </summary>
        string FTPHostName { get; set; }    // FTP Server host name
        string FTPUserID { get; set; }      // FTP login user id
        string FTPPassword { get; set; }    // FTP login password
        string FTPSelectedDirectory { get; set; }   // Server directory to go.
        ToadFTPConnection FTPConnection { get; set; }   // Actual connection.
    }
}
