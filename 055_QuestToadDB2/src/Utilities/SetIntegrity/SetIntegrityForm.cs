using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.SetIntegrity
{
    /// <summary>The LUW SET INTEGRITY dialog.</summary>
    public class SetIntegrityForm : BaseUtilForm
    {
        /// <summary>Re-reads the options into the property grid after a change that alters which options apply.</summary>
        public virtual void UpdateProperties()
        {
            Refresh();
        }
    }
}
