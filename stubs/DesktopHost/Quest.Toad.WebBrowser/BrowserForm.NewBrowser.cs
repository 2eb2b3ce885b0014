// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.WebBrowser
{
    public static partial class BrowserForm
    {
        /// <summary>Opens the page in a new browser window.</summary>
        public static void OpenNewBrowser(string url) { Open(url); }
    }
}
