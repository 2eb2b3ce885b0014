/*
 * Shared base for health-check actions. The constructor stores the injected health-check DAL and
 * sets UseSpecialUser on it. BaseValidate lets subclasses refuse a request with a Forbidden
 * RALLEREXException whenever the DAL reports the health-check status as not valid.
 */
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.HealthCheck
{
    /// <summary>
    /// Base class of health check actions.
    /// </summary>
    public abstract class BaseHealthCheckAction<T> : BaseAction<T>
    {
        protected IHealthCheckDAL HealthCheckDal { get; set; }

        public BaseHealthCheckAction(IHealthCheckDAL healthCheckDal)
        {
            HealthCheckDal = healthCheckDal;
            HealthCheckDal.UseSpecialUser = true;
        }

        protected bool BaseValidate()
        {
            var msg = string.Empty;
            var validateResult = HealthCheckDal.HealthCheckStatusValidate(out msg);
            if (!validateResult)
            {
                // The DAL's status text fills both placeholders, so a status X reads "Health check
                // is X. You cannot manage it until this X is completed."
                throw new RALLEREXException(string.Format("Health check is {0}. You cannot manage it until this {1} is completed.", msg, msg),
                                  HttpStatusCode.Forbidden);
            }

            // This line is reached only when the check passed, so the method always returns true.
            return validateResult;
        }
    }
}
