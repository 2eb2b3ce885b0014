/*
 * Facade for server settings, the logging level and the web-server restart. Each method resolves
 * its action from the Unity container, passes parameters through InitActionParameters before
 * Process, and returns Result where there is one. GetPropertyEntity is an explicit interface
 * implementation, so it can be called only through IServerPropertyBLL.
 */
using Newtonsoft.Json;
using RALLEREXService.BLL.HealthCheck;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Setting;
using RALLEREXService.IBLL;

namespace RALLEREXService.BLL.ServerProperty
{
    /// <summary>
    /// ServerPropertyBLL
    /// </summary>
    public class ServerPropertyBLL : IServerPropertyBLL
    {
        public object IUserDal { get; private set; }

        /// <summary>
        /// save serverInfo to server
        /// </summary>
        /// <param name="serverInfo"></param>
        public void SaveSettingsServer(PropertyEntity serverInfo)
        {
            var action = UnityIocHelper.DALInstance.GetService<SaveSettingsServerAction>();
            action.InitActionParameters(serverInfo);
            // Saving HealthCheck.AutoRun through this method also starts or stops the health-check
            // routine as a side effect.
            action.Process();
        }

        /// <summary>
        /// GetSettingsServer
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public PropertyList GetSettingsServer(string propertyName)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetSettingsServerAction>();
            action.InitActionParameters(propertyName);
            action.Process();
            return action.Result;
        }

        PropertyEntity IServerPropertyBLL.GetPropertyEntity(string propertyName)
        {
            var action = UnityIocHelper.DALInstance.GetService<GetPropertyEntityAction>();
            action.InitActionParameters(propertyName);
            action.Process();
            return action.Result;
        }

        /// <summary>
        /// Set server logger level.
        /// </summary>
        /// <param name="level">The level of logger.</param>
        public void SetLogginLeve(int level)
        {
            var action = UnityIocHelper.DALInstance.GetService<SetLogginLeveAction>();
            // The action clamps out-of-range levels to 0–3, so a request for 7 is stored as 3 and
            // -1 as 0.
            action.InitActionParameters(level);
            action.Process();
        }

        public void TriggerWebServerRestart()
        {
            var action = UnityIocHelper.DALInstance.GetService<RestartWebServerAction>();
            // This returns as soon as the restart thread starts; the outcome of the restart is
            // only logged and is not returned to the caller.
            action.Process();
        }
    }
}
