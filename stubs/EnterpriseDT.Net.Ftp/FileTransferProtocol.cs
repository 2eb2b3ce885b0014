// Stand-in for EnterpriseDT.Net.Ftp (not served): the protocols a connection can use (SFTP is not handled by FluentFTP and is refused).
namespace EnterpriseDT.Net.Ftp
{
    public enum FileTransferProtocol
    {
        FTP,
        FTPSExplicit,
        FTPSImplicit,
        SFTP,
        HTTP
    }
}
