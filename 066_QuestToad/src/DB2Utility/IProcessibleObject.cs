/*
 * Flag telling whether a table, tablespace or index is selected for processing.
 */
namespace Quest.Toad.DB2Utility
{
    public interface IProcessibleObject
    {
        bool ToBeProcessed {get;}
    }
}
