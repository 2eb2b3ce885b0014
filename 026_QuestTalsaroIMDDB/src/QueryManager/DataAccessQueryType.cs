/*
 * Thirteen query kinds: six numbered query types, four numbered MDV types, two all-rows variants
 * and a single-dataset query; QueryType1 is the default value.
 */
namespace Quest.Talsaro.IMDDB.QueryManager
{
    public enum DataAccessQueryType
    {
        QueryType1,
        QueryType2,
        QueryType3,
        QueryType4,
        QueryType5,
        QueryType6,
        QueryTypeAllRows,
        MDVType1,
        MDVType2,
        MDVType3,
        MDVType4,
        MDVAllRows,
        SingleDSQuery
    }
}
