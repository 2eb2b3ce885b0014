/*
 * Table list filters, where ALL is 0 and the default and Synonyms is 9.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Table
{
    public enum TableTypes
    {
        ALL,
        Tables,
        SystemTables,
        UserAndSystemTables,
        UserAndSystemTablesWithSynonyms,
        SystemViews,
        UserAndSystemViews,
        UserTablesAndSynonyms,
        Views,
        Synonyms
    }
}
