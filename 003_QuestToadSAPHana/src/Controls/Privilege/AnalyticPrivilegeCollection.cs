/*
 * Builds the checklist of analytic privileges for one grantee and turns its edited state into
 * calls to the grant and revoke procedures. The constructor queries every analytic privilege and
 * the grantee's current grants, and adds one BasePrivilege per privilege, with IsGrant set when a
 * matching grant is found. GetSql queries the grants again and writes a statement only where the
 * checked state differs from what is granted, so an untouched list yields an empty string.
 */
using System.Linq;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.SAPHana.Granted;
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public class AnalyticPrivilegeCollection : BasePrivilegeCollection
    {
        public AnalyticPrivilegeCollection(string objectName, GranteeType granteeType, IConnection connection)
        {
            ObjectName = objectName;
            Connection = connection;
            GranteeType = granteeType;
            PrivilegeType = PrivilegeType.ANALYTICALPRIVILEGE;

            // Current grants of this privilege type for the grantee; each entry of the full
            // privilege list is looked up in it below.
            var granteds = new GrantedPrivilegeListTrl(connection, granteeType, PrivilegeType, objectName).GetTrls().ToList();
            var lists = new PrivilegeListTrl(connection, PrivilegeType).GetTrls().ToList();
            foreach (PrivilegeTrl item in lists)
            {
                // A grant matches when its grantee equals objectName exactly as passed and its
                // ObjectName equals the privilege's Name.
                var granted = (GrantedPrivilegeTrl) granteds.FirstOrDefault(f =>
                    ((GrantedPrivilegeTrl) f).PrivilegeData.Grantee == objectName &&
                    ((GrantedPrivilegeTrl) f).PrivilegeData.ObjectName == item.PrivilegeData.Name);
                BasePrivilege privilege;
                if (granted == null)
                {
                    // Not granted: a placeholder carrying the privilege name in Privilege, so it
                    // shows unchecked and GetSql can grant it if it is checked later.
                    privilege = new BasePrivilege
                    {
                        IsGrant = false,
                        GrantedPrivilege = new GrantedPrivilegeData()
                        {
                            Grantee = objectName,
                            GranteeType = granteeType,
                            PrivilegeType = PrivilegeType,
                            Privilege = item.PrivilegeData.Name
                        }
                    };
                }
                else
                {
                    privilege = new BasePrivilege()
                    {
                        IsGrant = true,
                        GrantedPrivilege = granted.PrivilegeData
                    };
                }

                Add(privilege);
            }
        }

        public override string GetSql()
        {
            var sb = new System.Text.StringBuilder(Count);
            // Queried at SQL time, so the comparison uses the grants as they stand now rather than
            // those loaded by the constructor.
            var granteds = new GrantedPrivilegeListTrl(Connection, GranteeType, ObjectName).GetTrls().ToList();

            string name = string.Empty;
            foreach (BasePrivilege privilege in this)
            {
                name = privilege.GrantedPrivilege.ObjectName;
               
                // Here the grantee is compared with ObjectName unquoted as a data value, and the
                // match is on the privilege's Name.
                var granted = (GrantedPrivilegeTrl)granteds
                    .FirstOrDefault(f =>
                        ((GrantedPrivilegeTrl)f).PrivilegeData.Grantee == Connection.Scheme.Unquote(Connection, ObjectName, isDataValue: true) &&
                        ((GrantedPrivilegeTrl)f).PrivilegeData.Name == privilege.GrantedPrivilege.Name);

                // Existing and unchecked gives a revoke; missing and checked gives a grant; the
                // other two cases need no statement.
                if (granted != null)
                {
                    if (!privilege.IsGrant)
                    {
                        sb.AppendLine($"CALL REVOKE_ACTIVATED_ANALYTICAL_PRIVILEGE('{privilege.GrantedPrivilege.ObjectName}','{ObjectName}');");
                    }
                }
                else
                {
                    if (privilege.IsGrant)
                    {
                        sb.AppendLine($"CALL GRANT_ACTIVATED_ANALYTICAL_PRIVILEGE('{privilege.GrantedPrivilege.Name}','{ObjectName}');");
                    }
                }
            }

            return sb.ToString();
        }

    }
}
