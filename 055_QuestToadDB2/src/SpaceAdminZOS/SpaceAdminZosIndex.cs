/*
 * Describes one z/OS index and its owning table, and derives a readable type label from two
 * catalog codes: Type combines the uniqueness from UniqueRule with the partitioning from
 * IndexType.
 */
namespace Quest.Toad.DB2.SpaceAdminZOS
{
  #region Using Directives
  using System;
  #endregion

  public sealed class SpaceAdminZosIndex : SpaceAdminZosObject
  {
    #region Variables & Constants

    private string m_tabscreator;
    private string m_tabname;
    private string m_uniqueRule;
    private string m_indextype;

    #endregion


    #region Constructors
    #endregion

    #region Properties

    public string TableCreator
    {
      get { return m_tabscreator; }
      set { m_tabscreator = value; }

    }

    public string TableName
    {
      get { return m_tabname; }
      set { m_tabname = value; }
    }

    public DateTime StatsTime { get; set; }

    /// <summary>
    /// Null parts concatenate as empty strings, so an unset creator and name give ".".
    /// </summary>
    public string FullTableName
    {
      get { return m_tabscreator + "." + m_tabname; }
    }

    public string IndexSpace { get; set; }

    public string UniqueRule
    {
      get { return m_uniqueRule; }
      set { m_uniqueRule = value; }
    }

    public string IndexType
    {
      get { return m_indextype; }
      set { m_indextype = value; }
    }

    /// <summary>
    /// UniqueRule codes P, X, C, R, G, U and N give Unique, D gives Non-Unique, and any other code
    /// gives nothing. IndexType P returns Partitioned alone, dropping the uniqueness. IndexType D
    /// appends Data-partitioned after a slash, and anything else returns the uniqueness word only.
    /// Examples: U with D gives Unique/Data-partitioned, D with P gives Partitioned, and an unknown
    /// rule with D gives /Data-partitioned.
    /// </summary>
    public string Type
    {
      get
      {
        string uniqueness = String.Empty;
        string partitioning = String.Empty;
        switch (m_uniqueRule)
        {
          case "P":
          case "X":
          case "C":
          case "R":
          case "G":
          case "U":
          case "N":
            uniqueness = "Unique";
            break;
          case "D":
            uniqueness = "Non-Unique";
            break;
        }
        switch (m_indextype)
        {
          case "P":
            partitioning = "Partitioned";
            break;
          case "D":
            partitioning = "Data-partitioned";
            break;
        }
        if (partitioning != String.Empty)
        {
          if (partitioning == "Partitioned")
          {
            return partitioning;
          }
          else
          {
            return uniqueness + "/" + partitioning;
          }
        }
        else
        {
          return uniqueness;
        }
      }
    }

    public short PageSize { get; set; }

    public double SpaceUsedKBF { get; set; }

    public int SpaceUsedKB { get; set; }
    #endregion
  }
}
