// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraBars;

namespace Quest.Toad.Doe.Base
{
    public partial class DoePageControl
    {
        /// <summary>The toolbar items the page shows above its content.</summary>
        public BarItem[] BarItems { get; set; } = new BarItem[0];
    }
}
