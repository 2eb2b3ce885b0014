using Quest.Toad.Db;
using Quest.Toad.Oracle.Common;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Procedures
{
  /// <summary>
  /// Trl for showing a package's dependencies (entities it's used by)
  /// </summary>
  public sealed class PackageDepsUsedByTrl : ObjectTrl
  {
    #region Constructors
    /// <summary>
    /// Constructor for Trl for showing a package's dependencies (entities it's used by)
    /// </summary>
    /// <param name="trl">path for the trl object</param>
    /// <param name="conn">connection for the trl object</param>
    public PackageDepsUsedByTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
      Name = GlobalString.UsedBy;
      Description = Global.GetString("Package Dependencies {0}", Name);
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Spec then body. This array order is the order of the child panels.
    /// </summary>
    public override TrlCollection GetTrls()
    {
      return new TrlCollection(new ITrl[] {
        // start with the specification
        new PackageDepsUsedBySpecTrl(Location + "/DEPSUSEDBYSPEC", Connection),
        // and then the body
        new PackageDepsUsedByBodyTrl(Location + "/DEPSUSEDBYBODY", Connection)
        });
    }
    #endregion
  }
}
