/*
 * Option object for the repair command, with one Boolean, Clone, under General; its property
 * filter lets every property through.
 */
using Quest.Toad.GlobalizedProperties;
using System.ComponentModel;

namespace Quest.Toad.DB2.Utilities.Repair
{
  public class RepairCmdProp : Quest.Toad.DB2.Utilities.Base.DB2BaseUtilObject
  {
    public RepairCmdProp()
    {
    }

    #region General Options

    [GlobalizedCategory("\t General")]
    [GlobalizedName("Repair TSs with clone tables only")]
    [DefaultValue(false)]
    [PropertyChange(true)]
    [PropertyOrder(1)]
    public bool Clone { get; set; }

    #endregion

    #region Property Filter

    protected override bool PropertyFilter(PropertyDescriptor oProp)
    {
      return PropertyFilter(oProp.Name);
    }

    /// <summary>
    /// Returns true for any name, so no property of this object is ever hidden.
    /// </summary>
    private bool PropertyFilter(string name)
    {
      return true;
    }

    #endregion

  }
}
