using Quest.Toad.WebBrowser;

namespace Quest.Toad.SqlServer.Azure
{
    /// <summary>The Azure portal, where an Azure SQL server's firewall and logins are managed.</summary>
    public static class SqlAzurePortal
    {
        public const string PortalUrl = "https://portal.azure.com/";

        /// <summary>Opens the portal in a browser window (when the user asks for it).</summary>
        public static void LaunchWebSite()
        {
            BrowserForm.OpenNewBrowser(PortalUrl);
        }
    }
}
