/*
 * Describes one z/OS dataset by its name and RBA figures, with further allocation details. DSName
 * returns the inherited Name, so the two never differ. Properties marked Browsable(false) are
 * hidden from property grids and other designers that honour that attribute.
 */
namespace Quest.Toad.DB2.SpaceAdminZOS
{
  #region Using Directives
  using System.ComponentModel;
  #endregion

  //Description of a dataset on DB2 z/OS
  public sealed class SpaceAdminZosDataset : SpaceAdminZosObject
  {
    #region Constructor
    #endregion

    #region Properties

    public string DSName { get { return this.Name; } }

    public long AllocatedRBA { get; set; }

    public long UsedRBA { get; set; }

    public string Created { get; set; }

    [Browsable(false)]
    public int MaxRecSize { get; set; }

    [Browsable(false)]
    public short Volumes { get; set; }

    [Browsable(false)]
    public int CISZ { get; set; }

    [Browsable(false)]
    public string Erase { get; set; }

    [Browsable(false)]
    public string Passwords { get; set; }

    [Browsable(false)]
    public int BlockSize { get; set; }

    [Browsable(false)]
    public short BlocksPerTrack { get; set; }

    [Browsable(false)]
    public short TrackUnit { get; set; }

    #endregion
  }
}
