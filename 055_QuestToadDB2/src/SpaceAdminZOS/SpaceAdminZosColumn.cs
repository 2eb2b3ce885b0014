/*
 * Holds one column's description for the z/OS space views: name, type, length, average length, and
 * the Nulls and Compress flags, both of which the constructor sets to false.
 */
namespace Quest.Toad.DB2.SpaceAdminZOS
{
  #region Using Directives
  #endregion

  public sealed class SpaceAdminZosColumn
  {
    #region Constructors

    public SpaceAdminZosColumn()
    {
      this.Compress = false;
      this.Nulls = false;
    }
  
    #endregion

    #region Properties

    public string Name { get; set; }
    public string TypeSchema { get; set; }
    public string TypeName { get; set; }
    public int Length { get; set; }
    public int AvgColLength { get; set; }
    public bool Nulls { get; set; }
    public bool Compress { get; set; }
    #endregion
  }
}
