/*
 * Declares the callback a dashboard-creation wizard invokes with chosen visualisations, linking,
 * style, layout and page options, returning a bool.
 */
using System.Collections.Generic;

namespace Quest.Analytics.Model
{
    public delegate bool EV_CreateDashboardWizard(List<string> selectedVisulation, string buttonAction, string isViewLinked, bool isApplyOriginalChartStyle, string selectedFixedLayout, bool isLandscape, string pageSize);
}
