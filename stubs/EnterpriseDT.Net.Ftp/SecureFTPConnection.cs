// Stand-in for EnterpriseDT.Net.Ftp (not served): an FTP/FTPS connection, handing on to FluentFTP. There is no component licence here: LicenseKey and LicenseOwner are kept as given and not checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using FluentFTP;

namespace EnterpriseDT.Net.Ftp
{
    public class SecureFTPConnection : IDisposable
    {
        private FtpClient client;

        public SecureFTPConnection()
        {
            ServerPort = 21;
            Protocol = FileTransferProtocol.FTP;
            Timeout = 30000;
        }

        public string ServerAddress { get; set; }
        public int ServerPort { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public FileTransferProtocol Protocol { get; set; }
        public string ServerDirectory { get; set; }
        public string LocalDirectory { get; set; }
        public int Timeout { get; set; }
        public string LicenseKey { get; set; }
        public string LicenseOwner { get; set; }
        public bool AutoSecure { get; set; }
        public bool DeleteOnFailure { get; set; }
        /// <summary>
        /// Stored but never read: events here run on whichever thread does the operation, while the
        /// component, when this is true, passes its event calls to the GUI thread if one is
        /// available.
        /// </summary>
        public bool UseGuiThreadIfAvailable { get; set; }

        public bool IsConnected { get { return client != null && client.IsConnected; } }

        public event EventHandler<FTPConnectionEventArgs> Connecting;
        public event EventHandler<FTPConnectionEventArgs> Connected;
        public event EventHandler<FTPConnectionEventArgs> Closing;
        public event EventHandler<FTPConnectionEventArgs> Closed;
        public event EventHandler<FTPErrorEventArgs> Error;
        public event EventHandler<FTPMessageEventArgs> CommandSent;
        public event EventHandler<FTPMessageEventArgs> ReplyReceived;
        public event EventHandler<FTPFileTransferEventArgs> Uploaded;
        public event EventHandler<FTPFileTransferEventArgs> Downloaded;
        public event EventHandler<FTPFileTransferEventArgs> Deleted;

        /// <summary>Reads the settings saved as elements named like the properties (ServerAddress, ServerPort, UserName, Password, Protocol, ...).</summary>
        public void ReadXml(XmlReader reader)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            foreach (XmlNode node in doc.SelectNodes("//*[not(*)]"))
            {
                PropertyInfo property = GetType().GetProperty(node.LocalName, BindingFlags.Public | BindingFlags.Instance);
                if (property == null || !property.CanWrite || string.IsNullOrEmpty(node.InnerText))
                    continue;
                if (property.PropertyType.IsEnum)
                    property.SetValue(this, Enum.Parse(property.PropertyType, node.InnerText, true), null);
                else
                    property.SetValue(this, Convert.ChangeType(node.InnerText, property.PropertyType), null);
            }
        }

        public void Connect()
        {
            Connecting?.Invoke(this, new FTPConnectionEventArgs(ServerAddress, ServerPort, false));
            try
            {
                // SFTP throws here, as does HTTP, though the component itself offers SFTP as well
                // as FTP and FTPS.
                if (Protocol == FileTransferProtocol.SFTP || Protocol == FileTransferProtocol.HTTP)
                    throw new NotSupportedException("The " + Protocol + " protocol is not supported.");
                client = new FtpClient(ServerAddress, UserName ?? "anonymous", Password ?? string.Empty, ServerPort);
                client.Config.ConnectTimeout = Timeout;
                client.Config.EncryptionMode = Protocol == FileTransferProtocol.FTPSImplicit ? FtpEncryptionMode.Implicit
                    : Protocol == FileTransferProtocol.FTPSExplicit ? FtpEncryptionMode.Explicit
                    : AutoSecure ? FtpEncryptionMode.Auto : FtpEncryptionMode.None;
                client.ValidateCertificate += (c, e) => e.Accept = true;
                client.LegacyLogger = (level, message) =>
                {
                    if (message.StartsWith(">"))
                        CommandSent?.Invoke(this, new FTPMessageEventArgs(message.TrimStart('>', ' ')));
                    else if (message.StartsWith("<"))
                        ReplyReceived?.Invoke(this, new FTPMessageEventArgs(message.TrimStart('<', ' ')));
                };
                client.Connect();
                if (!string.IsNullOrEmpty(ServerDirectory))
                    client.SetWorkingDirectory(ServerDirectory);
            }
            catch (Exception ex)
            {
                if (Error == null)
                    throw;
                Error(this, new FTPErrorEventArgs(ex));
                return;
            }
            Connected?.Invoke(this, new FTPConnectionEventArgs(ServerAddress, ServerPort, IsConnected));
        }

