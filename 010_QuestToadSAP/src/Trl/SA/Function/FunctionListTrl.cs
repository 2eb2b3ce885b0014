/*
 * Lists the functions of one database. The constructor binds Sql to the shared
 * CommonSql.ListFunctions, which the static Init fills with the same query for SQLAnywhere from
 * 9.0.0 and IQ from 12.7.0. The base class runs that query and calls CreateTrl once per row.
 * CreateTrl reads the row by column position into a FunctionTrl with a FunctionData, and marks a
 * function as a system object when its owner is in the connection filter.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Prv;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.SAP.Trl.SA.Function {

  public sealed class FunctionListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlListSource, ISupportScheduleJob {

    /// <summary>
    /// Database name handed to every FunctionTrl that CreateTrl builds.
    /// </summary>
    private readonly string _database;

    public FunctionListTrl(string database, IConnection conn)
        : base(TrlStrings.CreateNewStringTrl(typeof(FunctionListTrl), database, null, null, null, conn), conn) {
      _database = database;
      // The statement set is static and holds queries only after Init has added them, so Init has
      // to run before any rows can be listed.
      Sql = CommonSql.ListFunctions;
    }

    /// <summary>
    /// Creating a new instance of function trl from toad provider
    /// </summary>
    /// <param name="row">contains the current used row by the creator trl from toad</param>
    /// <returns>specific function trl</returns>
    protected override ITrl CreateTrl(FastRow row) {
      // The column ordering must be the same as in the Sql query !!!
      string functionName = string.Empty;
      string ownerName    = string.Empty;
      int functionID      = 0;
      string dialect      = string.Empty;

      // Positions follow the SELECT: 0 is name, 1 proc_id, 2 owner and 3 dialect; a null cell
      // leaves the empty default in place.
      if (row[0] != null)
        functionName = row[0].ToString();     

      // TryParse leaves functionID at 0 when the text is not an integer.
      if (row[1] != null)
        int.TryParse(row[1].ToString(), out functionID);

      if (row[2] != null)
        ownerName = row[2].ToString();

      // The dialect column is NULL for definitions over 65535 characters, because its IF has no
      // ELSE, so DBNull is skipped here too and dialect stays empty.
      if ((row[3] != null) && (row[3] != System.DBNull.Value))
        dialect = row[3].ToString();

      FunctionData functionData = new FunctionData {
        Dialect    = dialect
      };

      FunctionTrl trl = new FunctionTrl(_database, functionName, ownerName, functionData, Connection);
      trl.FunctionID = functionID;
      // The cast throws InvalidCastException if ConnectOptions is not a SybaseConnectMediator.
      if ( ((SybaseConnectMediator)Connection.ConnectOptions).Filter.Contains(ownerName) )
        trl.SystemObject = true;

      return trl;
    }

    // this init must be CALLED before any of the ToadSAPProvider method 
    public static void Init() {
      // The three-argument IFNULL yields 'N' when no SYSPROCPARM row with parm_type 4 was joined
      // and 'Y' otherwise, so only procedures that have such a row are listed.
      CommonSql.ListFunctions.Add(@"SELECT P.proc_name as name,
                                             P.proc_id, 
                                             user_name(P.creator) as owner,        
                                             IF LENGTH( P.proc_defn ) <= 65535 THEN SQLDIALECT( P.proc_defn ) ENDIF AS dialect
                                      FROM SYS.SYSPROCEDURE P 
                                      LEFT OUTER JOIN SYS.SYSPROCPARM M ON M.proc_id = P.proc_id AND M.parm_type = 4
                                      WHERE IFNULL( M.parm_id, 'N', 'Y' ) = 'Y'
                                      ORDER BY P.proc_name;", "SQLAnywhere", "9.0.0");
      CommonSql.ListFunctions.Add(@"SELECT P.proc_name as name,
                                             P.proc_id, 
                                             user_name(P.creator) as owner,        
                                             IF LENGTH( P.proc_defn ) <= 65535 THEN SQLDIALECT( P.proc_defn ) ENDIF AS dialect
                                      FROM SYS.SYSPROCEDURE P 
                                      LEFT OUTER JOIN SYS.SYSPROCPARM M ON M.proc_id = P.proc_id AND M.parm_type = 4
                                      WHERE IFNULL( M.parm_id, 'N', 'Y' ) = 'Y'
                                      ORDER BY P.proc_name;", "IQ", "12.7.0");
    }

    public int ImageIndex
    {
      get { return (int)IconHelper.SybaseImage.FunctionIndex; }
    }

    public int SelectedImageIndex
    {
      get { return (int)IconHelper.SybaseImage.FunctionIndex; }
    }

    public int StateImageIndex
    {
      get { return -1; }
    }

    public override String Description
    {
      get { return Global.GetString("List of Functions"); }
    }

    public override String Name
    {
      get { return Global.GetString("Functions"); }
    }

    public bool InSchema
    {
      get { return true; }
    }

    public string ParentDescription { get { return null; } }
    public string SubFolder { get { return null; } }

    /// <summary>
    /// Wraps loaded list data in a DBObjectLiveCache bound to this list.
    /// </summary>
    protected override object EncapsulateData(object data) {
      return new DBObjectLiveCache(this, data);
    }

    public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable {
      get {
        System.Collections.Generic.List<TrlExtraColumn> result = new System.Collections.Generic.List<TrlExtraColumn>(1);
        // A new list is built on every read; the key "2" matches the owner column's position in
        // the query.
        result.Add(new SimpleExtraColumn(Global.GetString("Owner"), "2", true));
        return result;
      }
    }

    public bool Sources { get { return true; } }

    public string Caption { get { return Name; } }

    public string DeeperTrlLocation { get { return null; } }

    public bool IsSupportScheduleJob() { return true; }
  }
}
