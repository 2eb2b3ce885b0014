// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Dashboard
{
    /// <summary>A widget shown on its own inside a summary widget, under the name of its connection.</summary>
    public interface IWidgetSingle
    {
        string SummaryName { get; set; }
        WidgetVM ViewModel { get; }
    }
}
