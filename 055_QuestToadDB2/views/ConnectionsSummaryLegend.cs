namespace Quest.Toad.DB2.DashboardWidgets.ConnectionsWidget
{
    /// <summary>Legend of the summary widget's colours.</summary>
    public class ConnectionsSummaryLegend : System.Windows.Controls.UserControl
    {
    }
}
