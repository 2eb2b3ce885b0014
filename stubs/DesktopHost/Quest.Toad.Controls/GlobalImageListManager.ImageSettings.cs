// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using Quest.Toad.Drawing;

namespace Quest.Toad.Controls
{
    public partial class GlobalImageListManager
    {
        public bool AllowBrandedIcons { get; set; }
        public bool CheckDpi { get; set; }
        public Size IconTargetSize { get; set; }
        public string ImageKey { get; set; }
        public List<ImageSize> ImageSizes { get; } = new List<ImageSize>();
        public object Images { get; set; }
        public Icon MultiIcon { get; set; }

        /// <summary>Gives a component (e.g. a tooltip controller) the shared images.</summary>
        public void SetInstanceImages(object component, object images) { }
    }
}
