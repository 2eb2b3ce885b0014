/*
 * Synonym target object kinds, numbered from 0 for TABLE to 4 for SEQUENCE.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Synonym
{
    public enum ObjectType
    {
        TABLE,
        VIEW,
        PROCEDURE,
        FUNCTION,
        SEQUENCE
    }
}
