/*
 * Create, CreateLike and Alter are numbered 0, 1 and 2; an unset value is isCreate.
 */
namespace Quest.Toad.Oracle.Doe.DBLink
{
    public enum ActionType
    {
        isCreate = 0, 
        isCreateLike,
        isAlter
    }
}
