/*
 * One-method contract returning an untyped object, which callers must cast to reach its members.
 */
namespace Quest.Toad.Oracle.Doe.MaterializedView.Common
{
    public interface IPropertyBuilder
    {
        object GetObjectProperty();
    }
}
