/*
 * Adds an encoding choice for ZOS tables on top of comment and connection access.
 */
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.Base
{
    public interface IBaseTableProperties_ZOS : IHasComment, IHasConnection
    {
        TableZOS.EncodingEnum CCSID { get; set; }
    }
}
