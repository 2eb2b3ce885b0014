using System.ComponentModel;

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    /// <summary>
    /// The grid face of one privilege: derived classes expose its rights as paired yes/no
    /// properties and raise PropertiesUpdated when a cascade changed several of them.
    /// </summary>
    public class BasePrivilegeProperties : FilteredObject
    {
        public BasePrivilegeProperties()
        {
        }

        public BasePrivilegeProperties(BasePrivilege privilege)
        {
            Privilege = privilege;
        }

        /// <summary>
        /// The privilege shown; null for the derived classes that keep their own.
        /// </summary>
        [Browsable(false)]
        public BasePrivilege Privilege { get; private set; }
    }
}
