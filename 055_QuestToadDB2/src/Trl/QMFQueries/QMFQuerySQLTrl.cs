/*
 * Fetches the stored pieces of one QMF query from Q.OBJECT_DATA on DB2 for z/OS, together with the
 * system EBCDIC CCSID. When the rows arrive, Done adds two string columns and passes the table to
 * DBSQLStmtBuilder_ZOS to build the statement. The result is shown in a QmfQueryViewControl.
 */
using System;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.QMFQueries
{
  [DB2InitStep(InitPriority.Properties)]
  public sealed class QMFQuerySQLTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlHelpTopic
  {
    static private Sql sqlSQLs;

    public QMFQuerySQLTrl(string trl, IConnection conn) : base(trl, conn)
    {
      Sql = sqlSQLs; //Sql instance needs to be static, set in Init() 
      Name = Global.GetString("SQL");
      Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
    }

    public static void Init()
    {
      sqlSQLs = new Sql(typeof(QMFQuerySQLTrl), "ShowQMFSQLStatement", "Show SQL from a QMF Query",
          strSQL, "DB2ZOS", "8.1");
    }

    protected override void Done(object sender, EventArgs args)
    {
      DecodeStatement(FastTable);
      base.Done(sender, args);
    }

    private void DecodeStatement(FastTable table)
    {
      table.BeginLoadData();
      FastColumn column1 = new FastColumn("TEXT", Type.GetType("System.String"));
      FastColumn column2 = new FastColumn("SHOTTEXT", Type.GetType("System.String"));
      // Only SHOTTEXT gets a caption, SQL; TEXT keeps its column name.
      column2.Caption = Global.GetString("SQL");
      table.Columns.Add(column1);
      table.Columns.Add(column2);
      table.AcceptChanges();

      DBSQLStmtBuilder_ZOS childObj = new DBSQLStmtBuilder_ZOS("QMFQUERY", table);
      childObj.BuildQmfQuery();

      table.EndLoadData();
    }

    /// <summary>
    /// A previous QmfQueryViewControl is reused and bound to this node; any other control is
    /// replaced with a new one.
    /// </summary>
    public override Control Show(Control previous)
    {
      QmfQueryViewControl p;
      if (previous is QmfQueryViewControl)
        p = (QmfQueryViewControl) previous;
      else
        p = new QmfQueryViewControl();

      p.Trl = this;

      return p;
    }

    Control ITrlShow.Show()
    {
      return Show(null);
    }

    public string HelpTopic
    {
      get { return "1010"; }
    }

    public string HelpFile
    {
      get { return "Toad.chm"; }
    }

    /// <summary>
    /// Rows are ordered by SEQ so the APPLDATA pieces come back in order, and the CCSID variable is
    /// cast to varchar(32).
    /// </summary>
    private static string strSQL =
@"SELECT OWNER, SEQ, APPLDATA,
CAST(GETVARIABLE('SYSIBM.SYSTEM_EBCDIC_CCSID') as varchar(32)) as EBCDIC_CCSIDS
FROM Q.OBJECT_DATA
WHERE TYPE = 'QUERY' AND OWNER = ? AND NAME = ? 
ORDER BY SEQ
FOR FETCH ONLY WITH UR";
  }

}
