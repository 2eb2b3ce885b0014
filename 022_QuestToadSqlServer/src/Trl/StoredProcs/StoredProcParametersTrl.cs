/*
 * Turns each parameter row of a stored procedure into a child node. The base RoutineParametersTrl
 * reads the rows, and CreateTrl maps each one through ReadParam to a ParameterChildTrl under this
 * tab's location.
 */
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl.StoredProcs
{
    /// <summary>Parameters tab of a stored procedure.</summary>
    public sealed class StoredProcParametersTrl : RoutineParametersTrl
    {
        public StoredProcParametersTrl(string trl, IConnection conn)
            : base(trl, conn, false)
        {
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            ChildParam param = ReadParam(row);
            // The child location appends the encoded parameter name, while the display Name keeps
            // it raw. An output parameter is marked InputOutput and all others are Input.
            return new ParameterChildTrl(Location + "/" + TrlParser.Encode(param.Name), Connection, param,
                param.IsOutput ? ParameterDirection.InputOutput : ParameterDirection.Input) { Name = param.Name };
        }
    }
}
