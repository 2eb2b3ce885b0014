// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraNavBar
{
    /// <summary>The panel holding a group's control.</summary>
    public class NavBarGroupControlContainer : System.Windows.Forms.Panel
    {
        public NavBarGroup OwnerGroup { get; internal set; }

        protected override ControlCollection CreateControlsInstance() { return new ClientControls(this); }

        /// <summary>The group's client area is as high as the control put in it (no GroupClientHeight is set), before docking fills it.</summary>
        private class ClientControls : ControlCollection
        {
            public ClientControls(NavBarGroupControlContainer owner) : base(owner) { }
            public override void Add(System.Windows.Forms.Control value) { Owner.Height = value.Height; base.Add(value); }
        }
    }
}
