/*
 * Describes one z/OS table with page, row and size statistics, a decoded status, and a column list
 * that is created on demand.
 */
namespace Quest.Toad.DB2.SpaceAdminZOS
{
  #region Using Directives
  using System;
  using System.Collections.Generic;
  #endregion

  public sealed class SpaceAdminZosTable : SpaceAdminZosObject
  {
    #region Variables & Constants

    private string m_status;
    private List<SpaceAdminZosColumn> m_columns;

    #endregion


    #region Constructors
    #endregion

    #region Properties

    public int Number { get; set; }

    public long UsedPages { get; set; }

    public double UsedPagesF { get; set; }

    public int AverageRowSize { get; set; }

    public short PercentPages { get; set; }

    public short PercentRowCompression { get; set; }

    public double RowsF { get; set; }

    public double SpaceUsedKBF { get; set; }

    public int SpaceUsedKB { get; set; }

    /// <summary>
    /// Stores a description, not the code: I, R and X map to text, and a blank or empty code maps
    /// to Complete. Any other code, including null, matches no case and leaves the previous value,
    /// so a new table keeps null.
    /// </summary>
    public string TableStatus
    {
      get { return m_status; }
      set
      {
        switch (value)
        {
          case "I":
            m_status = "Incomplete";
            break;
          case "R":
            m_status = "Error on view";
            break;
          case "X":
            m_status = "Complete (with Primary Key)";
            break;
          case "":
          case " ":
            m_status = "Complete";
            break;
        }
      }
    }

    public DateTime StatsTime { get; set; }

    /// <summary>
    /// The getter creates an empty list on first use, and again after null was assigned, so it
    /// never returns null.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public List<SpaceAdminZosColumn> Columns
    {
      get
      {
        if (m_columns == null)
        {
          m_columns = new List<SpaceAdminZosColumn>();
        }
        return m_columns;
      }
      set { m_columns = value; }
    }
    #endregion

  }
}
