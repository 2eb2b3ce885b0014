/*
 * Page layout kinds, starting at 1, so the default 0 names no layout. Each attribute gives a fixed
 * id string and a display name.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum Layout
    {
        [LayoutInfo(LayoutId = "16A6C705-FE4D-4FFA-A9D5-8F872EE69472", Name = "Fluid")]
        Fluid = 1,
        [LayoutInfo(LayoutId = "F22D3D6C-7850-4DDA-9175-83A3AE9EFF17", Name = "Fixed")]
        Fixed = 2,
        [LayoutInfo(LayoutId = "40C4EE55-455E-43B3-B35F-59206B2E3BCC", Name = "Custom")]
        Custom = 3
    }
}
