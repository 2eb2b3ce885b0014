/*
 * Lists every system privilege for one grantee, marked as granted or not, and scripts the edits as
 * GRANT and REVOKE statements, using ADMIN OPTION for grantable ones. The constructor pairs the
 * system privilege catalogue with the grantee's current grants by name and creates SystemPrivilege
 * rows. GetSql reads the current grants again and emits only the differences, with the same rules
 * as the base class.
 */
namespace Quest.Toad.SAPHana.Controls.Privilege
{
    using Db;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Quest.Toad.Trl;
    using Trl.SAPHana;
    using Trl.SAPHana.Granted;
    using Trl.SAPHana.Privilege;
    using Grant = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.GrantedPrivilegeData;
    using GrantList = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.GrantedPrivilegeListTrl;
    using Privilege = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.PrivilegeData;
    using PrivilegeList = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.PrivilegeListTrl;

    /// <summary>
    /// System privilege collector
    /// </summary>
    public class SystemPrivilegeCollection : BasePrivilegeCollection
    {
        /// <summary>
        /// The parameterless base constructor runs, so the loading here takes the place of the base
        /// one; PrivilegeType is set before the queries below because they read it.
        /// </summary>
        public SystemPrivilegeCollection(string objectName, GranteeType granteeType, IConnection connection)
        {
            this.ObjectName = objectName;
            this.Connection = connection;
            this.GranteeType = granteeType;
            // Set privilege type
            this.PrivilegeType = Quest.Toad.SAPHana.Trl.SAPHana.Privilege.PrivilegeType.SYSTEMPRIVILEGE;

            // All privilege list
            var allPrivilegeList = new GrantList(connection, granteeType, this.PrivilegeType, objectName).GetTrls().ToList();

            // Normal privilege list
            var privilegeList = new PrivilegeList(connection, this.PrivilegeType).GetTrls().ToList();

            // One row per catalogue privilege. The grant lookup compares the grantee with
            // objectName as passed, and the first match wins; a privilege that is not granted gets
            // a new record holding only the grantee, the two types and the name.
            foreach (PrivilegeTrl trl in privilegeList)
            {
                // Find granted
                GrantedPrivilegeTrl data = (GrantedPrivilegeTrl)allPrivilegeList.FirstOrDefault(f => ((GrantedPrivilegeTrl)f).PrivilegeData.Grantee == objectName && ((GrantedPrivilegeTrl)f).PrivilegeData.Privilege == trl.PrivilegeData.Name);

                SystemPrivilege basePrivilege;

                if (data == null)
                {
                    basePrivilege = new SystemPrivilege()
                    {
                        IsGrant = false,
                        GrantedPrivilege = new Grant { Grantee = objectName, GranteeType = granteeType, PrivilegeType = this.PrivilegeType, Privilege = trl.PrivilegeData.Name }
                    };
                }
                else
                {
                    basePrivilege = new SystemPrivilege()
                    {
                        IsGrant = true,
                        GrantedPrivilege = data.PrivilegeData
                    };
                }

                this.Add(basePrivilege);
            }
        }

        /// <summary>
        /// Get script of grant
        /// </summary>
        public override string GetSql()
        {
            StringBuilder result = new StringBuilder(this.Count);
            // Here the grantee is compared after Unquote, so a quoted grantee name still matches
            // the database rows; the constructor compares the name as passed.
            List<ITrl> allPrivileges = new GrantList(this.Connection, this.GranteeType, this.ObjectName).GetTrls().ToList();

            foreach (var privilege in this)
            {
                // Find all privilege
                GrantedPrivilegeTrl data = (GrantedPrivilegeTrl)allPrivileges.FirstOrDefault(f => ((GrantedPrivilegeTrl)f).PrivilegeData.Grantee == this.Connection.Scheme.Unquote(Connection, this.ObjectName, true) && ((GrantedPrivilegeTrl)f).PrivilegeData.Privilege == privilege.GrantedPrivilege.Privilege);

                // Example with grantee U: P unticked but in the database gives "REVOKE P FROM U;";
                // P ticked as not grantable while the database has it grantable gives "REVOKE P
                // FROM U;" and "GRANT P TO U;"; P ticked and absent gives a GRANT; P unticked and
                // absent gives nothing.
                if (data != null)
                {
                    if (!privilege.IsGrant)
                    {
                        // Revoke
                        result.AppendLine(string.Format("REVOKE {0} FROM {1};", privilege.GrantedPrivilege.Privilege, this.ObjectName));
                    }
                    // Check grantable change
                    else if (privilege.GrantedPrivilege.IsGrantable != data.PrivilegeData.IsGrantable)
                    {
                        result.AppendLine(string.Format("REVOKE {0} FROM {1};", privilege.GrantedPrivilege.Privilege, this.ObjectName));
                        result.AppendLine(privilege.GrantedPrivilege.IsGrantable
                                              ? string.Format("GRANT {0} TO {1} WITH ADMIN OPTION;", privilege.GrantedPrivilege.Privilege, this.ObjectName)
                                              : string.Format("GRANT {0} TO {1};", privilege.GrantedPrivilege.Privilege, this.ObjectName));
                    }
                }
                else if (privilege.IsGrant)
                {
                    // Grant
                    result.AppendLine(privilege.GrantedPrivilege.IsGrantable ? string.Format("GRANT {0} TO {1} WITH ADMIN OPTION;", privilege.GrantedPrivilege.Privilege, this.ObjectName) : string.Format("GRANT {0} TO {1};", privilege.GrantedPrivilege.Privilege, this.ObjectName));
                }
            }

            return result.ToString();
        }
    }
}
