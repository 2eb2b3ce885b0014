/*
 * Data for one user-or-group node; IsGroup picks the group image and the group DDL.
 */
namespace Quest.Toad.SAP.Trl.SA.User {
    public sealed class UserOrGroupData {
        public bool IsGroup { get; set; }

        public UserOrGroupData() { }
    }
}
