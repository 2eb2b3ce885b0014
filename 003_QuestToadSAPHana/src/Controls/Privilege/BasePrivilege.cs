/*
 * Tracks whether one privilege is granted and keeps that flag in step with an attached
 * GrantedPrivilegeData record. Clearing the flag also clears the record's grantable flag.
 * Attaching a record hooks a callback so that the record turning grantable sets the flag back to
 * true. Subclasses replace Properties with their own property object after this constructor runs.
 */
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public class BasePrivilege : IPrivilege
    {
        GrantedPrivilegeData grantedPrivilege;
        private BasePrivilegeProperties m_privilegeProperties;
        private bool isGrant;
        public BasePrivilege()
        {
            // This default property object is overwritten by subclass constructors, which run
            // after this one.
            Properties = new BasePrivilegeProperties(this);
        }

        public bool IsGrant
        {
            get
            {
                return isGrant;
            }

            set
            {
                // Only a revoke reaches the record, and only when a record is attached; without
                // one, just the local flag changes.
                if (!value && grantedPrivilege != null)
                {
                    grantedPrivilege.IsGrantable = false;
                }
                isGrant = value;
            }
        }

        public BasePrivilegeProperties Properties
        {
            get
            {
                return m_privilegeProperties;
            }

            set
            {
                m_privilegeProperties = value;
            }
        }
        public virtual GrantedPrivilegeData GrantedPrivilege
        {
            get
            {
                return grantedPrivilege;
            }

            set
            {
                grantedPrivilege = value;
                // The callback is set on the incoming value, so assigning null throws here, after
                // the field has already been overwritten.
                grantedPrivilege.GrantableChangedToTrue = () =>
                 {
                     IsGrant = true;
                 };
            }
        }
    }
}
