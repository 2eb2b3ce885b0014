using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.CommonTrl
{
    /// <summary>
    /// Dependencies tab of a SQL Server object: both lists come from the object's
    /// dependency queries (ObjDependencyTrl).
    /// </summary>
    public abstract class BaseDependencyTrl : DependencyTrl, ITrlWithDatabaseAsSchema
    {
        protected BaseDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Name = Common.Strings.displayDepUses;
        }
    }
}
