/*
 * Holds one row per privilege of a given type for a single grantee, each marked as granted or not,
 * and turns the edits made to those rows into GRANT and REVOKE statements. The loading constructor
 * reads the privilege catalogue and the grantee's current grants once and pairs them by privilege
 * name. GetSql reads the current grants again and compares each row against them, so it emits only
 * the differences. Rows removed from the collection are kept in RemoveList, which
 * ObjectPrivilegeCollection.GetSql reads to revoke them.
 */
namespace Quest.Toad.SAPHana.Controls.Privilege
{
    using Db;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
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
    /// This is base collector for all Privilege
    /// </summary>
    public class BasePrivilegeCollection : ObservableCollection<BasePrivilege>
    {
        /// <summary>
        /// Connection, grantee kind, privilege type and grantee name are kept so GetSql can repeat
        /// the grant query later; subclasses use the parameterless constructor and fill these
        /// through the properties.
        /// </summary>
        private IConnection m_connection;
        private GranteeType m_granteeType;
        private PrivilegeType m_privilegeType;
        private string m_objectName;
        public string ObjectName { get { return m_objectName; } set { m_objectName = value; } }
        public IConnection Connection { get { return m_connection; } set { m_connection = value; } }
        public GranteeType GranteeType { get { return m_granteeType; } set { m_granteeType = value; } }
        public PrivilegeType PrivilegeType { get { return m_privilegeType; } set { m_privilegeType = value; } }

        /// <summary>
        /// normal constructor
        /// </summary>
        public BasePrivilegeCollection()
        {

        }

        /// <summary>
        /// constructor with initiation value
        /// </summary>
        /// <param name="objectName">object name for initition</param>
        /// <param name="granteeType">grantee type for initition</param>
        /// <param name="connection">connection for initition</param>
        public BasePrivilegeCollection(string objectName, GranteeType granteeType, IConnection connection, PrivilegeType privilegeType)
        {
            m_connection = connection;
            m_granteeType = granteeType;
            m_privilegeType = privilegeType;
            m_objectName = objectName;

            // All privilege list
            var allPrivilegeList = new GrantList(connection, granteeType, privilegeType, objectName).GetTrls().ToList();

            // Normal privilege list
            var privilegeList = new PrivilegeList(connection, privilegeType).GetTrls().ToList();

            // Each catalogue privilege yields exactly one row, so the collection lists every
            // privilege of the type, granted or not; a grant whose name is not in the catalogue
            // gets no row. The grant lookup matches grantee and privilege name exactly, and the
            // first match wins.
            foreach (PrivilegeTrl trl in privilegeList)
            {
                // Find granted
                GrantedPrivilegeTrl data = (GrantedPrivilegeTrl)allPrivilegeList.FirstOrDefault(f => ((GrantedPrivilegeTrl)f).PrivilegeData.Grantee == objectName && ((GrantedPrivilegeTrl)f).PrivilegeData.Privilege == trl.PrivilegeData.Name);

                BasePrivilege basePrivilege;

                // A privilege that is not granted gets a new record holding the grantee, grantee
                // type, privilege type and name, so GetSql has a name to write if it is ticked
                // later; a granted one reuses the record read from the database, including its
                // grantable flag.
                if (data == null)
                {
                    basePrivilege = new BasePrivilege
                    {
                        IsGrant = false,
                        GrantedPrivilege = new Grant { Grantee = objectName, GranteeType = granteeType, PrivilegeType = this.PrivilegeType, Privilege = trl.PrivilegeData.Name }
                    };
                }
                else
                {
                    basePrivilege = new BasePrivilege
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
        public virtual string GetSql()
        {
            StringBuilder result = new StringBuilder(this.Count);
            // The grants are fetched again instead of reusing those read at construction, so the
            // script reflects the database at the moment GetSql runs.
            List<ITrl> allPrivileges = new GrantList(this.m_connection, this.m_granteeType, this.m_privilegeType, this.ObjectName).GetTrls().ToList();

            foreach (var privilege in this)
            {
                // Find all privilege
                GrantedPrivilegeTrl data = (GrantedPrivilegeTrl) allPrivileges.FirstOrDefault(f => ((GrantedPrivilegeTrl) f).PrivilegeData.Grantee == this.ObjectName && ((GrantedPrivilegeTrl) f).PrivilegeData.Privilege == privilege.GrantedPrivilege.Privilege);
                
                // Granted in the database but unticked gives REVOKE; granted and ticked with a
                // different grantable flag gives REVOKE then GRANT; ticked but absent gives GRANT;
                // anything else gives nothing. Example: P ticked with IsGrantable true, database
                // has P without it, grantee U: "REVOKE P FROM U;" then "GRANT P TO U WITH ADMIN
                // OPTION;".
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

        /// <summary>
        /// RemoveList stays null until the first removal, so readers must test for null. Only
        /// removals that pass through RemoveItem, such as Remove and RemoveAt, are recorded; Clear
        /// goes through ClearItems and records nothing.
        /// </summary>
        List<BasePrivilege> _listRemove;
        public List<BasePrivilege> RemoveList { get { return _listRemove; } }

        protected override void RemoveItem(int index)
        {
            if (_listRemove == null)
            {
                _listRemove = new List<BasePrivilege>();
            }
            _listRemove.Add(this[index]);
            base.RemoveItem(index);
        }
    }
}
