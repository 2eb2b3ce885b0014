/*
 * Runs the REORGCHK table or index statistics procedure for a scope and turns each result row into
 * a graded exceptions object. GetTableExceptions and GetIndexExceptions call ExecReorgChkCommand
 * and hand each row to the matching reader, whose extension method fills and grades the object.
 * They dispose the returned table after reading it. The connection is fixed at construction and
 * shared by every call.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions
{
  //Finds which objects require reorg.
  //This service is using the REORGCHK admin stored procedure.
  public class ReorgCheckService
  {
    private readonly IConnection connection;

    /// <summary>
    /// A null connection is accepted here and is only rejected when a command is run.
    /// </summary>
    public ReorgCheckService(IConnection connection)
    {
      this.connection = connection;
    }

    public List<TableExceptions> GetTableExceptions(string schema, string tableName = null)
    {
      List<TableExceptions> collection = new List<TableExceptions>();
      using (FastTable table = this.ExecReorgChkCommand(schema, tableName, true))
      {
        // Rows are walked from last to first, so the returned list is in the reverse of the
        // procedure's row order; GetIndexExceptions does the same.
        for(int i = table.Rows.Count - 1; i >= 0; i--)
        {
          FastRow row = table.Rows[i];
          TableExceptions tableException = new TableExceptions();
          ReorgCheckTableExceptionsReader.AssingValuesFromReorgCheckCommand(tableException, row);
          collection.Add(tableException);
        }
      }
      return collection;
    }

    public List<IndexExceptions> GetIndexExceptions(string schema, string tableName = null)
    {
      List<IndexExceptions> collection = new List<IndexExceptions>();
      using (FastTable table = this.ExecReorgChkCommand(schema, tableName, false))
      {
        for (int i = table.Rows.Count - 1; i >= 0; i--)
        {
          FastRow row = table.Rows[i];
          IndexExceptions indexException = new IndexExceptions();
          ReorgCheckIndexExceptionsReader.AssingValuesFromReorgCheckCommand(indexException, row);
          collection.Add(indexException);
        }
      }
      return collection;
    }

    /// <summary>
    /// Chooses the procedure scope from the arguments. Both empty gives type 'T' with ALL, a schema
    /// alone gives 'S' with the quoted schema, and schema plus name gives 'T' with "schema"."name".
    /// Example: GetIndexExceptions("APP") runs CALL REORGCHK_IX_STATS(?, ?) with 'S' and the quoted
    /// APP. The caller owns the returned table and should dispose it, as both Get methods do.
    /// </summary>
    public FastTable ExecReorgChkCommand(string objSchema, string objName = null, bool tabStats = true)
    {
      // A null schema throws, while an empty schema is allowed and can select the ALL scope.
      if (objSchema == null) throw new ArgumentNullException("objSchema");
      if (this.connection == null) throw new ArgumentNullException("connection");
      
      char chType;
      string strObjectnames;
      if (string.IsNullOrEmpty(objSchema) && string.IsNullOrEmpty(objName))
      {
        chType = 'T';
        strObjectnames = "ALL";
      }
      else if(string.IsNullOrEmpty(objName)){
        chType = 'S';
        strObjectnames = DB2TrlParser.DoubleQuote(objSchema);
      }
      else{
        chType = 'T';
        strObjectnames = DB2TrlParser.DoubleQuote(objSchema) + "." + DB2TrlParser.DoubleQuote(objName);
      }
      
      string objectStatsCommand = string.Format("CALL REORGCHK_{0}_STATS(?, ?)", tabStats ? "TB" : "IX");
      
      Db.ConnectionType connType = ConnectionType.Default;
      var reorgChkCommand = this.connection.Adapter(connType, objectStatsCommand, new object[] { chType, strObjectnames });
      FastTable table = new FastTable();
      reorgChkCommand.Fill(table);
      return table;
    }

  }
}
