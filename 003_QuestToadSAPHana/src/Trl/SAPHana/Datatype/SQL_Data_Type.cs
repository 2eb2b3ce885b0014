/*
 * Column store data type codes with explicit values 0 through 12, so reordering the members keeps
 * each code unchanged.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Datatype
{
    public enum SQL_Data_Type
    {
        CS_INT=0,
        CS_FIXED=1,
        CS_FLOAT=2,
        CS_DOUBLE=3,
        CS_DECIMAL_FLOAT=4,
        CS_SDFLOAT=5,
        CS_STRING =6,
        CS_ALPHANUM=7,
        CS_RAW=8,
        CS_DAYDATE =9,
        CS_SECONDTIME=10,
        CS_LONGDATE=11,
        CS_SECONDDATE=12
    }
}
