/*
 * Dependency direction: what an object uses (0) or what uses it (1).
 */
namespace Quest.Toad.SAP.Trl.ASE.Dependency
{
    #region enum DependencyType
    public enum DependencyType : int
    {
        DependUses = 0,
        DependUsedBy = 1
    }
    #endregion
}
