// Stand-in for DevExpress (not served): only the members the parts call.
using System.Collections.Generic;

namespace DevExpress.XtraLayout
{
    public partial class LayoutControl
    {
        public bool AllowCustomization { get; set; } = true;
        public List<BaseLayoutItem> HiddenItems { get; } = new List<BaseLayoutItem>();
        public OptionsView OptionsView { get; } = new OptionsView();

        /// <summary>Hides an item (its control) and keeps it among the hidden items.</summary>
        public void HideItem(BaseLayoutItem item)
        {
            if (item == null) return;
            var layoutItem = item as LayoutControlItem;
            if (layoutItem != null && layoutItem.Control != null) layoutItem.Control.Visible = false;
            if (!HiddenItems.Contains(item)) HiddenItems.Add(item);
        }

        /// <summary>The layout designer is not available here; the layout stays as it is.</summary>
        public void ShowCustomizationForm() { }
    }
}
