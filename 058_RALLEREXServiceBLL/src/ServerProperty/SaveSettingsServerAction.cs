/*
 * Saves one server setting and reacts to the health-check auto-run switch. DoProcess copies the
 * name and value into a new PropertyEntity and writes it with UseSpecialUser set. PostProcess then
 * starts or stops HealthCheckRoutine when the saved name is HealthCheck.AutoRun.
 */
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Setting;
using RALLEREXService.IDAL;
using RALLEREXService.BLL.HealthCheck;
using Unity.Attributes;

namespace RALLEREXService.BLL.ServerProperty
{
    public class SaveSettingsServerAction : BaseAction<object>
    {
        private PropertyEntity serverInfo;

        private ISetting SettingDal { get; set; }

        [InjectionConstructor]
        public SaveSettingsServerAction(ISetting settingDal)
        {
            SettingDal = settingDal;
        }

        public void InitActionParameters(PropertyEntity serverInfo)
        {
            this.serverInfo = serverInfo;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            // Only PropertyName and PropertyValue are copied, so no other field of the caller's
            // entity reaches the DAL.
            var server = new PropertyEntity
            {
                PropertyName = this.serverInfo.PropertyName,
                PropertyValue = this.serverInfo.PropertyValue
            };

            SettingDal.UseSpecialUser = true;
            SettingDal.CreateOrUpdate(server);
            // This runs after the write, so the routine is switched only when the save did not
            // throw.
            PostProcess();
        }

        /// <summary>
        /// Post Process after CreateOrUpdate.
        /// </summary>
        private void PostProcess()
        {
            if ("HealthCheck.AutoRun".EqualsIgnoreCase(this.serverInfo.PropertyName))
            {
                // Any value other than true (ignoring case), such as yes, stops the routine.
                if ("true".EqualsIgnoreCase(this.serverInfo.PropertyValue))
                {
                    // Call HealthCheckRoutine.Start function to start routine.
                    HealthCheckRoutine.Instance.Start();
                }
                else // false
                {
                    // Call HealthCheckRoutine.Stop function to stop the run thread immediately.
                    HealthCheckRoutine.Instance.Stop();
                }
            }
        }
    }
}
