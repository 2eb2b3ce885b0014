/*
 * Declares health check calls: running the check, reading its status and errors, and repairing by
 * ID. DataAccess keeps two separate instances of this interface, one with UseSpecialUser on and
 * one with it off.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.HealthCheck;

namespace RALLEREXService.IDAL
{
    public interface IHealthCheckDAL : IConnectionInfo
    {
        HealthCheckResult HealthCheckGetStatus();

        List<HealthCheckError> HealthCheckGetErrors();

        void HealthCheckRun();

        /// <summary>
        /// The status comes back through the out parameter beside the bool.
        /// </summary>
        bool HealthCheckStatusValidate(out string status);

        /// <summary>
        /// Takes an array, so several repair IDs can go in one call.
        /// </summary>
        void HealthCheckRepair(string[] repairIDList);

        void HealthCheckRepairTransferObjectsOwner(string id, string username);

        void SendNotification(ArtifactEntity artifact, string username, string fullname);

        bool ObjectExists(HealthCheckError errorObject);

        bool AutomationScriptExists(string targetUserName, HealthCheckError errorObject);
    }
}
