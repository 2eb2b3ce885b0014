namespace Quest.Toad.DB2.Queries
{
    /// <summary>
    /// Catalog queries for triggers, one text per server type and first catalog level that has the
    /// columns it reads.
    /// Trigger base objects: the tables and views of one schema that have triggers defined on them;
    /// parameter 1 is the schema. Column 0 is the object name, TYPE its catalog type ('V' for a
    /// view).
    /// </summary>
    public static class Triggers
    {
        public const string LuwTriggerBaseObjectList81 = @"select distinct SYSIBM.RTRIM(b.TabName) as TabName, b.Type
  from SysCat.Triggers t
  join SysCat.Tables b on b.TabSchema = t.TabSchema and b.TabName = t.TabName
 where t.TabSchema = ?
 order by 1
   for fetch only with UR";

        public const string ZosTriggerBaseObjectList81 = @"select distinct SYSIBM.RTRIM(b.Name) as Name, b.Type
  from SysIbm.SysTriggers t
  join SysIbm.SysTables b on b.Creator = t.TbOwner and b.Name = t.TbName
 where t.TbOwner = ?
 order by 1
   for fetch only with UR";
    }
}
