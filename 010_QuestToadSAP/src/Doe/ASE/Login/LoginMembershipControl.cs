/*
 * Lays out two list controls with four buttons between them and gives both lists one connection.
 * Setting Connection updates both lists, and PopulateControl then fills only the left one.
 */
using Quest.Toad.Controls;
using Quest.Toad.SAP.Trl.ASE.Login;

namespace Quest.Toad.SAP.Doe.ASE.Login
{
    public partial class LoginMembershipControl : BaseUserImageListControl
    {
        private Db.Connection _connection;

        public LoginMembershipControl()
        {
            InitializeComponent();
        }

        public Db.Connection Connection
        {
            get { return _connection; }
            set
            {
                _connection = value;
                leftRoleList.Connection = value;
                rightRoleList.Connection = value;
            }
        }

        public void PopulateControl()
        {
            leftRoleList.LoadAllLogins();
        }
    }
}
