// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.Controls
{
    /// <summary>Gives controls the application's shared image list.</summary>
    public partial class GlobalImageListManager : Component
    {
        public GlobalImageListManager() { }
        public GlobalImageListManager(IContainer container) { container.Add(this); }
        public static ImageList ImageList { get { return Quest.Toad.Util.Global.ImageList; } }
        public void SetGlobalImages(object control, object images) { }
        /// <summary>Gives a control the named images of the shared image list (the images are not loaded here).</summary>
        public void SetGlobalImageList(object control, System.Collections.Specialized.StringCollection names) { }
    }
}
