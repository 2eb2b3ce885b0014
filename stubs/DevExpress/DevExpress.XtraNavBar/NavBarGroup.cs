// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraNavBar
{
    /// <summary>One expandable group of the bar: a caption and the container with its control.</summary>
    public class NavBarGroup
    {
        private NavBarGroupControlContainer _controlContainer;
        public string Name { get; set; }
        public string Caption { get; set; }
        public bool Expanded { get; set; } = true;
        public NavBarGroupStyle GroupStyle { get; set; }
        public object Tag { get; set; }
        public NavBarGroupControlContainer ControlContainer
        {
            get { return _controlContainer; }
            set { _controlContainer = value; if (value != null) value.OwnerGroup = this; }
        }
    }
}
