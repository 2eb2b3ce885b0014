using Quest.Toad.Db;

namespace Quest.Toad.SqlServer.Doe.Utils.Interfaces
{
    /// <summary>An editor object that belongs to a kind of database object.</summary>
    public interface IToadObjectTyped
    {
        ToadObjectType ObjectType { get; set; }
    }
}
