using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.DB2.Utilities.Runstats;
using Quest.Toad.GlobalizedProperties;
using System.Collections.Generic;
using System.Windows.Forms;

// Class to contain database objects
namespace Quest.Toad.DB2.Utilities.Reorg
{
  /// <summary>
  /// Reorg options for a DB2 z/OS tablespace. The database, tablespace name and partition list are
  /// shared with a paired Runstats object, so both utilities work on the same target.
  /// </summary>
  public sealed class ReorgObjPropZOS : Quest.Toad.DB2.Utilities.Base.DB2BaseUtilObject
  {
    private string m_tsname;
    private RunstatsObjPropZOS m_statsobj;

    /// <summary>
    /// Constructor
    /// </summary>
    public ReorgObjPropZOS()
    {
      m_statsobj = new RunstatsObjPropZOS();
      // New objects start selected.
      Selected = true;
    }

    // Make available to external class

    #region Properties
    /// <summary>
    /// Database to operate on
    /// </summary>
    /// 
    /// <value>
    /// Property value type: string
    /// <para>
    /// Default value: "" (empty string)
    /// </para>
    /// </value>
    public override string Database
    {
      get { return base.Database; }
      set
      {
        base.Database = value;
        // The paired Runstats object is kept in step with each change. If RunstatsObject is
        // replaced, later changes reach the new object only.
        m_statsobj.Database = value;
      }
    }
    /// <summary>
    /// Selected partitions to Reorg.
    /// </summary>
    /// 
    /// <value>
    /// Property value type: List of RunstatsPartZOS
    /// </value>
    public List<RunstatsPartZOS> Partitions
    {
      // There is no separate copy here. The partitions live in the Runstats object.
      get { return m_statsobj.Partitions; }
      set { m_statsobj.Partitions = value; }
    }

    /// <summary>
    /// Tablespace in which to work on
    /// </summary>
    /// 
    /// <value>
    /// Property value type: string
    /// </value>
    public string TablespaceName
    {
      get { return m_tsname; }
      set
      {
        m_tsname = value;
        m_statsobj.TablespaceName = value;
      }
    }

    /// <summary>
    /// Selected object is a LOB tablespace.
    /// </summary>
    public bool IsLOB { get; set; }

    public RunstatsObjPropZOS RunstatsObject
    {
      get { return m_statsobj; }
      // The tablespace name and database already set are not copied to the new object.
      set { m_statsobj = value; }
    }

    /// <summary>
    /// Selected Indexes for space display
    /// </summary>
    public List<IndexStatisticsZOS> IndexesStats { get; set; }

    #endregion Properties
  }
}
