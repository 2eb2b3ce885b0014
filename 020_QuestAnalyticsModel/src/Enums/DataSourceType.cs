/*
 * Data source kinds, valued from 0 in declaration order. Excel aliases EXCEL, so both names map to
 * 0.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DataSourceType
    {
        EXCEL,
        FILE,
        ODBC,
        HUB,
        DATASET,
        SNAPSHOT,
        FORECAST,
	    TOADDATASERVICES,
        UNDEFINED,
        ORACLE,
        MSSQLSERVER,
        MYSQL,
        MSACCESS,
        SALESFORCE,
        GOOGLE_ANALYTICS,
        OBIEE,
        SAPBO,
        SSAS,
        Excel = EXCEL
    }
}
