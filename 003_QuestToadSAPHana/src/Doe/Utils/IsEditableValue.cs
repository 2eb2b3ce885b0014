/*
 * Callback that takes a property name and returns a bool.
 */
namespace Quest.Toad.SAPHana.Doe.Utils
{
    public delegate bool IsEditableValue(string propName);
}
