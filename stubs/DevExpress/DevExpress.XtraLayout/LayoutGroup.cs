// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Collections.Generic;

namespace DevExpress.XtraLayout
{
    /// <summary>An item holding other items, shown in order top to bottom.</summary>
    public abstract partial class LayoutGroup : BaseLayoutItem
    {
        private readonly LayoutItemCollection items;

        protected LayoutGroup()
        {
            items = new LayoutItemCollection(this);
        }

        public LayoutItemCollection Items => items;

        public bool GroupBordersVisible { get; set; } = true;

        public DevExpress.Utils.DefaultBoolean EnableIndentsWithoutBorders { get; set; }

        public LayoutControl Owner { get; internal set; }

        public LayoutControlItem AddItem(string text, System.Windows.Forms.Control control)
        {
            LayoutControlItem item = new LayoutControlItem { Text = text, Control = control };
            items.Add(item);
            return item;
        }
    }

    public partial class LayoutItemCollection : List<BaseLayoutItem>
    {
        private readonly LayoutGroup owner;

        internal LayoutItemCollection(LayoutGroup owner)
        {
            this.owner = owner;
        }

        public new void Add(BaseLayoutItem item)
        {
            item.Parent = owner;
            LayoutGroup group = item as LayoutGroup;
            if (group != null)
                group.Owner = owner.Owner;
            base.Add(item);
        }

        public void AddRange(BaseLayoutItem[] newItems)
        {
            foreach (BaseLayoutItem item in newItems)
                Add(item);
        }
    }
}
