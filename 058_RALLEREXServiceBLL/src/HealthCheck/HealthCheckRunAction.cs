/*
 * Starts a health check run through the health check DAL once the shared BaseValidate checks pass;
 * it takes no parameters.
 */
using RALLEREXService.IBLL;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.HealthCheck
{
    public class HealthCheckRunAction : BaseHealthCheckAction<object>
    {
        #region init action
        [InjectionConstructor]
        public HealthCheckRunAction(IHealthCheckDAL healthCheckDal) : base(healthCheckDal)
        {
        }

        public void InitActionParameters()
        {
        }
        #endregion

        protected override bool Validate()
        {
            // BaseValidate is the only gate; this action adds no checks of its own.
            BaseValidate();

            return true;
        }

        protected override void DoProcess()
        {
            this.HealthCheckDal.HealthCheckRun();
        }
    }
}
