/*
 * Time units: Seconds is 0 and the default, Microseconds is 1.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    public enum UnitOfTimeType
    {
        Seconds = 0,
        Microseconds = 1
    }
}
