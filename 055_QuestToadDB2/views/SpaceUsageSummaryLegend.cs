using System.Windows.Controls;

namespace Quest.Toad.DB2.DashboardWidgets.SpaceUsageWidget
{
    /// <summary>Legend of the space usage summary: the names of the four pie slices, in the pie's order.</summary>
    public class SpaceUsageSummaryLegend : UserControl
    {
        public SpaceUsageSummaryLegend()
        {
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (string slice in new[] { "Free", "Used", "Reserved", "SMS Free" })
            {
                panel.Children.Add(new TextBlock { Text = slice, Margin = new System.Windows.Thickness(4, 0, 4, 0) });
            }
            Content = panel;
        }
    }
}
