/*
 * Extension method that renders a DB2 permission type as SQL keyword text, with special cases for
 * USAGE and DBADM and the enum member name otherwise.
 */
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    public static class PermissionTypeToStringClass
    {
        public static string ToString(this DB2PermissionType pType, bool forCreate, bool isZos, SQLObject objectType, ICNSVersion version)
        {
            switch (pType)
            {
                case DB2PermissionType.USAGE:
                    // Only these three object types get USE; any other object falls through to
                    // "USAGE".
                    if (objectType == SQLObject.TableSpace || objectType == SQLObject.Sequence || objectType == SQLObject.BufferPool)
                    {
                        return "USE";
                    }
                    break;
                case DB2PermissionType.DBADM:
                    // The long form is used on create from V9_7 on any platform, or from V9_1 on
                    // z/OS. For example, z/OS at V9_1 gets it, while LUW at V9_1 gets plain
                    // "DBADM".
                    if (forCreate && ((version.CompareTo(CNSVersion.V9_7)) >= 0 || (isZos && (version.CompareTo(CNSVersion.V9_1) >= 0))))
                    {
                        return "DBADM WITHOUT DATAACCESS WITHOUT ACCESSCTRL";
                    }
                    break;
            }
            return pType.ToString();
        }
    }
}
