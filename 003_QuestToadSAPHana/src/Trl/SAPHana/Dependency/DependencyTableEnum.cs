/*
 * Dependency direction and object kinds, where ObjDependency.NULL is the last member and is
 * numbered 8.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Dependency
{
    public enum DependencyType
    {
        DependUses,
        DependUsedBy,
    }
    public enum ObjDependency
    {
        FUNCTION,
        PROCEDURE,
        SEQUENCE,
        SYNONYM,
        TABLE,
        TRIGGER,
        VIEW,
        INDEX,
        NULL
    }
}
