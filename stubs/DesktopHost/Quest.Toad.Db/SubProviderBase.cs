// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>A named database kind served by a provider.</summary>
    public partial class SubProviderBase : IProvider
    {
        public SubProviderBase(Provider provider, string type)
        {
            BaseProvider = provider;
            Type = type;
            DisplayName = type;
            ConnectionCategory = provider != null ? provider.ConnectionCategory : Provider.DatabaseConnectionCategory;
        }

        public Provider BaseProvider { get; private set; }
        public string Type { get; private set; }
        public string DisplayName { get; set; }
        public int ImageIndex { get; set; }
        public int ImageOverlayIndex { get; set; }
        public string ConnectionCategory { get; set; }
        public override string ToString() { return DisplayName; }
    }
}