        public void Close()
        {
            if (client == null)
                return;
            Closing?.Invoke(this, new FTPConnectionEventArgs(ServerAddress, ServerPort, IsConnected));
            client.Disconnect();
            client.Dispose();
            client = null;
            Closed?.Invoke(this, new FTPConnectionEventArgs(ServerAddress, ServerPort, false));
        }

        private string Local(string path)
        {
            if (Path.IsPathRooted(path) || string.IsNullOrEmpty(LocalDirectory))
                return path;
            return Path.Combine(LocalDirectory, path);
        }

        public void UploadFile(string localPath, string remoteFile)
        {
            string local = Local(localPath);
            try
            {
                FtpStatus status = client.UploadFile(local, remoteFile, FtpRemoteExists.Overwrite, true);
                Uploaded?.Invoke(this, new FTPFileTransferEventArgs(local, remoteFile, status != FtpStatus.Failed, null));
            }
            catch (Exception ex)
            {
                if (DeleteOnFailure && client.FileExists(remoteFile))
                    client.DeleteFile(remoteFile);
                Uploaded?.Invoke(this, new FTPFileTransferEventArgs(local, remoteFile, false, ex));
                throw;
            }
        }

        public void DownloadFile(string localPath, string remoteFile)
        {
            string local = Local(localPath);
            try
            {
                FtpStatus status = client.DownloadFile(local, remoteFile, FtpLocalExists.Overwrite);
                Downloaded?.Invoke(this, new FTPFileTransferEventArgs(local, remoteFile, status != FtpStatus.Failed, null));
            }
            catch (Exception ex)
            {
                if (DeleteOnFailure && File.Exists(local))
                    File.Delete(local);
                Downloaded?.Invoke(this, new FTPFileTransferEventArgs(local, remoteFile, false, ex));
                throw;
            }
        }

        public void DeleteFile(string remoteFile)
        {
            try
            {
                client.DeleteFile(remoteFile);
                Deleted?.Invoke(this, new FTPFileTransferEventArgs(null, remoteFile, true, null));
            }
            catch (Exception ex)
            {
                Deleted?.Invoke(this, new FTPFileTransferEventArgs(null, remoteFile, false, ex));
                throw;
            }
        }

        public bool Exists(string remoteFile)
        {
            string dir = remoteFile.Contains("/") ? remoteFile.Substring(0, remoteFile.LastIndexOf('/')) : string.Empty;
            string mask = remoteFile.Substring(remoteFile.LastIndexOf('/') + 1);
            if (mask.Contains("*"))
                return GetFileInfos(dir, false).Any(f => !f.Dir && Matches(mask, f.Name));
            return client.FileExists(remoteFile);
        }

        public bool DirectoryExists(string remoteDirectory)
        {
            return client.DirectoryExists(remoteDirectory);
        }

        public FTPFile[] GetFileInfos(string remoteDirectory, bool includeSubdirectories)
        {
            FtpListOption options = includeSubdirectories ? FtpListOption.Recursive : FtpListOption.Auto;
            return client.GetListing(string.IsNullOrEmpty(remoteDirectory) ? client.GetWorkingDirectory() : remoteDirectory, options)
                .Select(i => new FTPFile { Name = i.Name, Path = i.FullName, Size = i.Size, LastModified = i.Modified, Dir = i.Type == FtpObjectType.Directory })
                .ToArray();
        }

        public void UploadMultiple(string localDirectory, string remoteDirectory, string mask, bool includeSubdirectories)
        {
            SearchOption option = includeSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            foreach (string file in Directory.GetFiles(Local(localDirectory), string.IsNullOrEmpty(mask) ? "*" : mask, option))
                UploadFile(file, remoteDirectory.TrimEnd('/') + "/" + Path.GetFileName(file));
        }

        public void DownloadMultiple(string localDirectory, string remoteDirectory, string mask, bool includeSubdirectories)
        {
            foreach (FTPFile file in GetFileInfos(remoteDirectory, includeSubdirectories).Where(f => !f.Dir && Matches(mask, f.Name)))
                DownloadFile(Path.Combine(Local(localDirectory), file.Name), file.Path);
        }

        public void DeleteMultipleFiles(string remoteDirectory, string mask, bool includeSubdirectories)
        {
            foreach (FTPFile file in GetFileInfos(remoteDirectory, includeSubdirectories).Where(f => !f.Dir && Matches(mask, f.Name)))
                DeleteFile(file.Path);
        }

        private static bool Matches(string mask, string name)
        {
            if (string.IsNullOrEmpty(mask))
                return true;
            string pattern = "^" + Regex.Escape(mask).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase);
        }

        public void Dispose()
        {
            Close();
        }
    }
}
