// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Notification;

namespace Quest.Toad.WebBrowser
{
    /// <summary>
    /// The application's web page window. This build has no embedded browser; opening a page
    /// reports its address in the output window.
    /// </summary>
    public static partial class BrowserForm
    {
        public static void Open(string url)
        {
            NotificationManager.SendOutput(null, new OutputEventArgs.OutputCategory("Browser"), "Open " + url);
        }
    }
}
