/*
 * The two data operations, edit and delete, valued 0 and 1.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DataOperationType
    {
        Edit,
        Delete
    }
}
