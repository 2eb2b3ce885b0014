/*
 * Holds the invalid objects widget's settings, adding nothing to the base class except setting its
 * own type as ExtraType and reporting the same Name as the widget.
 */
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Dashboard;
using Quest.Toad.Objects.Ddl;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Admin;//Scripter Namespaces
using Quest.Toad.Objects.Scripter;
using Q = DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.DashboardWidgets.InvalidObjectsWidget
{
    public class InvalidObjectsWidgetSettings : WidgetSettingsBase
    {
        public InvalidObjectsWidgetSettings() 
        {
            ExtraType = typeof(InvalidObjectsWidgetSettings);
        }

        public override string Name
        {
            get { return "InvalidObjectsWidget"; }
        }
    }
}
