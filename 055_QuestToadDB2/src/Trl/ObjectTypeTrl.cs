/*
 * Finds what kind of object a schema and name refer to by querying the DB2 catalog through the
 * shared CommonSql.ObjectList query. Init adds a z/OS variant and an LUW variant of that query,
 * each tagged with its platform and level. The constructor binds the creator and name. After
 * loading, Type reads the kind from the first result row, and the loaded data is wrapped in a
 * DBObjectLiveCache.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl
{
  public sealed class ObjectTypeTrl : SqlTrl
  {

    /// <summary>
    /// z/OS variant: joins tables, indexes, synonyms, views and packages by UNION, labelling every
    /// SYSTABLES row 'TABLE'.
    /// </summary>
    private static string objectListZos = "With Schemas (CREATOR, NAME, TYPE) as (SELECT SYSIBM.RTRIM(CREATOR) AS SCHEMA, NAME, 'TABLE' FROM sysibm.systables UNION " +
      "SELECT SYSIBM.RTRIM(CREATOR) AS SCHEMA, SYSIBM.RTRIM(NAME) AS NAME, 'INDEX' FROM sysibm.sysindexes UNION " +
      "SELECT SYSIBM.RTRIM(CREATOR) AS SCHEMA, SYSIBM.RTRIM(NAME) AS NAME, 'SYNONYM' FROM sysibm.syssynonyms UNION " +
      "SELECT SYSIBM.RTRIM(CREATOR) AS SCHEMA, SYSIBM.RTRIM(NAME) AS NAME, 'VIEW' FROM sysibm.sysviews UNION " +
      "SELECT SYSIBM.RTRIM(CREATOR) AS SCHEMA, SYSIBM.RTRIM(NAME) AS NAME, 'PACKAGE' FROM sysibm.syspackage) select distinct CREATOR, NAME, TYPE from Schemas where CREATOR = :f1 AND NAME = :f2 order by CREATOR, NAME, TYPE FOR FETCH ONLY WITH UR";

    /// <summary>
    /// LUW variant: the CASE turns the SYSTABLES type code into a readable label, and anything not
    /// listed becomes 'TABLE'.
    /// </summary>
    private static string objectListLUW = @"With Schemas (CREATOR, NAME, TYPE) as (SELECT SYSIBM.RTRIM(CREATOR) AS SCHEMA, NAME, 
              CASE TYPE            
               WHEN 'V' THEN 'VIEW'
               WHEN 'A' THEN 'ALIAS'
               WHEN 'M' THEN 'MQ TABLE'
               WHEN 'G' THEN 'GLOBAL TEMP TABLE'
               WHEN 'X' THEN 'AUXILIARY TABLE'
               ELSE 'TABLE'
              END as Type
            FROM sysibm.systables UNION " +
      "SELECT SYSIBM.RTRIM(CREATOR) AS SCHEMA, SYSIBM.RTRIM(NAME) AS NAME, 'INDEX' FROM sysibm.sysindexes UNION " +
      "SELECT SYSIBM.RTRIM(CREATOR) AS SCHEMA, SYSIBM.RTRIM(NAME) AS NAME, 'VIEW' FROM sysibm.sysviews) select distinct CREATOR, NAME, TYPE from Schemas where CREATOR = :f1 AND NAME = :f2 order by CREATOR, NAME, TYPE FOR FETCH ONLY WITH UR";
    
    public ObjectTypeTrl(string uri, IConnection conn, string creator, string objectName): base(uri, conn)
    {
      sql = CommonSql.ObjectList;
      // Bound to :f1 (CREATOR) and :f2 (NAME) in either variant.
      this.Parameters = new object[] { creator, objectName};
    }

    /// <summary>
    /// Adds both variants to the shared query, so running Init more than once adds them again.
    /// </summary>
    public static void Init()
    {
      CommonSql.ObjectList.Add(ObjectTypeTrl.objectListZos, "DB2ZOS", "8.1");
      CommonSql.ObjectList.Add(ObjectTypeTrl.objectListLUW, "DB2", "8.1");
    }

    protected override object EncapsulateData(object data)
    {
      return new DBObjectLiveCache(this, data);
    }

    /// <summary>
    /// Returns "" when no data has loaded or no rows match. Rows are sorted by CREATOR, NAME, TYPE,
    /// so if one name is both a table and an index the first row, and so the result, is "INDEX".
    /// </summary>
    public string Type
    {
      get
      {
        string result = "";

        if ((this.FastTable != null) && (this.FastTable.Rows.Count > 0))
        {
          result = this.FastTable.Rows[0]["TYPE"].ToString();
        }

        return result.Trim();
      }
    }



  }
}
