using System.ComponentModel;

using Quest.Toad.SAPHana.Trl.SAPHana.Granted;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Role
{
    /// <summary>
    /// One row of a user's or role's granted-roles list: the role (grantee data, with its name
    /// and grantable flag) and whether it is granted.
    /// </summary>
    public class RoleGrantee : INotifyPropertyChanged
    {
        private bool isGrant;

        public bool IsGrant
        {
            get { return isGrant; }
            set
            {
                if (isGrant != value)
                {
                    isGrant = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsGrant"));
                }
            }
        }

        public GranteeData Grantee { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
