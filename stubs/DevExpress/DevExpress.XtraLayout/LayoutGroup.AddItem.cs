// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraLayout
{
    public abstract partial class LayoutGroup
    {
        /// <summary>Adds an empty item (its control and text set afterwards).</summary>
        public LayoutControlItem AddItem()
        {
            LayoutControlItem item = new LayoutControlItem();
            Items.Add(item);
            return item;
        }

        /// <summary>Adds an item made elsewhere.</summary>
        public BaseLayoutItem AddItem(BaseLayoutItem item)
        {
            Items.Add(item);
            return item;
        }
    }
}
