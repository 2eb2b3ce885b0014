// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.ObjectModel;
namespace DevExpress.XtraNavBar
{
    /// <summary>The groups of a bar; each group's container is stacked in the bar control.</summary>
    public class NavBarGroupCollection : Collection<NavBarGroup>
    {
        private readonly NavBarControl _owner;
        internal NavBarGroupCollection(NavBarControl owner) { _owner = owner; }

        public NavBarGroup Add()
        {
            var group = new NavBarGroup();
            Add(group);
            return group;
        }

        protected override void InsertItem(int index, NavBarGroup item)
        {
            base.InsertItem(index, item);
            _owner.Attach(item);
        }

        protected override void RemoveItem(int index)
        {
            _owner.Detach(this[index]);
            base.RemoveItem(index);
        }
    }
}
