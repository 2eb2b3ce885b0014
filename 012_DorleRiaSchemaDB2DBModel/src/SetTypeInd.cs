/*
 * Three kinds, SCHEMA, SQLID and PATH, valued 0 to 2.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    public enum SetTypeInd
    {
        SCHEMA = 0,
        SQLID = 1,
        PATH = 2
    };
}
