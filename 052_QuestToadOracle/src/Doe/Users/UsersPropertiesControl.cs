using Quest.Toad.Forms;
using System.Windows.Forms;
using Quest.Toad;
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Doe;
using DevExpress.XtraEditors;

namespace Quest.Toad.Oracle.Doe.Users
{
    /// <summary>
    /// Enumereation of user authentication methods for oracle users.
    /// </summary>
    public enum UserAuthenticationEnum
    {
        /// <summary>
        /// Authentication is defined on database.
        /// </summary>
        Database,

        /// <summary>
        /// Authentication is defined by operation system.
        /// </summary>
        System,

        /// <summary>
        /// Authentication is defined by directory service.
        /// </summary>
        Enterprise
    }

    /// <summary>
    /// For oracle user. Defines what resource profile group is current.
    /// Default or Monitoring.
    /// </summary>
    public enum UserResourceProfileEnum
    {
        /// <summary>
        /// Default group.
        /// </summary>
        Default,

        /// <summary>
        /// Monitoring group.
        /// </summary>
        Monitoring
    }
}
