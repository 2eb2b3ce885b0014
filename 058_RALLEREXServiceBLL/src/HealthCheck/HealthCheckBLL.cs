/*
 * Exposes health check operations as a thin facade over action classes. Each method resolves its
 * action from UnityIocHelper.DALInstance, sets any parameters through InitActionParameters and
 * calls Process. Where the operation has a result, it returns Result. HealthCheckRoutine calls
 * HealthCheckStatusValidate before HealthCheckRun so that an overlapping run is skipped.
 * TransferObjectOwnerAction calls HealthCheckGetErrorList to look up the records it acts on.
 */
using System;
using RALLEREXService.Entity.HealthCheck;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.HealthCheck
{
    /// <summary>
    /// BLL of IHealthCheckBLL.
    /// </summary>
    public class HealthCheckBLL : IHealthCheckBLL
    {
        /// <summary>
        /// Health check get error list.
        /// </summary>
        /// <returns>Health check get status result.</returns>
        public HealthCheckResult HealthCheckGetErrorList()
        {
            HealthCheckGetErrorListAction action = UnityIocHelper.DALInstance.GetService<HealthCheckGetErrorListAction>();
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Health check run.
        /// </summary>
        public void HealthCheckRun()
        {
            HealthCheckRunAction action = UnityIocHelper.DALInstance.GetService<HealthCheckRunAction>();
            action.Process();
        }

        /// <summary>
        /// Repair record id in Health Check Repair Table.
        /// </summary>
        /// <param name="repairIDList">Repair id list.</param>
        public void HealthCheckRepair(string[] repairIDList)
        {
            // The IDs are record IDs from the error list; the action rejects a null or empty list
            // with 400 Bad Request.
            HealthCheckRepairAction action = UnityIocHelper.DALInstance.GetService<HealthCheckRepairAction>();
            action.InitActionParameters(repairIDList);
            action.Process();
        }

        /// <summary>
        /// Transfer Owner.
        /// </summary>
        /// <param name="ObjectIdList">Object id list.</param>
        /// <param name="Username">User name.</param>
        public void TransferObjectOwner(string[] ObjectIdList, string Username)
        {
            // Objects are matched by record ID in the current error list. If any cannot be
            // transferred, the action throws only after handling the rest.
            TransferObjectOwnerAction action = UnityIocHelper.DALInstance.GetService<TransferObjectOwnerAction>();
            action.InitActionParameters(ObjectIdList, Username);
            action.Process();
        }

        /// <summary>
        /// Checks if the Health Check is running.
        /// </summary>
        /// <returns> true if next health check can run, false if one is already in progress.</returns>
        public bool HealthCheckStatusValidate()
        {
            HealthCheckStatusValidateAction action = UnityIocHelper.DALInstance.GetService<HealthCheckStatusValidateAction>();
            action.Process();
            return action.Result;
        }
    }
}
