/*
 * Declares an empty class whose only constructor does nothing and which holds no state.
 */
namespace Quest.Toad.DB2.Utilities.SetIntegrity
{
    public class SetIntegrityEnums
    {
        public SetIntegrityEnums()
        {
        }
    }
}
