/*
 * Empty data object attached to each user node; it carries no state.
 */
namespace Quest.Toad.SAP.Trl.SA.User {
    public sealed class UserData {
        public UserData() { }
    }
}
