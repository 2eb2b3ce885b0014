/*
 * Shows the properties of one QMF query on DB2 for z/OS, read from Q.OBJECT_DIRECTORY joined with
 * Q.OBJECT_REMARKS. The shared Sql is built once in Init, and every instance reuses it with the
 * owner and name from its own location as parameters. Results are shown in a property view
 * control, and each column gets a localized caption.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.Dov;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.QMFQueries
{
  #region Property

  [DB2InitStep(InitPriority.Properties)]
  internal sealed class QMFQueryPropertyTrl : DB2BaseSqlTrl, ITrlHelpTopic
  {
    /// <summary>
    /// The inner join on owner, name and type means that a query with no row in Q.OBJECT_REMARKS
    /// returns no properties at all.
    /// </summary>
    private const string strQMFQueryPropertySQL = 
@"SELECT SYSIBM.RTRIM(OBJ.NAME) AS NAME, SYSIBM.RTRIM(OBJ.OWNER) AS OWNER, OBJ.TYPE, OBJ.SUBTYPE, OBJ.OBJECTLEVEL, OBJ.RESTRICTED, OBJ.MODEL, 
OBJ.CREATED, OBJ.MODIFIED, OBJ.LAST_USED, REM.REMARKS
FROM Q.OBJECT_DIRECTORY OBJ, Q.OBJECT_REMARKS REM
WHERE OBJ.OWNER = REM.OWNER AND OBJ.NAME = REM.NAME AND OBJ.TYPE = REM.TYPE
AND OBJ.TYPE = 'QUERY' AND OBJ.OWNER = ? AND OBJ.NAME = ?
ORDER BY OBJ.OWNER, OBJ.NAME 
FOR FETCH ONLY WITH UR";

    static private Sql sqlQMFQueryProperty;

    public QMFQueryPropertyTrl(string trl, IConnection conn) : base(trl, conn)
    {
      // Until Init has run, the static field is null, so an instance created before that has no
      // query.
      Sql = sqlQMFQueryProperty; //Sql instance needs to be static, set in Init() 
      Name = DB2Captions.Properties;
      TrlParser parser = new TrlParser(trl);
      // The parameters follow the placeholder order: owner from Parser.Schema first, then name
      // from Parser.DatabaseObject.
      Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
    }

    public static void Init()
    {
      sqlQMFQueryProperty = new Sql(typeof(QMFQueryPropertyTrl), "QMFQueryProperty", "QMF Query Property",
          strQMFQueryPropertySQL, "DB2ZOS", "8.1");
    }

    protected override Control GetControl(Control previous)
    {
      BasePropertyViewControl c = BasePropertyViewControl.CheckControl(this, previous); 
      c.Trl = this;
      return c;
    }

    protected override void SetColumnCaptions(FastTable table)
    {
      TrlUtil.SetColumnCaption(table, "OWNER", Global.GetString("Owner"));
      TrlUtil.SetColumnCaption(table, "NAME", Global.GetString("Name"));
      TrlUtil.SetColumnCaption(table, "TYPE", Global.GetString("Type"));
      TrlUtil.SetColumnCaption(table, "SUBTYPE", Global.GetString("Subtype"));
      TrlUtil.SetColumnCaption(table, "OBJECTLEVEL", Global.GetString("Object Level"));
      TrlUtil.SetColumnCaption(table, "RESTRICTED", Global.GetString("Restricted"));
      TrlUtil.SetColumnCaption(table, "MODEL", Global.GetString("Model"));
      TrlUtil.SetColumnCaption(table, "CREATED", Global.GetString("Created"));
      TrlUtil.SetColumnCaption(table, "MODIFIED", Global.GetString("Modified"));
      TrlUtil.SetColumnCaption(table, "LAST_USED", Global.GetString("Last Used"));
      TrlUtil.SetColumnCaption(table, "REMARKS", Global.GetString("Remarks"));
    }

    public string HelpTopic
    {
      get { return "1003"; }
    }

    public string HelpFile
    {
      get { return "Toad.chm"; }
    }
  }

  #endregion
}
