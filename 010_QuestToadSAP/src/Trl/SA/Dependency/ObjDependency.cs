/*
 * Object kinds in an SA dependency list, numbered 0 to 7, with Unknown as the last value.
 */
namespace Quest.Toad.SAP.Trl.SA.Dependency
{
    #region enum ObjDependency
    public enum ObjDependency:int
    {
        Table = 0,
        View = 1,
        MaterializedView = 2,
        IQIndex = 3,
        CatalogStoreIndex = 4,
        TextIndex = 5,
        SAIndex = 6,
        Unknown = 7
    }
    #endregion
}
