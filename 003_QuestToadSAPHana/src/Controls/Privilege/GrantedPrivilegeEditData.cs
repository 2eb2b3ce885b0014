namespace Quest.Toad.SAPHana.Controls.Privilege
{
    /// <summary>
    /// What a GrantedPrivilegeControl edits: the grantee's name and its privileges of one kind.
    /// The name is the grantee the GRANT and REVOKE statements name.
    /// </summary>
    public class GrantedPrivilegeEditData
    {
        public GrantedPrivilegeEditData(BasePrivilegeCollection privileges)
        {
            Privileges = privileges;
        }

        public BasePrivilegeCollection Privileges { get; private set; }

        public string Name
        {
            get { return Privileges.ObjectName; }
            set { Privileges.ObjectName = value; }
        }
    }
}
