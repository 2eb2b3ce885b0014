/*
 * Plain holder of archive settings for one table: database, table, time column, archive basis, an
 * integer trigger value and an action.
 */
namespace RALLEREXService.Entity.Archive
{
    public class ArchiveEntity
    {
          public string DatabaseName {get;set;}
          public string TableName {get;set;}
          public string TimeColumnName {get;set;}
          public string ArchiveBy {get;set;}
          public int TriggerValue {get;set;}
          public string ArchiveAction {get;set;}
    }
}
