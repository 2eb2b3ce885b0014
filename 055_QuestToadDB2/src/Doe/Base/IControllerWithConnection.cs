/*
 * Lets a controller expose its IConnection through a get-only property.
 */
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.Base
{
    public interface IControllerWithConnection
    {
        IConnection Connection { get; }
    }
}
