// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.ComponentModel;

namespace Quest.Toad.Doe.Base
{
    /// <summary>Designer code brackets a page's set-up with BeginInit/EndInit; nothing is deferred here.</summary>
    public partial class DoePageControl : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
