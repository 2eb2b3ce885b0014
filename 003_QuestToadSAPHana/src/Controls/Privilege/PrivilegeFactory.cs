/*
 * Maps a PrivilegeType to the concrete privilege collection or single privilege class used for it.
 * Anything without a dedicated class falls back to the base type.
 */
using Quest.Toad.SAPHana.Trl.SAPHana.Granted;
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public class PrivilegeFactory
    {
        /// <summary>
        /// objectType reaches only the object and package collections. Analytical and application
        /// privileges get their own collections. Any other type falls back to
        /// BasePrivilegeCollection, which carries privilegeType itself.
        /// </summary>
        public static BasePrivilegeCollection CreatePrivilegeConnection(string objectName, GranteeType granteeType, PrivilegeType privilegeType
            , Db.IConnection connection, string objectType = null)
        {
            switch (privilegeType)
            {
                case PrivilegeType.SYSTEMPRIVILEGE:
                    return new SystemPrivilegeCollection(objectName, granteeType, connection);

                case PrivilegeType.OBJECTPRIVILEGE:
                    return new ObjectPrivilegeCollection(objectName, objectType, granteeType, connection);
                case PrivilegeType.PACKAGEPRIVILEGE:
                    return new PackagePrivilegeCollection(objectName, objectType, granteeType, connection);
                case PrivilegeType.ANALYTICALPRIVILEGE:
                    return new AnalyticPrivilegeCollection(objectName, granteeType, connection);
                case PrivilegeType.APPLICATIONPRIVILEGE:
                    return new ApplicationPrivilegeCollection(objectName, granteeType, connection);
            }
            return new BasePrivilegeCollection(objectName, granteeType, connection, privilegeType);
        }
        /// <summary>
        /// Only system, object and package privileges have subclasses. Analytical, application and
        /// any other type get a plain BasePrivilege. The connection and objectType are used only
        /// for object and package privileges, which query their name lists on construction.
        /// </summary>
        public static BasePrivilege CreatePrivilege(PrivilegeType privilegeType, Db.IConnection connection, string objectType = null)
        {
            switch (privilegeType)
            {
                case PrivilegeType.SYSTEMPRIVILEGE:
                    return new SystemPrivilege();
                case PrivilegeType.OBJECTPRIVILEGE:
                    return new ObjectPrivilege(connection, objectType);
                case PrivilegeType.PACKAGEPRIVILEGE:
                    return new PackagePrivilege(connection, objectType);
            }
            return new BasePrivilege();
        }
    }
}
