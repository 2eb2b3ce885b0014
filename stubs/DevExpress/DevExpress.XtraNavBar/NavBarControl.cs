// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;
namespace DevExpress.XtraNavBar
{
    /// <summary>A scrolling panel stacking the groups' containers top to bottom.</summary>
    public class NavBarControl : Panel
    {
        public NavBarControl()
        {
            AutoScroll = true;
            Groups = new NavBarGroupCollection(this);
        }

        public NavBarGroupCollection Groups { get; private set; }

        internal void Attach(NavBarGroup group)
        {
            if (group.ControlContainer == null)
                group.ControlContainer = new NavBarGroupControlContainer();
            group.ControlContainer.Dock = DockStyle.Top;
            Controls.Add(group.ControlContainer);
            group.ControlContainer.BringToFront();
        }

        internal void Detach(NavBarGroup group)
        {
            if (group.ControlContainer != null)
                Controls.Remove(group.ControlContainer);
        }
    }
}
