/*
 * Produces the script for adding a text configuration object. GetScript checks the name typed into
 * the embedded add control and, if it is missing, returns a ScriptInfo holding an error and
 * guidance lines instead of SQL. Otherwise it passes the control's name, owner, collation, term
 * breaker and term length limits to an SASqlBuilder and returns the builder's text as the
 * notification. Initialize hands the form's Trl to the control.
 */
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.Doe.SA;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.ConfigurationObject
{
    public partial class TextConfigurationObjectAddForm : SybaseBaseDoeForm
    {
        public TextConfigurationObjectAddForm()
        {
            DatabaseType = Global.GetString("Text Config. Object");
            InitializeComponent();
        }

        protected override void Initialize()
        {
            base.Initialize();

            // The designer leaves the control's Trl null, so the form's Trl is passed on here
            // after base initialization.
            textConfigurationObjectAddControl.Trl = Trl;
        }

        private void CheckForErrors(ScriptInfo script)
        {
            string configurationObjectName = textConfigurationObjectAddControl.ConfigurationObjectName;

            // Only an exactly empty name is flagged; a null name or one made of spaces passes this
            // check.
            if (string.Empty.Equals(configurationObjectName))
            {
                // The page and control go with the error so that it is tied to the field on the
                // General page.
                ScriptError error = new ScriptError(Global.GetString("Missing text configuration object name"),
                                                    Global.GetString("You need to enter a text configuration object name"),
                                                    doePageControl_general, textConfigurationObjectAddControl, null);
                script.Errors.Add(error);
            }
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo info = new ScriptInfo();
            CheckForErrors(info);

            NotificationInfo notifications = new NotificationInfo(ObjectActivity.Reloader, Trl);

            // With any error the builder is never created, so the notification holds only the two
            // guidance lines and no SQL.
            if (info.Errors.Count > 0)
            {
                notifications.Append(Global.GetString("-- Errors encountered generating script"));
                notifications.Append("\n");

                notifications.Append(Global.GetString("-- Select items in the error list to the left"));

                info.NotificationInfo.Add(notifications);

                return info;
            }

            // Instantiate the script builder and coordinate the generation of the script
            var builder = new SASqlBuilder(Connection) { Batch = true };

            string configurationObjectName = textConfigurationObjectAddControl.ConfigurationObjectName;
            string configurationObjectOwner = textConfigurationObjectAddControl.ConfigurationObjectOwner;
            string databaseCollation = textConfigurationObjectAddControl.DatabaseCollation;
            string termBreaker = textConfigurationObjectAddControl.TermBreaker;
            int minimumTermLength = textConfigurationObjectAddControl.MinimumTermLength;
            int maximumTermLength = textConfigurationObjectAddControl.MaximumTermLength;

            // Only the name is checked above; the owner, collation, term breaker and both term
            // lengths go to the builder as the control returns them.
            builder.CreateTextConfigurationObject(configurationObjectName, configurationObjectOwner, databaseCollation, termBreaker, minimumTermLength, maximumTermLength);

            // The generated script text joins the same notification object that is returned in the
            // ScriptInfo.
            notifications.Append(builder.ToString());

            info.NotificationInfo.Add(notifications);

            return info;
        }
    }
}
