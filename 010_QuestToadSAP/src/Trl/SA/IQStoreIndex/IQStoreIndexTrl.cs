/*
 * Represents one IQ store index and produces its create, drop and rebuild SQL through
 * SASqlBuilder, with dependency views through ObjectDependencyTrl. Most values come from the
 * IQStoreIndexData that the list built. The create script, however, loads the index list again and
 * takes columns and uniqueness from the row with this name. Drop SQL takes the table and owner
 * from the parser extras instead. Init registers a per-name detail query in SqlIQStoreIndexInfo.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Prv;
using Quest.Toad.SAP.Doe;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Dependency;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.SAP.Trl.SA.IQStoreIndex {
  /// <summary>
  /// Index specific information
  /// </summary>
  public sealed class IQStoreIndexTrl : BaseDatabaseObjectWithSourceTrl, ICloneable, ITrlDrop, IIndexRebuildSQLGenerator, ITrlDependencies, ISupportScheduleJob {

    public IQStoreIndexTrl(string database, string indexName, string owner, string tableName, Object indexData, IConnection conn)
        : base(TrlStrings.CreateNewStringTrl(typeof(IQStoreIndexTrl), database, indexName, owner, tableName, null, indexData, conn), conn) {
      // The cast throws if indexData is not an IQStoreIndexData.
      _indexData = (IQStoreIndexData)indexData;
    }

    IQStoreIndexData _indexData;
    public IQStoreIndexData IndexData { get { return _indexData; } }


    string _subFolder;
    public override string SubFolder { get { return _subFolder; } set { _subFolder = value; } }

    public override String Description
    {
      get
      {
        return Global.GetString("Index - ") + Parser.DatabaseObject;
      }
    }
    public override TrlCollection GetTrls() {
      // Returns the base tabs with nothing added.
      TrlCollection tabs = base.GetTrls();                 
      return tabs;
    }

    public static void Init()
    {
      StringBuilder data = new StringBuilder();

      data.AppendLine("SELECT  ");
      data.AppendLine("I.index_id, I.table_id, T.creator, I.object_id,    ");
      data.AppendLine("I.index_name,T.table_name,U.user_name, T.table_type, ");
      data.AppendLine("I.index_category, LIST( C.column_name, ', ' ORDER BY X.sequence ) AS \"columns\",         ");
      data.AppendLine(@"case I.""unique"" when 4 then 'No' else 'Yes' end ""unique"", ");
      data.AppendLine("D.file_id, D.dbspace_name,    ");
      data.AppendLine(@"IF T.clustered_index_id IS NOT NULL AND T.clustered_index_id = I.index_id THEN 'Yes' ELSE 'No' ENDIF AS ""clustered"",   ");
      data.AppendLine("NULL, R.remarks    ");
      data.AppendLine("FROM SYS.SYSIDX I LEFT OUTER JOIN SYS.SYSCONSTRAINT N ON N.ref_object_id = I.object_id    ");
      data.AppendLine("JOIN SYS.SYSTAB T ON T.table_id = I.table_id AND T.table_type IN ( 1, 2, 3 )    ");
      data.AppendLine("JOIN SYS.SYSUSER U ON U.user_id = T.creator    ");
      data.AppendLine("LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id    ");
      data.AppendLine("JOIN SYS.SYSIDXCOL X ON X.table_id = I.table_id AND X.index_id = I.index_id    ");
      data.AppendLine("JOIN SYS.SYSTABCOL C ON C.table_id = X.table_id AND C.column_id = X.column_id    ");
      data.AppendLine("LEFT OUTER JOIN SYS.SYSFILE D ON D.file_id = I.file_id AND I.phys_index_id IS NOT NULL    ");
      data.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = I.object_id    ");
      data.AppendLine("WHERE /*I.index_category = 3 AND (I.\"unique\" = 1 OR I.\"unique\" = 4) AND T.server_type = 1 AND  I.index_category IN ( 1, 2, 3 )   ");
      data.AppendLine("and*/ I.index_name = {{StringQuote(?)}}  ");
      data.AppendLine("GROUP BY I.index_id, I.phys_index_id, N.constraint_id, I.table_id, T.creator,    ");
      data.AppendLine("I.object_id, I.index_name, N.constraint_name, T.table_name, U.user_name, T.table_type,   ");
      data.AppendLine("P.existing_obj, I.index_category, I.\"unique\",     ");
      data.AppendLine("D.file_id, D.dbspace_name, \"clustered\", R.remarks  ");
      data.AppendLine("ORDER BY I.index_name, T.table_name, U.user_name, I.index_category;  ");

      // Registered for both server kinds from 12.0.0.
      SqlIQStoreIndexInfo.Add(data.ToString(), "IQ", "12.0.0");
      SqlIQStoreIndexInfo.Add(data.ToString(), "SQLAnywhere", "12.0.0");
    }
    
    public override int ImageIndex
    {
      get { return (int)IconHelper.SybaseImage.ObjectIndex; }
    }

    public object Clone() {
      // Passes Extra[0] as the owner and Extra[2] as the table, and hands over the same IndexData
      // object, so the clone shares it.
      return new IQStoreIndexTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), Parser.Extra[2].ToString(), IndexData, Connection);
    }

    protected override string GetTrlSource() {
      // A fresh list, built with Parser.DatabaseObject as the database, supplies the rows.
      // FindFirstRow takes the first row with this name, so when several tables have an index of
      // this name, the one first in the query's table and owner order is used.
      IQStoreIndexListTrl listIndexTrl = new IQStoreIndexListTrl(Parser.DatabaseObject, Connection);
      FastTable dt = (FastTable)((CachedTrl)listIndexTrl).Data;
      FastRow rowData = dt.FindFirstRow("index_name", Name);

      string concatenated_columns = rowData["columns"].ToString();
      // The text is split on commas as in the list, so names after the first keep a leading space.
      string[] columns = concatenated_columns.Split(',');
      string result;

      var sqlBuilder = new SASqlBuilder(Connection) { Batch = false };
      string indexName = Name;
      string tableName = IndexData.TableName;
      string owner = IndexData.Owner;
      string index_type = IndexData.IndexType;
      string dbspaceName = IndexData.DBSpaceName;
      string DelimitedBy = IndexData.DelimitedBy;
      string[] collumns = columns;
      // The block size is fixed at 100000 for every generated script.
      int blockSize = 100000;
      int Limit = IndexData.Limit;
      String Delimiters = DelimitedBy;

      Boolean Unique = false;
      
      // Only "unique index" and "unique constraint" count here. An index listed as "WITH NULLS NOT
      // DISTINCT" is therefore scripted as not unique, even though its UniqueIndex is true.
      Unique = (rowData["unique"].ToString() == "unique index") ||
                (rowData["unique"].ToString() == "unique constraint");

      sqlBuilder.CreateIQOrSAIndex(this, indexName, index_type, blockSize, owner, tableName, collumns, dbspaceName, Delimiters, Limit, Unique);

      result = sqlBuilder.ToString();

      return result;

    }

    public bool IsSupportScheduleJob() { return true; }

    public string GetDropSql(object options) {
      // Uses Global.CurrentConnection rather than this object's Connection, with Batch on.
      var sqlBuilder = new SASqlBuilder(Global.CurrentConnection) { Batch = true };

      // Extra[2] is passed as the table and Extra[0] as the owner, the same slots that Clone
      // reads.
      sqlBuilder.DropIQOrSAIndex(this.Name, Parser.Extra[2], Parser.Extra[0]);

      return sqlBuilder.ToString();
    }

    public ITrl[] GetDropExtraTrls(object options) {
      return null;
    }
    public string GenerateRebuildSQL() {
      var sqlBuilder = new SASqlBuilder(Connection) { Batch = true };
      // Columns, table and owner come from the data captured when the list was loaded, not from a
      // fresh query.
      string[] columns = IndexData.Columns;
      string name = Name;
      string table = IndexData.TableName;
      string owner = IndexData.Owner;

      sqlBuilder.RebuildIQStoreIndex( name, table, owner, columns );

      return sqlBuilder.ToString();
    }

    public ObjectDependencyTrl DependUsesTrl
    {
      // Each read creates a new ObjectDependencyTrl of kind IQIndex, and GetDependUses and
      // GetDependUsedBy query through such fresh objects.
      get { return new ObjectDependencyTrl(this, Connection, ObjDependency.IQIndex, DependencyType.DependUses); }
    }

    public ObjectDependencyTrl DependUsedByTrl
    {
      get { return new ObjectDependencyTrl(this, Connection, ObjDependency.IQIndex, DependencyType.DependUsedBy); }
    }

    public TrlCollection GetDependUses() {
      return DependUsesTrl.GetDependences();
    }

    public TrlCollection GetDependUsedBy() {
      return DependUsedByTrl.GetDependences();
    }

    /// <summary>
    /// Filled by Init, and empty until Init has run.
    /// </summary>
    public static readonly Sql SqlIQStoreIndexInfo = new Sql(typeof(IQStoreIndexTrl), "SqlIQStoreIndexInfo", "Retrieving detail information of index");
  }
}
