/*
 * Dialog form that builds the create script for a text index from the values entered on its single
 * general page control. GetScript first runs CheckForErrors; if any error was recorded it returns
 * only an error notice, otherwise it passes the control's index, table, column, dbspace,
 * configuration object and refresh settings to SASqlBuilder and returns the generated text as one
 * notification. Initialize hands the form's Trl to the control after the base setup.
 */
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.SA.TextIndex
{
    public partial class TextIndexAddForm : SybaseBaseDoeForm
    {
        public TextIndexAddForm()
        {
            DatabaseType = Toad.Util.Global.GetString("Text Index");
            InitializeComponent();
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Runs after base.Initialize, so the control gets the Trl value the base setup leaves
            // on the form.
            textIndexAddControl.Trl = Trl;
        }

        private void CheckForErrors(ScriptInfo script)
        {
            var indexName = textIndexAddControl.IndexName;
            var indexColumnNames = textIndexAddControl.IndexColumnNames;

            // Only an exactly empty string counts as missing here; errors are collected rather
            // than thrown, so all three checks run and every problem is listed together.
            if (string.Empty.Equals(indexName))
            {
                var error = new ScriptError(Toad.Util.Global.GetString("Missing index name"), Toad.Util.Global.GetString("You need to enter a index name"), doePageControl_general, textIndexAddControl);
                script.Errors.Add(error);
            }

            // IndexColumnNames is read through Length, so it must not be null.
            if (indexColumnNames.Length == 0)
            {
                var error = new ScriptError(Toad.Util.Global.GetString("Selecting table columns for adding index"), Toad.Util.Global.GetString("Selecting table columns for adding index"), doePageControl_general, textIndexAddControl);
                script.Errors.Add(error);
            }

            var configurationObjectName = textIndexAddControl.ConfigurationObjectName;
            if (string.IsNullOrEmpty(configurationObjectName))
            {
                var error = new ScriptError(Toad.Util.Global.GetString("Selecting configuration object for adding index"), Toad.Util.Global.GetString("Selecting " +
                    " configuration object for adding index"), doePageControl_general, textIndexAddControl);
                script.Errors.Add(error);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// This method will extract data from the form into
        /// a token free script along with and syntax
        /// errors encountered while extracting the data.
        /// </summary>
        /// <returns>A ScriptInfo object.</returns>
        public override ScriptInfo GetScript()
        {
            /* Create return objects
             */
            var script = new ScriptInfo();
            CheckForErrors(script);

            var info = new NotificationInfo(ObjectActivity.DataDefinition, Trl);

            // When any check failed, no SQL is built and the notification holds only two comment
            // lines pointing the user to the error list.
            if (script.Errors.Count > 0)
            {
                info.Append(Toad.Util.Global.GetString("-- Errors encountered generating script"));
                info.Append("\n");
                info.Append(Toad.Util.Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(info);
                return script;
            }

            // Batch is set to true at construction, before the create call adds any text.
            var sqlbuilder = new SASqlBuilder(Connection) { Batch = true };

            var tablename = textIndexAddControl.IndexName;
            var tableOwner = textIndexAddControl.IndexTableName;
            var schema = textIndexAddControl.IndexTableOwner;
            var dbspaceName = textIndexAddControl.IndexDBSpaceName;
            var indColumns = textIndexAddControl.IndexColumnNames;
            var configurationObjectName = textIndexAddControl.ConfigurationObjectName;
            var configurationObjectOwner = textIndexAddControl.ConfigurationObjectOwner;
            var refreshType = textIndexAddControl.RefreshType;
            var intervalType = textIndexAddControl.RefreshIntervalType;
            var interval = textIndexAddControl.RefreshInterval;


            // generate create index script
            sqlbuilder.CreateIQOrSATextIndex(tablename, tableOwner, schema, indColumns, dbspaceName, configurationObjectName, configurationObjectOwner, refreshType, interval, intervalType);

            // The builder's whole text becomes the notification body, and this one notification is
            // all the script holds.
            info.Append(sqlbuilder.ToString());

            /* Return the entire script.
             */
            script.NotificationInfo.Add(info);
            return script;
        }
    }
}
