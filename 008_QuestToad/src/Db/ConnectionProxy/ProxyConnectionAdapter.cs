/*
 * Fills DataSets and DataTables from SelectCommand by reading its IProxyConnectionReader directly.
 * The reader's column descriptions become DataColumns, and each row's values are added and
 * accepted. Fill(DataSet) and FillSchema walk the result sets with NextResult and add one new
 * table per result, while Fill(DataTable) reads only the first result. Update, GetFillParameters
 * and TableMappings throw NotSupportedException, and MissingMappingAction and MissingSchemaAction
 * are stored but not read here.
 */
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db.ConnectionProxy
{
  public abstract class ProxyConnectionAdapter : IDbDataAdapter, IDataAdapter
  {
    public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
    {
      var result = new List<DataTable>();
      // SelectCommand must return a reader implementing IProxyConnectionReader, or this cast
      // throws InvalidCastException.
      using (var reader = (IProxyConnectionReader)SelectCommand.ExecuteReader())
      {
        do
        {
          var cols = reader.GetColumns();
          var table = dataSet.Tables.Add();
          // FillSchema only adds columns. The reader's rows are skipped, and NextResult moves on
          // to the next result set.
          try
          {
            table.BeginLoadData();
            foreach (var col in cols)
              table.Columns.Add(col.GetDataColumn());
          }
          finally
          {
            table.EndLoadData();
          }
          result.Add(table);
        } while (reader.NextResult());
      }
      return result.ToArray();
    }

    public int Fill(DataTable table)
    {
      var rowsFilled = 0;
      using(var reader = (IProxyConnectionReader) SelectCommand.ExecuteReader())
      {
        var cols = reader.GetColumns();
        table.BeginLoadData();
        // Reset clears the table's existing columns and rows before the reader's columns are
        // added, so the table holds only this query's result.
        table.Reset();
        try
        {
          foreach (var col in cols)
            table.Columns.Add(col.GetDataColumn());
          while (reader.Read())
          {
            rowsFilled++;
            var values = new object[reader.FieldCount];
            reader.GetValues(values);
            // AcceptChanges marks each loaded row Unchanged, so the filled table reports no
            // pending changes.
            table.Rows.Add(values).AcceptChanges();
          }
        }
        finally
        {
          table.EndLoadData();
        }
      }
      return rowsFilled;
    }

    public int Fill(DataSet dataSet)
    {
      // The count sums rows over all result sets; for example, 3 rows followed by 2 rows returns
      // 5.
      var rowsFilled = 0;
      using (var reader = (IProxyConnectionReader)SelectCommand.ExecuteReader())
      {
        do
        {
          var cols = reader.GetColumns();
          var table = dataSet.Tables.Add();
          try
          {
            table.BeginLoadData();
            foreach(var col in cols)
              table.Columns.Add(col.GetDataColumn());
            while (reader.Read())
            {
              rowsFilled++;
              var values = new object[reader.FieldCount];
              reader.GetValues(values);
              table.Rows.Add(values).AcceptChanges();
            }
          }
          finally
          {
            table.EndLoadData();
          }
        } while (reader.NextResult());
      }
      return rowsFilled;
    }
    public IDataParameter[] GetFillParameters()
    {
      throw new System.NotSupportedException();
    }

    public int Update(DataSet dataSet)
    {
      throw new System.NotSupportedException();
    }

    public MissingMappingAction MissingMappingAction { get; set; }
    public MissingSchemaAction MissingSchemaAction { get; set; }

    public ITableMappingCollection TableMappings
    {
      get { throw new System.NotSupportedException(); }
    }

    public IDbCommand SelectCommand { get; set; }
    public IDbCommand InsertCommand { get; set; }
    public IDbCommand UpdateCommand { get; set; }
    public IDbCommand DeleteCommand { get; set; }
    public abstract ProxyConnectionCommandBuilder CreateCommandBuilder();
  }
}
