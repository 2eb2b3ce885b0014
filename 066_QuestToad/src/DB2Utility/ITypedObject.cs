/*
 * Exposes an object's kind as an ObjectTypeInd.
 */
namespace Quest.Toad.DB2Utility
{
    public interface ITypedObject
    {
        ObjectTypeInd Type {get;}
    }
}
