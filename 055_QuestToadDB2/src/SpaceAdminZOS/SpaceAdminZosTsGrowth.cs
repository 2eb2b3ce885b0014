/*
 * Holds one set of growth statistics for a z/OS tablespace: its statistics time, partition and
 * dataset numbers, part count and page size, and its row, space and page figures.
 */
namespace Quest.Toad.DB2.SpaceAdminZOS
{
  #region Using Directives
  using System;
  #endregion

  public sealed class SpaceAdminZosTsGrowth : SpaceAdminZosObject
  {
    #region Properties
    public DateTime StatsTime { get; set; }

    public short PartNum { get; set; } //PARTITION

    public short NumParts { get; set; }

    public short PageSize { get; set; }

    public int DsNum { get; set; } //DSNUM

    public long RowsF { get; set; }

    public long SpaceF { get; set; }

    public long PagesF { get; set; }
    #endregion
  }
}
