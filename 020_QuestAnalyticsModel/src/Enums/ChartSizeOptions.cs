/*
 * Chart sizing modes. Each Description attribute gives display text, and FitWorkArea, for example,
 * shows as Fit Workspace.
 */
using System.ComponentModel;

namespace Quest.Analytics.Model.Enums
{
    public enum ChartSizeOptions
    {
        [Description("None")]
        None,
        [Description("Best Fit")]
        BestFit,
        [Description("Fit Height")]
        FitHeight,
        [Description("Fit Width")]
        FitWidth,
        [Description("Fit Workspace")]
        FitWorkArea,
        [Description("Custom")]
        Custom
    }
}
