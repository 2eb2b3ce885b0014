/*
 * Repairs the health check records whose IDs are given. It first rejects a null or empty list and
 * runs the shared BaseValidate checks. DoProcess then passes the ID array unchanged to the health
 * check DAL.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.HealthCheck
{
    public class HealthCheckRepairAction : BaseHealthCheckAction<object>
    {
        private string[] repairIDList;

        #region init action
        [InjectionConstructor]
        public HealthCheckRepairAction(IHealthCheckDAL healthCheckDal) : base(healthCheckDal)
        {
        }

        public void InitActionParameters(string[] repairIDList)
        {
            this.repairIDList = repairIDList;
        }
        #endregion

        protected override bool Validate()
        {
            // The list check runs before BaseValidate, so an empty request fails with 400 Bad
            // Request regardless of the base checks.
            if (this.repairIDList == null || this.repairIDList.Length == 0)
            {
                throw new RALLEREXException("Reapir id list can't be null.", HttpStatusCode.BadRequest);
            }

            BaseValidate();

            return true;
        }

        protected override void DoProcess()
        {
            this.HealthCheckDal.HealthCheckRepair(this.repairIDList);
        }
    }
}
