// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Threading.Tasks;
using EnterpriseDT.Net.Ftp;

namespace Quest.Toad.FTP
{
    /// <summary>The desktop's FTP session (an edtFTPnet connection) used by the file and folder browsers.</summary>
    public class ToadFTPConnection : SecureFTPConnection
    {
        /// <summary>Closes the session without waiting; the callback gets the finished close.</summary>
        public IAsyncResult BeginClose(AsyncCallback callback, object state)
        {
            Task task = Task.Factory.StartNew(s => { try { Close(); } catch (Exception) { } }, state);
            if (callback != null)
                task.ContinueWith(t => callback(t));
            return task;
        }
    }
}
