namespace Quest.Toad.DB2.Queries
{
    /// <summary>
    /// Catalog queries for tables, one text per server type and first catalog level that has the
    /// columns it reads.
    /// Table lists: parameter 1 is the schema (null lists every schema), parameter 2 is 'C' when
    /// clone tables are listed as well (null otherwise). Columns 0 to 2 are name, schema and
    /// remarks; TYPE and STATUS (and on z/OS AUDITING, ENCODING_SCHEME, DATACAPTURE) are shown in
    /// words by the list, and CONTROL (row and column access control) is read from version 10 on.
    /// Table properties (z/OS): parameters are the table name and its creator.
    /// Dependencies (z/OS): the named markers :creator and :name are the table's.
    /// </summary>
    public static class Tables
    {
        private const string LuwListColumns = @"select SYSIBM.RTRIM(TabName) as TabName, SYSIBM.RTRIM(TabSchema) as TabSchema, Remarks,
       Type, Status, SYSIBM.RTRIM(Definer) as Definer, SYSIBM.RTRIM(TBSpace) as TBSpace, Card, Create_Time, Stats_Time";

        private const string LuwListWhere = @"
  from SysCat.Tables
 where TabSchema = COALESCE(CAST(? AS VARCHAR(128)), TabSchema)
   and (Type = 'T' or Type = COALESCE(CAST(? AS CHAR(1)), 'T'))
 order by TabSchema, TabName
   for fetch only with UR";

        public const string LuwTableList81 = LuwListColumns + @", CAST(' ' AS CHAR(1)) as Control" + LuwListWhere;

        public const string LuwTableList90 = LuwListColumns + @", CAST(' ' AS CHAR(1)) as Control, Compression" + LuwListWhere;

        public const string LuwTableList100 = LuwListColumns + @", Control, Compression" + LuwListWhere;

        public const string LuwTableList115 = LuwListColumns + @", Control, Compression, TableOrg" + LuwListWhere;

        private const string ZosListColumns = @"select SYSIBM.RTRIM(Name) as Name, SYSIBM.RTRIM(Creator) as Creator, Remarks,
       Type, Status, Auditing, Encoding_Scheme, DataCapture,
       SYSIBM.RTRIM(DBName) as DBName, SYSIBM.RTRIM(TSName) as TSName, CardF, CreatedTS, StatsTime";

        private const string ZosListWhere = @"
  from SysIbm.SysTables
 where Creator = COALESCE(CAST(? AS VARCHAR(128)), Creator)
   and (Type = 'T' or Type = COALESCE(CAST(? AS CHAR(1)), 'T'))
 order by Creator, Name
   for fetch only with UR";

        public const string ZosTableList81 = ZosListColumns + @", CAST(' ' AS CHAR(1)) as Control" + ZosListWhere;

        public const string ZosTableList91 = ZosListColumns + @", CAST(' ' AS CHAR(1)) as Control" + ZosListWhere;

        public const string ZosTableList100 = ZosListColumns + @", Control" + ZosListWhere;

        public const string ZosTableList110 = ZosListColumns + @", Control" + ZosListWhere;

        /// <summary>Clone tables only (type 'C'); the same columns and parameters as the table lists.</summary>
        private const string ZosCloneListWhere = @"
  from SysIbm.SysTables
 where Creator = COALESCE(CAST(? AS VARCHAR(128)), Creator)
   and Type = COALESCE(CAST(? AS CHAR(1)), 'C')
 order by Creator, Name
   for fetch only with UR";

        public const string ZosCloneTableList91 = ZosListColumns + @", CAST(' ' AS CHAR(1)) as Control" + ZosCloneListWhere;

        public const string ZosCloneTableList100 = ZosListColumns + @", Control" + ZosCloneListWhere;

        private const string ZosPropertiesColumns = @"select SYSIBM.RTRIM(Name) as Name, SYSIBM.RTRIM(Creator) as Creator, Type,
       SYSIBM.RTRIM(DBName) as DBName, SYSIBM.RTRIM(TSName) as TSName,
       ColCount, RecLength, CardF, NPages, PctPages, PctRowComp, Status, KeyColumns,
       EditProc, ValidProc, Auditing, DataCapture, Encoding_Scheme,
       SYSIBM.RTRIM(CreatedBy) as CreatedBy, CreatedTS, AlteredTS, StatsTime, Remarks";

        private const string ZosPropertiesWhere = @"
  from SysIbm.SysTables
 where Name = ? and Creator = ?
   for fetch only with UR";

        public const string ZosTableProperties81 = ZosPropertiesColumns + ZosPropertiesWhere;

        public const string ZosTableProperties91 = ZosPropertiesColumns + @", Append" + ZosPropertiesWhere;

        public const string ZosTableProperties100 = ZosPropertiesColumns + @", Append, Control,
       SYSIBM.RTRIM(Versioning_Schema) as Versioning_Schema, SYSIBM.RTRIM(Versioning_Table) as Versioning_Table" + ZosPropertiesWhere;

        public const string ZosTableProperties110 = ZosPropertiesColumns + @", Append, Control,
       SYSIBM.RTRIM(Versioning_Schema) as Versioning_Schema, SYSIBM.RTRIM(Versioning_Table) as Versioning_Table,
       SYSIBM.RTRIM(Archiving_Schema) as Archiving_Schema, SYSIBM.RTRIM(Archiving_Table) as Archiving_Table" + ZosPropertiesWhere;

        /// <summary>The tables this table refers to, and its clone (type 'C') when it has one.</summary>
        public const string ZosTableUsesTable91 = @"
select
  SYSIBM.RTRIM(reftbcreator) as owner, SYSIBM.RTRIM(reftbname) as name, 'Table' as type
  from sysibm.sysrels r
where
  r.creator = :creator and r.tbname = :name

union
select
  SYSIBM.RTRIM(tbcreator) as owner, SYSIBM.RTRIM(tbname) as name, 'Table' as type
from sysibm.systables
where
  creator = :creator and name = :name
  and type = 'C'
  and SYSIBM.RTRIM(tbname) <> ''
order by 3, 1, 2
for fetch only with UR";

        /// <summary>The tables that refer to this table, and the table a clone belongs to.</summary>
        public const string ZosTableUsedByTable91 = @"
select
	SYSIBM.RTRIM(r.Creator) as owner,
	cast(r.TbName as varchar(254)) as name,
	cast('' as varchar(128)) as specificname,
	'Table' as type
from Sysibm.SysRels r
where
	r.RefTbCreator = :creator and r.RefTbName = :name

union
select
  SYSIBM.RTRIM(tbcreator) as owner,
  SYSIBM.RTRIM(tbname) as name,
  cast('' as varchar(128)) as specificname,
  'CloneTable' as type
from sysibm.systables
where
  creator = :creator and name = :name
  and type <> 'C'
  and SYSIBM.RTRIM(tbname) <> ''

order by 4, 1, 2
for fetch only with UR";
    }
}
