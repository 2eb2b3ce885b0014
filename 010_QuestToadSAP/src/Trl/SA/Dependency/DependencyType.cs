/*
 * Dependency direction for SA objects: uses (0) or used by (1).
 */
namespace Quest.Toad.SAP.Trl.SA.Dependency
{
    #region enum DependencyType
    public enum DependencyType : int
    {
        DependUses = 0,
        DependUsedBy = 1
    }
    #endregion
}
