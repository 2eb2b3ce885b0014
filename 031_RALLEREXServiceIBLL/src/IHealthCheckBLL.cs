using System;
using RALLEREXService.Entity.HealthCheck;

namespace RALLEREXService.IBLL
{
    /// <summary>
    /// Health check workflow: run the check, read the error list, then repair by id.
    /// </summary>
    public interface IHealthCheckBLL
    {
        HealthCheckResult HealthCheckGetErrorList();

        void HealthCheckRun();

        /// <summary>
        /// The ids passed in are those found in the HealthCheckGetErrorList result.
        /// </summary>
        void HealthCheckRepair(string[] repairIDList);

        /// <summary>
        /// Transfer object ownership to another user
        /// </summary>
        /// <param name="ObjectIdList">Array of objects to be transferred</param>
        /// <param name="Username">User to receive the ownership</param>
        void TransferObjectOwner(string[] ObjectIdList, string Username);

        /// <summary>
        /// Checks to see if the user has the right to modify the items that the health check tool found errors on
        /// </summary>
        /// <returns>Whether the user has the right</returns>
        bool HealthCheckStatusValidate();
    }
}
