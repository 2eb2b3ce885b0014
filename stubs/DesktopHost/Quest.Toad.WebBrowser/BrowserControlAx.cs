// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.WebBrowser
{
    /// <summary>An embedded web browser (help pages).</summary>
    public partial class BrowserControlAx : System.Windows.Forms.WebBrowser
    {
        /// <summary>The address shown (null shows a blank page).</summary>
        public string LocationURL
        {
            get { return Url == null ? null : Url.ToString(); }
            set { if (string.IsNullOrEmpty(value)) Navigate("about:blank"); else Navigate(value); }
        }
    }
}
