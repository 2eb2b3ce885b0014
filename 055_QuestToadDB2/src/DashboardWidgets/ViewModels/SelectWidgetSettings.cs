using Quest.Toad.Dashboard;

namespace Quest.Toad.DB2.DashboardWidgets.ViewModels
{
    /// <summary>The query widget's settings: the chosen template and the SQL it runs.</summary>
    public class FullSelectWidgetSettings : WidgetSettingsBase
    {
        public FullSelectWidgetSettings()
        {
            ExtraType = typeof(FullSelectWidgetSettings);
        }

        public string TemplateName { get; set; }

        public string SqlQuery { get; set; }
    }

    /// <summary>The chart query widget's settings: the chosen template and the SQL it runs.</summary>
    public class SimpleSelectWidgetSettings : WidgetSettingsBase
    {
        public SimpleSelectWidgetSettings()
        {
            ExtraType = typeof(SimpleSelectWidgetSettings);
        }

        public string TemplateName { get; set; }

        public string SqlQuery { get; set; }
    }
}
