namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    /// <summary>View model of the invalid objects widget: the list node (Trl) of the database's invalid objects.</summary>
    public class InvalidObjectsWidgetVM : TrlWidgetVM
    {
    }
}
