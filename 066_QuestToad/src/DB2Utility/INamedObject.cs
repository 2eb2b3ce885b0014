/*
 * Exposes an object's name; column, index, table and tablespace parameter interfaces extend it.
 */
namespace Quest.Toad.DB2Utility
{
    public interface INamedObject
    {
        string Name {get;}
    }
}
