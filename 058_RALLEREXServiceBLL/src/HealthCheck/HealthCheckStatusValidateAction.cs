/*
 * Reports the health-check status as a bool instead of throwing. It calls the same DAL check that
 * BaseValidate uses, keeps the boolean as Result and discards the status message.
 */
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.HealthCheck
{
    /// <summary>
    /// Validate health check status
    /// </summary>
    public class HealthCheckStatusValidateAction : BaseHealthCheckAction<bool>
    {
        [InjectionConstructor]
        public HealthCheckStatusValidateAction(IHealthCheckDAL healthCheckDal)
        : base(healthCheckDal)
        {}

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            var msg = string.Empty;
            var validateResult = HealthCheckDal.HealthCheckStatusValidate(out msg);
            Result = validateResult;
        }
    }
}
