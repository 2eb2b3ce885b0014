/*
 * Marks any model that carries a readable and writable comment string.
 */
namespace Quest.Toad.DB2.Doe.Base
{
    public interface IHasComment
    {
        string Comment { get; set; }
    }
}
