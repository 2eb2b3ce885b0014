// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseBrowser
{
    /// <summary>Options of the database browser.</summary>
    public partial class BrowserSettings
    {
        private static readonly BrowserSettings _instance = new BrowserSettings();
        public static BrowserSettings Instance { get { return _instance; } }
        public bool ExtraColumnsVisibilityCheck(ITrlExtraColumnsAvailable trl, string name) { return true; }
    }
}
