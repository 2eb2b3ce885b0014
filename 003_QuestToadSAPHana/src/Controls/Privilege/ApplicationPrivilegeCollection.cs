/*
 * Builds the checklist of application privileges for one grantee and turns its edited state into
 * calls to the grant and revoke procedures. The constructor queries every application privilege
 * and the grantee's current grants, and adds one BasePrivilege per privilege, checked when the
 * grantee already holds it. GetSql queries the grants again and writes a call only for entries
 * whose checked state differs from the current grant, so an unchanged list yields an empty string.
 */
using System.Linq;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.SAPHana.Granted;
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public class ApplicationPrivilegeCollection : BasePrivilegeCollection
    {
        public ApplicationPrivilegeCollection(string objectName, GranteeType granteeType, IConnection connection)
        {
            ObjectName = objectName;
            Connection = connection;
            GranteeType = granteeType;
            PrivilegeType = PrivilegeType.APPLICATIONPRIVILEGE;

            // Current application privilege grants for the grantee, searched once for each
            // privilege in the full list.
            var granteds = new GrantedPrivilegeListTrl(connection, granteeType, PrivilegeType, objectName).GetTrls().ToList();
            var lists = new PrivilegeListTrl(connection, PrivilegeType).GetTrls().ToList();
            foreach (PrivilegeTrl item in lists)
            {
                // A grant matches when its grantee equals objectName as passed and its Privilege
                // equals the privilege's Name.
                var granted = (GrantedPrivilegeTrl)granteds.FirstOrDefault(f => 
                    ((GrantedPrivilegeTrl)f).PrivilegeData.Grantee == objectName && 
                    ((GrantedPrivilegeTrl)f).PrivilegeData.Privilege == item.PrivilegeData.Name);
                BasePrivilege privilege;
                if (granted == null)
                {
                    // Not granted: a placeholder that keeps the privilege name in Privilege, the
                    // field GetSql matches and quotes.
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
            // Queried at SQL time, so changes made on the server since the constructor ran are
            // taken into account.
            var granteds = new GrantedPrivilegeListTrl(Connection, GranteeType, ObjectName).GetTrls().ToList();

            string name = string.Empty;
            foreach (BasePrivilege privilege in this)
            {
                name = privilege.GrantedPrivilege.ObjectName;
               
                // The grantee is compared with ObjectName unquoted as a data value; the match is
                // on Privilege, the same field used by the constructor.
                var granted = (GrantedPrivilegeTrl)granteds
                    .FirstOrDefault(f =>
                        ((GrantedPrivilegeTrl)f).PrivilegeData.Grantee == Connection.Scheme.Unquote(Connection, ObjectName, isDataValue: true) &&
                        ((GrantedPrivilegeTrl)f).PrivilegeData.Privilege == privilege.GrantedPrivilege.Privilege);

                // Held and now unchecked gives a revoke, not held and now checked gives a grant,
                // and unchanged entries write nothing.
                if (granted != null)
                {
                    if (!privilege.IsGrant)
                    {
                        // The privilege name is quoted as a data value before it goes into the
                        // string literal, while ObjectName is inserted as it stands.
                        sb.AppendLine($"CALL REVOKE_APPLICATION_PRIVILEGE('{Connection.Scheme.Quote(Connection, privilege.GrantedPrivilege.Privilege, isDataValue: true)}','{ObjectName}');");
                    }
                }
                else
                {
                    if (privilege.IsGrant)
                    {
                        sb.AppendLine($"CALL GRANT_APPLICATION_PRIVILEGE('{Connection.Scheme.Quote(Connection, privilege.GrantedPrivilege.Privilege, isDataValue: true)}','{ObjectName}');");
                    }
                }
            }

            return sb.ToString();
        }
    }
}
