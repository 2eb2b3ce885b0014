namespace Quest.Toad.DB2.DashboardWidgets.InvalidObjectsWidget
{
    /// <summary>View of the invalid objects widget; shows its view model.</summary>
    public class InvalidObjectsControl : System.Windows.Controls.ContentControl
    {
    }
}
