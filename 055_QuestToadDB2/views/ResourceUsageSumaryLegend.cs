namespace Quest.Toad.DB2.DashboardWidgets.ResourceUsageWidget
{
    /// <summary>Legend of the summary widget's colours.</summary>
    public class ResourceUsageSumaryLegend : System.Windows.Controls.UserControl
    {
    }
}
