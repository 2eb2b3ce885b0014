// Stand-in for the desktop program's shared components (Quest.Toad.Controls, not here): the image list all
// object trees share.
using System.Windows.Forms;

namespace Quest.Toad.Controls
{
    public partial class GlobalComponent
    {
        private static readonly GlobalComponent s_instance = new GlobalComponent();

        public static GlobalComponent Instance { get { return s_instance; } }

        /// <summary>The application's one shared image list (Global.ImageList: the host's image numbers, blank images here).</summary>
        public ImageList ImageList { get { return Quest.Toad.Util.Global.ImageList; } }
    }
}
