/*
 * Lists the IQ store indexes of a database. The constructor binds Sql to the static
 * SqlListIQStoreIndexes, which Init fills with one query for both IQ from 12.7.0 and SQLAnywhere
 * from 9.0.0. For each result row, CreateTrl reads columns by name into an IQStoreIndexData and
 * builds an IQStoreIndexTrl from it. IQStoreIndexTrl also creates this list to look up its own row
 * when it writes its create script.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Prv;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Text;

namespace Quest.Toad.SAP.Trl.SA.IQStoreIndex {

  public sealed class IQStoreIndexListTrl: BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ISupportScheduleJob {

    /// <summary>
    /// Database name handed to every IQStoreIndexTrl that CreateTrl builds.
    /// </summary>
    private readonly string _database;

    public IQStoreIndexListTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(IQStoreIndexListTrl), database, null, null, null, conn), conn) {
      _database = database;
      Sql = SqlListIQStoreIndexes;
    }

    protected override ITrl CreateTrl(FastRow row) {

      string index_name = string.Empty;
      string table_name = string.Empty;      
      string owner= string.Empty;
      bool unique = false;

      string dbspace = string.Empty;
      string remarks = string.Empty;
      string index_type = string.Empty;
      string[] columns = null;
      string delimited_by = string.Empty;
      int limit = 0;

      // Cells are read by column name, so the query's column order does not matter here, unlike
      // for ExtraColumnsAvailable.
      if (row["index_name"] != null)
        index_name = row["index_name"].ToString();

      if (row["table_name"] != null)
        table_name = row["table_name"].ToString();     

      if (row["user_name"] != null)   
        owner = row["user_name"].ToString();

      // The query returns text such as "unique index" rather than "true" or "false", so the text is
      // matched against the labels of the unique kinds.
      if (row["unique"] != null) {
        string uniqueText = row["unique"].ToString();
        // For example, "non-unique index", "reserved" or the fallback "I" give false, while "WITH
        // NULLS NOT DISTINCT" counts as unique.
        unique = uniqueText == "unique index" || uniqueText == "unique constraint" || uniqueText == "WITH NULLS NOT DISTINCT";
      }

      // If a NULL from a left join arrives as DBNull.Value, it passes the null check and ToString
      // gives an empty string.
      if (row["dbspace_name"] != null) {
        dbspace = row["dbspace_name"].ToString();
      }

      if (row["remarks"] != null) {
        remarks = row["remarks"].ToString();
      }

      if (row["index_type"] != null) {
        index_type = row["index_type"].ToString();
      }

      if (row["columns"] != null) {
        var concatenated_columns = row["columns"].ToString();
        // The query joins names with ", ", so "a, b" splits into "a" and " b", the second with a
        // leading space.
        columns = concatenated_columns.Split(',');
      }

      if (row["delimited_by"] != null) {
        delimited_by = row["delimited_by"].ToString();
      }

      if (row["limit"] != null) {        
        // limit stays 0 when the text is empty or not an integer.
        int.TryParse(row["limit"].ToString(),out limit);
      }

      // Clustered, identity, create date and the other flags are not set from the row and keep
      // their defaults.
      IQStoreIndexData iqStoreIndexData = new IQStoreIndexData {        
        UniqueIndex = unique,
        DBSpaceName = dbspace,
        TableName = table_name,
        Owner = owner,
        Comment = remarks,
        IndexType = index_type,
        Columns = columns,
        DelimitedBy = delimited_by,
        Limit = limit
      };          

      ITrl trl = new IQStoreIndexTrl(_database, index_name, owner, table_name, iqStoreIndexData, Connection);      
      return trl;
    }

    public static void Init()
    {     
      StringBuilder sql = new StringBuilder();

      // The inner query groups index columns into one row per index, with LIST joining the names
      // in key sequence. Its CASE turns the numeric unique code into the text that CreateTrl
      // matches, and the outer select only sorts by name, table, owner and category. The WHERE
      // keeps table types 1 and 3, drops index category 4 and FP indexes, and keeps unique code 2
      // only when the IQ index owner is 'IQ'.
      sql.AppendLine(@"select * from ( 
                            SELECT  
                            I.index_name,I.index_id, T.table_name,U.user_name, 
                            case I.""unique""
                            when 1 then 'unique index'
                            when 2 then 'unique constraint'
                            when 3 then 'reserved'
                            when 4 then 'non-unique index'
                            when 5 then 'WITH NULLS NOT DISTINCT'
                            else 'I'
                            end as ""unique"", 
                            IF T.clustered_index_id IS NOT NULL AND T.clustered_index_id = I.index_id THEN 'Y' ELSE 'N' ENDIF AS ""clustered"", 
                            LIST( C.column_name, ', ' ORDER BY X.sequence ) AS ""columns"",  
                            I.phys_index_id, N.constraint_id, I.table_id,   
                            T.creator, I.object_id,  N.constraint_name,  
                            T.table_type, P.existing_obj, I.index_category, 
                            NULL AS p_columns, 
                            D.dbspace_id, D.dbspace_name,     
                            10 as ""hash_limit"", R.remarks, Q.delimited_by, Q.limit ,II.index_type 
                            FROM SYS.SYSIDX I JOIN SYS.SYSIQIDX II on I.table_id = II.table_id and I.index_id = II.index_id   
                            LEFT OUTER JOIN SYS.SYSCONSTRAINT N ON N.ref_object_id = I.object_id   
                            JOIN SYS.SYSTAB T ON T.table_id = I.table_id   
                            JOIN SYS.SYSUSER U ON U.user_id = T.creator   
                            LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id   
                            JOIN SYS.SYSIDXCOL X ON X.table_id = I.table_id AND X.index_id = I.index_id   
                            JOIN SYS.SYSTABCOL C ON C.table_id = X.table_id AND C.column_id = X.column_id   
                            LEFT OUTER JOIN SYS.SYSDBSPACE D ON D.dbspace_id = I.dbspace_id   
                            LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = I.object_id   
                            LEFT OUTER JOIN SYS.SYSIQTABLE IT    
                            LEFT OUTER JOIN SYS.SYSIQINDEX Q ON Q.table_id=T.table_id AND Q.index_id = I.index_id    
                            WHERE (I.index_category <> 4)  AND (I.""unique"" <> 2 or II.index_owner = 'IQ')  AND T.table_type IN ( 1, 3 ) AND II.index_type <> 'FP'    
                            GROUP BY I.index_id, I.phys_index_id, N.constraint_id, I.table_id, T.creator, I.object_id, I.index_name,   
                            N.constraint_name, T.table_name, U.user_name, T.table_type, P.existing_obj, I.index_category, I.""unique"",    
                            D.dbspace_id, D.dbspace_name, ""clustered"", ""hash_limit"", R.remarks, Q.delimited_by,    
                            Q.limit, II.index_type, II.index_owner   
                            ) 
                            a 
                            ORDER BY index_name,table_name,user_name, index_category; ");
      // The same text is registered under both server kinds.
      SqlListIQStoreIndexes.Add(sql.ToString(), "IQ", "12.7.0");
      SqlListIQStoreIndexes.Add(sql.ToString(), "SQLAnywhere", "9.0.0");

    }

    public int ImageIndex
    {
      get { return (int)IconHelper.SybaseImage.ObjectIndex; }
    }

    public int SelectedImageIndex
    {
      // Follows ImageIndex, so the selected icon matches the normal one.
      get { return ImageIndex; }
    }

    public int StateImageIndex
    {
      get { return -1; }
    }

    public override String Description
    {
      get { return Global.GetString("List of IQ store Indexes"); }
    }

    public override String Name
    {
      get { return Global.GetString("IQ Store Indexes"); }
    }  

    public bool InSchema
    {
      get { return true; }
    }

    public string ParentDescription { get { return null; } }
    public string SubFolder { get { return null; } }

    protected override object EncapsulateData(object data) {
      // Wraps loaded list data in a DBObjectLiveCache bound to this list.
      return new DBObjectLiveCache(this, data);
    }

    /// <summary>
    /// Shared statement set that every instance uses as Sql; it stays empty until Init adds the
    /// query.
    /// </summary>
    public static readonly Sql SqlListIQStoreIndexes = new Sql(typeof(IQStoreIndexListTrl), "SqlListIQStoreIndexes", "List IQ store indexes");


    public List<TrlExtraColumn> ExtraColumnsAvailable
    {
      get
      {

        // The keys "2", "3" and "4" match the positions of table_name, user_name and unique in the
        // inner select; only Table passes true as the third argument.
        List<TrlExtraColumn> result = new List<TrlExtraColumn>();
        result.Add(new SimpleExtraColumn(Global.GetString("Table"), "2", true));
        result.Add(new SimpleExtraColumn(Global.GetString("Owner"), "3", false));
        result.Add(new SimpleExtraColumn(Global.GetString("Unique"), "4", false));

        return result;

      }
    }

    public bool IsSupportScheduleJob() { return true; }
  }
}
