/*
 * How a column default is given: none 0, binding 1, or value 2.
 */
namespace Quest.Toad.SAP.Trl.ASE.Column
{
    #region enum DefaultValueTypes
    public enum DefaultValueTypes : int
    {
        None,
        Binding,
        Value,
    }
    #endregion
}
