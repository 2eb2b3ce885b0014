// Stand-in for ActiproSoftware UIStudio/SyntaxEditor (not served): only the members the parts call - the docking of a form's tool windows.
using System.ComponentModel;

namespace ActiproSoftware.UIStudio.Dock
{
    public class DockManager : Component
    {
        public DockManager() { }

        public DockManager(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>Whether an auto-hidden tool window opens when the mouse rests on its tab.</summary>
        public bool AutoHideShowOnMouseHover { get; set; }
    }
}
