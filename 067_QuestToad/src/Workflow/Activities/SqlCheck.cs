/*
 * Detects heterogeneous SQL, meaning SQL that contains an ODBC driver macro, in a database
 * activity's script. Outside the Pro edition it steers such an activity onto an Access connection.
 * The SQL comes from the script file, a legacy or current pivot grid file, or an embedded dataset,
 * depending on the activity type. As a side effect it may replace the activity's connection
 * description. It returns an error message, which is empty when the check passes.
 */
using System.ComponentModel.Design;
using System.Data;
using System.IO;

using Quest.Toad.Automation;
using Quest.Toad.Db;
using Quest.Toad.Map;
using Quest.Toad.Util;
using Quest.Toad.Workflow.Activities.Database;
using Quest.Toad.Workflow.UI;
using Quest.Toad.ConnectionManager;
using Quest.Toad.RefreshPivot;

namespace Quest.Toad.Workflow.Activities
{
    /// <summary>
    /// SqlCheck
    /// </summary>
	public partial class SqlCheck
	{
        public static string HeterogeneousQuerySetUpOK(string filename, 
            string xml,
            IDatabaseActivity activity)
        {
            string errorMsg = string.Empty;

            // The Pro edition skips the check entirely and returns an empty message.
            if (MapValidation.IsAnalystProEdition)
                return errorMsg;

            try
            {
                bool sqlIsHetrogeneousSql = false;
                // With no file name the SQL is never read, so the check passes.
                if (string.IsNullOrEmpty(filename) == false)
                {
                    string sql = string.Empty;
                    var pivotactivity = activity as RefreshPivotReportActivity;
                    if (pivotactivity == null)
                    {
                        // Non-pivot activities read SQL through BindVariableCheck from the file
                        // name and its XML.
                        sql = BindVariableCheck.GetSql(filename, xml);
                    }
                    else if (string.IsNullOrEmpty(pivotactivity.PivotGridFileXml))
                    {
                        // For a pivot activity with no embedded XML: Legacy true reads through
                        // BindVariableCheck, Legacy false opens the pivot grid file only if it
                        // exists, and null Legacy leaves sql empty.
                        if (pivotactivity.Legacy.HasValue && pivotactivity.Legacy.Value)
                        {
                            sql = BindVariableCheck.GetSql(pivotactivity.PivotGridFile, pivotactivity.PivotGridFileXml);
                        }
                        else if (pivotactivity.Legacy.HasValue && pivotactivity.Legacy.Value == false)
                        {
                            if (string.IsNullOrEmpty(pivotactivity.PivotGridFile) == false && File.Exists(pivotactivity.PivotGridFile))
                            {
                                System.Collections.Generic.List<Toad.Db.CommandResult> exceptions;
                                string PPostState;
                                Toad.Editor.ToadEditorFormat.OpenFile(null, null, pivotactivity.PivotGridFile, out exceptions, out sql, out PPostState, null);

                            }
                        }
                    }
                    else
                    {
                        // The embedded XML is loaded as a DataSet, and the SQL is taken from the
                        // first table's "SQL" extended property.
                        var embedDataToLoad = SqlCheck.LoadDataSetEmbed(pivotactivity.PivotGridFileXml);
                        var dtToLoad = embedDataToLoad.Tables[0];
                        sql = (string)dtToLoad.ExtendedProperties["SQL"];
                    }

                    // The ODBC driver macro text marks heterogeneous SQL. For example, SQL
                    // containing {{Odbc("DRIVER={...}...)}} matches.
                    if (string.IsNullOrEmpty(sql) == false && sql.Contains("{{Odbc(\"DRIVER={") == true)
                        sqlIsHetrogeneousSql = true;
                }

                // Acts only when the activity has a connection whose node path does not already
                // start with "Access".
                if (sqlIsHetrogeneousSql == true && activity.Connection != null && activity.Connection.ConnectionDescription != null && activity.Connection.ConnectionDescription.NodePath.StartsWith("Access") == false)
                {
                    var ac = Provider.Instance("Access");
                    // Tries to connect to the bundled Access database. On success, the activity's
                    // connection description is replaced with it.
                    var conMed = ac.ConnectToBundledDatabase(true);
                    if (conMed != null)
                    {
                        activity.Connection.ConnectionDescription = new Database.ConnectionDescription(@"Access\Toad Sample Database", "Toad Sample Database", Provider.ConnectionTrl(conMed));
                    }
                    // Checked again after the attempt, so the error is set only when the switch
                    // did not happen.
                    if (activity.Connection.ConnectionDescription.NodePath.StartsWith("Access") == false)
                    {
                        errorMsg = Global.GetString("The Sql here appears to be heterogenious. Please select the Toad Sample Database connection or any other Access connection.");
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure along the way is returned as the message instead of being thrown.
                errorMsg = ex.Message;
            }
            return errorMsg;
        }
	}
}
