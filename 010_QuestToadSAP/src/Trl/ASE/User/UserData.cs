/*
 * Plain holder for extra user details that `UserListTrl` attaches to each `UserTrl`.
 */
namespace Quest.Toad.SAP.Trl.ASE.User
{
    public class UserData
    {
        public string UserGroup { get; set; }
    }
}
