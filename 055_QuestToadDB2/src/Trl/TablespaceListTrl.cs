/*
 * Lists tablespaces for either DB2 LUW or z/OS. Init registers one text per connection type on a
 * single Sql, and the constructor binds that Sql, so Init must run before any instance exists. The
 * connection type also selects the help page and the filter description class, and results are
 * wrapped in a FilterLiveCache bound to this trl.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.Filter;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl {

  public class TablespaceListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic
  {
    private DB2ToadConnection m_DB2Connection;

    private static Sql sqlTablespaces;

    public TablespaceListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
    {
      // The cast throws InvalidCastException if conn is not a DB2ToadConnection.
      m_DB2Connection = (DB2ToadConnection)conn;
      Sql = sqlTablespaces;
    }

    public TablespaceListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
    {
    }

    public static void Init()
    {
      // The text fields are declared further down, but static field initializers run before Init
      // reads them, so their place in the file does not matter; "DB2" gets the LUW text and
      // "DB2ZOS" the z/OS text.
      sqlTablespaces = new Sql(typeof(TablespaceListTrl), "TablespaceList", "All database tablespaces", strTableSpaces, "DB2", "8.1");
      sqlTablespaces.Add(strTableSpaces_zOS, "DB2ZOS", "8.1");
    }

    public override string Name
    {
      get { return DB2Captions.Tablespaces; }
    }

    protected override object EncapsulateData(object data)
    {
      return new FilterLiveCache(this, data);
    }

    #region ITrlImages Members

    public int ImageIndex
    {
      get { return (int)Common.DB2Images.Tablespace; }
    }

    public int SelectedImageIndex
    {
      get { return ImageIndex; }
    }

    public int StateImageIndex
    {
      get { return -1; }
    }

    #endregion

    #region ITrlType Members

    public bool InSchema
    {
      get { return false; }
    }

    public string ParentDescription
    {
      get { return null; }
    }

    public string SubFolder
    {
      get { return null; }
    }

    #endregion

    #region ITrlHelpTopic Members

    /// <summary>
    /// Help Topic.
    /// </summary>
    public string HelpTopic
    {
      get
      {
        // Any connection type other than "DB2ZOS" gets the LUW page.
        if (this.Connection.Type == "DB2ZOS")
        {
          return @"Tablespaces\zOS_Tablespaces.htm";
        }
        else
        {
          return @"Tablespaces\Tablespaces.htm";
        }
      }
    }

    /// <summary>
    /// Help file.
    /// </summary>
    public string HelpFile
    {
      get { return "TS90.chm"; }
    }


    #endregion


    public override System.Type FilterInfoType
    {
      get
      {

        // Connection types other than "DB2ZOS" and "DB2" fall back to the base class filter type.
        if (this.Connection.Type == "DB2ZOS")
        {
          return typeof(TablespaceFilterInfo);
        }
        else if (this.Connection.Type == "DB2")
        {
          return typeof(TablespaceFilterInfoLUW);
        }
        else
          return base.FilterInfoType;
      }
    }

    /// <summary>
    /// Both queries put {{Filter}} right after FROM with no WHERE of their own, so the filter text
    /// must start with this keyword.
    /// </summary>
    protected override string FilterString
    {
      get
      {
        return "WHERE";
      }
    }

    /// <summary>
    /// The LUW text reads SYSCAT.TABLESPACES with DISTINCT, trims DATATYPE and sorts by tablespace
    /// name.
    /// </summary>
    private static string strTableSpaces = @"select {{Count(Start)}} distinct
				t.TBSPACE as TBSPACE,             
				t.DEFINER as DEFINER,      
				t.TBSPACEID as TBSPACEID,    
				t.TBSPACETYPE as TBSPACETYPE,  
				SYSIBM.RTRIM(t.DATATYPE) as DATATYPE {{Count(End)}}
			from syscat.tablespaces t
			{{Filter}}
			{{Count(Start)}} order by TBSPACE {{Count(End)}}
			for fetch only with UR";

    /// <summary>
    /// The z/OS text reads SYSIBM.SYSTABLESPACE, trims the name, database and creator columns, and
    /// sorts by name.
    /// </summary>
    private static string strTableSpaces_zOS = @"select {{Count(Start)}} SYSIBM.RTRIM(Name) as Name, SYSIBM.RTRIM(DbName) as DbName, 
		        SYSIBM.RTRIM(CREATOR) as CREATOR, DBID, OBID, PSID, TYPE {{Count(End)}}
			from sysibm.systablespace 
				{{Filter}} 
			{{Count(Start)}} order by Name {{Count(End)}}
			for fetch only with UR";

  }
}
