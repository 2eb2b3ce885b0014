/*
 * Shows a procedure's parameters with an added In/Out column. After the base class loads the rows,
 * a string column is inserted just before SPParameterType. Each row's In/Out value is then derived
 * from that row's SPParameterType value through ConvertUtils. All of this runs inside a load-data
 * bracket that is accepted and closed in finally.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Trl.ColumnDefinitions;
using Quest.Toad.Teradata.Trl.TdBaseTrls;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.Utils;


namespace Quest.Toad.Teradata.Trl.Procedures
{
  public class ProcedureParamListTrl : TdBaseParamListTrl
  {
    private readonly string colParamTypeName = "SPParameterType";
    private readonly string colInOutName = "In_Out";

    #region constructors

    public ProcedureParamListTrl(string location, IConnection connection)
      : base(location, connection)
    {
    }

    #endregion constructors

    #region overrides

    protected override void OnQueryDone(object sender)
    {
      FastTable table = FastTable;
      table.BeginLoadData();
      try
      {
        base.OnQueryDone(sender);

        // Inserting at the index of SPParameterType places In/Out directly before it. For example,
        // if SPParameterType sits at index 3, In/Out takes index 3 and SPParameterType moves to 4.
        int index = table.Columns.IndexOf(colParamTypeName);

        FastColumn column = new FastColumn(colInOutName, typeof(string));
        column.Caption = "In/Out";
        table.Columns.Insert(index, column);

        foreach (FastRow row in table.Rows)
        {
          // The value is read as a string and converted per row. The mapping itself lives in
          // ConvertUtils.GetParamTypeForProcedure.
          row[colInOutName] = ConvertUtils.GetParamTypeForProcedure(((string)row[colParamTypeName]));
        }
      }
      finally
      {
        table.AcceptChanges();
        table.EndLoadData();
      }
    }
    #endregion overrides
  }
}
