/*
 * Reads server settings as a PropertyList. The name stored by InitActionParameters is passed to
 * the DAL's GetPropertyList, and the list is returned unchanged as Result. UseSpecialUser is set
 * on the DAL in the constructor, so it is already in effect when DoProcess runs.
 */
using RALLEREXService.Entity.Setting;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.ServerProperty
{
    /// <summary>
    /// Get server property.
    /// </summary>
    public class GetSettingsServerAction : BaseAction<PropertyList>
    {
        private string propertyName;

        private ISetting SettingDal { get; set; }

        [InjectionConstructor]
        public GetSettingsServerAction(ISetting settingDal)
        {
            SettingDal = settingDal;
            SettingDal.UseSpecialUser = true;
        }

        public void InitActionParameters(string propertyName)
        {
            this.propertyName = propertyName;
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            var settings = SettingDal.GetPropertyList(this.propertyName);
            Result = settings;
        }
    }
}
