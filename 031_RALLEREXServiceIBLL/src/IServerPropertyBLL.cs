/*
 * Behind BLLAccess.ServerPropertyBLL. Settings are saved as a PropertyEntity and read by property
 * name, either as a PropertyList or as a single PropertyEntity.
 */
using RALLEREXService.Entity.Setting;
using RALLEREXService.Entity.Exceptions;

namespace RALLEREXService.IBLL
{
    public interface IServerPropertyBLL
    {
        void SaveSettingsServer(PropertyEntity serverInfo);

        PropertyList GetSettingsServer(string propertyName);

        PropertyEntity GetPropertyEntity(string propertyName);

        void SetLogginLeve(int level);

        void TriggerWebServerRestart();
    }
}
