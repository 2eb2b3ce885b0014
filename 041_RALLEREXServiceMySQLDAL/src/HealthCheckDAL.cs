/*
 * Reads and drives the hub health check through database views and stored procedures.
 * HealthCheckRun starts a run. HealthCheckGetStatus and HealthCheckStatusValidate read the overall
 * state back from the status view, and HealthCheckGetErrors reads the flagged records from the
 * error view. Selected record IDs are then passed to the repair procedure. The ownership-transfer,
 * notification and existence-check methods each work on a single error record or artifact. Every
 * method builds its SQL or parameter dictionary and hands it to DBHelper, and no state is kept
 * between calls.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.HealthCheck;
using RALLEREXService.IDAL;
using RALLEREXService.DBConnector;
using RALLEREXService.Common;

namespace RALLEREXService.MySQLDAL
{
    public class HealthCheckDAL : BaseDAL, IHealthCheckDAL
    {
        public HealthCheckResult HealthCheckGetStatus()
        {
            // The column aliases match the HealthCheckResult property names, so QueryOne can map
            // the single status row onto the entity.
            string sql = "SELECT status as Status, run_at as RunAt, error_desc as ErrorDesc FROM hub_get_hub_health_check_status";
            return DBHelper.QueryOne<HealthCheckResult>(sql);
        }

        public List<HealthCheckError> HealthCheckGetErrors()
        {
            // The aliases map each error row onto HealthCheckError, and these rows carry the
            // RecordID values that HealthCheckRepair later takes.
            string sql = "SELECT record_id as RecordID, scenario_id as ScenarioID, database_name as DatabaseName, object_name as ObjectName, object_type as ObjectType, publisher as Publisher FROM hub_get_hub_health_check_error";

            return DBHelper.Query<HealthCheckError>(sql);
        }

        public void HealthCheckRun()
        {
            DBHelper.CallStoredProcedure("hub_health_check_run", null);
        }

        public void HealthCheckRepair(string[] repairIDList)
        {
            // Returning early on null or empty input skips the procedure call and keeps the
            // trailing-comma trim below from running on an empty builder.
            if (repairIDList == null || repairIDList.Length == 0)
                return;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            StringBuilder ids = new StringBuilder();
            // Every ID is followed by a comma and the last comma is then removed, so IDs 7 and 9
            // become the single string "7,9" sent as record_ids.
            foreach (string id in repairIDList)
            {
                ids.Append(id).Append(",");
            }
            // Remove last comma
            ids.Length--;

            parameters.Add("record_ids", ids.ToString()); 
            DBHelper.CallStoredProcedure("hub_health_check_repair", parameters);
        }

        public bool HealthCheckStatusValidate(out string status)
        {
            status = "never_run";
            string sql = "SELECT status FROM hub_get_hub_health_check_status";
            // The scalar read replaces the initial value, so the out status is whatever the status
            // view returns.
            status = DBHelper.ExecuteScalar<string>(sql);
            // Only the exact strings running and repairing count as busy and give false; any other
            // value, including null, gives true.
            if (status == "running" || status == "repairing")
                return false;

            return true;
        }

        public void HealthCheckRepairTransferObjectsOwner(string id, string username)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("record_id", id);
            parameters.Add("username", username);
            DBHelper.CallStoredProcedure("hub_health_check_repair_transfer_objects_owner", parameters);
        }

        public void SendNotification(ArtifactEntity artifact, string username, string fullname)
        {
            // With no artifact there is nothing to describe, so no notification is created.
            if (artifact == null)
                return;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("database_name", artifact.Database);
            parameters.Add("object_name", artifact.Key);
            parameters.Add("owner_name", username);
            parameters.Add("owner_full_name", fullname);
            DBHelper.CallStoredProcedure("hub_notification_create_for_transferred_owner", parameters);
        }

        public bool ObjectExists(HealthCheckError errorObject)
        {
            // A null error record counts as not existing, and no query is run.
            if (errorObject == null)
                return false;

            // EXISTS yields 1 or 0, read here as a bool; the object must match on both database
            // name and object name.
            string sql = @"SELECT EXISTS (SELECT * FROM hub_objects WHERE hub_objects.database_name = @database_name AND hub_objects.object_name = @object_name)";
            var param = new
            {
                database_name = errorObject.DatabaseName,
                object_name = errorObject.ObjectName
            };

            return DBHelper.ExecuteScalar<bool>(sql, param);
        }

        public bool AutomationScriptExists(string targetUserName, HealthCheckError errorObject)
        {
            if (errorObject == null)
                return false;

            // The error record's ObjectName is compared with script_id, and only scripts whose
            // owner is targetUserName count.
            string sql = @"SELECT EXISTS (SELECT * FROM _toad_automation.toad_auto_scripts s WHERE s.owner = @owner AND s.script_id = @script_id)";
            var param = new
            {
                owner = targetUserName,
                script_id = errorObject.ObjectName
            };
            return DBHelper.ExecuteScalar<bool>(sql, param);
        }
    }
}
