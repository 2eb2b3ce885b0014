namespace Quest.Toad.DB2.DashboardWidgets.MembersWidget
{
    /// <summary>Legend of the summary widget's colours.</summary>
    public class MembersSumaryLegend : System.Windows.Controls.UserControl
    {
    }
}
