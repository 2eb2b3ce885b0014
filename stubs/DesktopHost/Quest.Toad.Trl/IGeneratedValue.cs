// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>A column value the server generates on insert (identity, sequence), read after the insert.</summary>
    public interface IGeneratedValue
    {
        object ActualValue(IConnection connection, IDbConnection dbConnection, IFastRow postedRow);
    }
}
