/*
 * Registers a dashboard widget for LUW databases that shows invalid objects. The constructor sets
 * the settings type and the database type, and the factory overrides hand out the WPF control, the
 * view model and the settings object. AssignConnectionToVM wires the current connection into the
 * view model. It has to run once a connection is set, because it builds the trl path from that
 * connection and the decoded database name and gives the resulting InvalidObjectsListTrl to the
 * view model.
 */
using System.Linq;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.DashboardWPF;
using Quest.Toad.Dashboard;
using Quest.Toad.Objects.Ddl;
using Quest.Toad.DB2.DashboardWidgets.ViewModels;
using Quest.Toad.Util;
using C = Quest.Toad.DB2.Trl.LUWDatabase;

namespace Quest.Toad.DB2.DashboardWidgets.InvalidObjectsWidget
{
    public class InvalidObjectsWidget : DB2DashboardWidgetBase
    {
        public InvalidObjectsWidget()
        {
            // Ties the stored settings to this widget's settings class, which
            // InvalidObjectsWidgetSettings also sets in its own constructor.
            Settings.ExtraType = typeof(InvalidObjectsWidgetSettings);
            this.DBType = DatabaseType.LUW;
        }

        public override System.Windows.FrameworkElement GetWidgetControl()
        {
            InvalidObjectsControl ctl = new InvalidObjectsControl();
            return ctl;
        }

        public override WidgetVM CreateViewModel()
        {
            return new InvalidObjectsWidgetVM();
        }

        public override Quest.Toad.Dashboard.WidgetSettingsBase CreateSettings()
        {
            return new InvalidObjectsWidgetSettings();
        }

        public override void AssignConnectionToVM()
        {
            // The connection is copied to the view model even when it is null. Only the trl
            // assignment below is skipped, so the view model keeps whatever trl it had before.
            ViewModel.Connection = this.m_connection;
            InvalidObjectsWidgetVM vm = (InvalidObjectsWidgetVM)this.ViewModel;
            if (this.m_connection != null)
            {
                string dbname = DecodeDbName();
                string dpqSchema = "LUWDATABASE";
                // No separator is inserted between TypeTrlPath and the schema segment, so the path
                // is well formed only if TypeTrlPath already ends with one. The rest of the path
                // is schema/dbname/INFO/INVALIDOBJECTS.
                string dbpath = this.m_connection.TypeTrlPath + dpqSchema + @"/" + dbname + @"/INFO/INVALIDOBJECTS";
                C.InvalidObjectsListTrl trl = new C.InvalidObjectsListTrl(dbpath, this.m_connection);
                vm.Trl = trl;
            }
        }

        public override string Name
        {
            // Returns the same string as InvalidObjectsWidgetSettings.Name.
            get { return "InvalidObjectsWidget"; }
        }

        public override string DashboardTitle
        {
            get
            {
                return Global.GetString("Invalid Objects");
            }
        }
        public override string Description
        {
            get
            {
                return Global.GetString("Displays numbers of invalid objects for all schemas in total and for each schema individually. You can easily modify these objects from the list.");
            }
        }

        public override Db.DatabaseVersion MinimalSupportedVersion
        {
            get { return Constants.Versions.V97; }
        }

        public void OpenSettingsForm()
        {
        }
    }
}
