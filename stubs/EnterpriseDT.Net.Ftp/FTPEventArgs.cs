// Stand-in for EnterpriseDT.Net.Ftp (not served): the event data of a connection.
using System;

namespace EnterpriseDT.Net.Ftp
{
    public class FTPConnectionEventArgs : EventArgs
    {
        public FTPConnectionEventArgs(string serverAddress, int serverPort, bool isConnected)
        {
            ServerAddress = serverAddress;
            ServerPort = serverPort;
            IsConnected = isConnected;
        }

        public string ServerAddress { get; private set; }
        public int ServerPort { get; private set; }
        public bool IsConnected { get; private set; }
    }

    public class FTPErrorEventArgs : EventArgs
    {
        public FTPErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class FTPMessageEventArgs : EventArgs
    {
        public FTPMessageEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class FTPFileTransferEventArgs : EventArgs
    {
        public FTPFileTransferEventArgs(string localPath, string remoteFileName, bool succeeded, Exception exception)
        {
            LocalPath = localPath;
            RemoteFileName = remoteFileName;
            Succeeded = succeeded;
            Exception = exception;
        }

        public string LocalPath { get; private set; }
        public string RemoteFileName { get; private set; }
        public bool Succeeded { get; private set; }
        public Exception Exception { get; private set; }
    }
}
