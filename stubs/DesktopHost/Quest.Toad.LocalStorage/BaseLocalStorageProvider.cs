// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Threading;
namespace Quest.Toad.LocalStorage
{
    public class BaseLocalStorageProvider
    {
        /// <summary>A table being saved to Local Storage in the background.</summary>
        public class LocalStorageBackgroundLoader : IAsyncResult
        {
            private readonly IAsyncResult _inner;

            public LocalStorageBackgroundLoader(string tableName, IAsyncResult inner)
            {
                TableName = tableName;
                _inner = inner;
            }

            public string TableName { get; private set; }
            public bool HasException { get { var task = _inner as System.Threading.Tasks.Task; return task != null && task.IsFaulted; } }
            public bool IsCompleted { get { return _inner.IsCompleted; } }
            public WaitHandle AsyncWaitHandle { get { return _inner.AsyncWaitHandle; } }
            public object AsyncState { get { return _inner.AsyncState; } }
            public bool CompletedSynchronously { get { return _inner.CompletedSynchronously; } }
        }
    }
}
