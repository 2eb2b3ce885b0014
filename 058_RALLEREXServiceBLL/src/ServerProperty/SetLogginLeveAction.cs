/*
 * Sets the server logging level through the settings DAL with UseSpecialUser set, after clamping
 * the requested level into the range 0 to 3.
 */
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.ServerProperty
{
    /// <summary>
    /// Set server logging leve.
    /// </summary>
    public class SetLogginLeveAction : BaseAction<object>
    {
        private int logLevel;

        private ISetting SettingDal { get; set; }

        [InjectionConstructor]
        public SetLogginLeveAction(ISetting settingDal)
        {
            SettingDal = settingDal;
        }

        public void InitActionParameters(int level)
        {
            this.logLevel = level;

            // Clamping happens when parameters are set, so Validate has nothing to reject: -2
            // becomes 0, 5 becomes 3, and 2 passes unchanged.
            if (this.logLevel < 0)
            {
                this.logLevel = 0;
            }
            else if (this.logLevel > 3)
            {
                this.logLevel = 3;
            }
        }

        protected override bool Validate()
        {
            return true;
        }

        protected override void DoProcess()
        {
            SettingDal.UseSpecialUser = true;
            SettingDal.SetLogginLeve(this.logLevel);
        }
    }
}
